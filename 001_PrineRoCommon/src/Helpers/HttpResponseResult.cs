namespace PrineRo.Common.Helpers
{
	/// <summary>
	/// Carries the outcome of one HTTP call. Nothing in this type sets or checks the values.
	/// </summary>
	public sealed class HttpResponseResult
	{

		public bool IsInternalErrorOccur { get; set; }

		public string InternalErrorMessage { get; set; }

		public string ResponseHeaders { get; set; }

		public int ResponseCode { get; set; }

		public string ResponseBody { get; set; }

		public string ResponseRow { get; set; }

        public bool IsCancellationRequested { get; set; }

        public int StatusCode { get; set; }

        public double TotalSeconds { get; set; }
    }
}
