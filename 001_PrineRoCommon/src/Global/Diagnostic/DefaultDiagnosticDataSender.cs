namespace PrineRo.Common.Global.Diagnostic
{
	/// <summary>
	/// A sender that does nothing. The private constructor leaves Instance as the only object.
	/// </summary>
	public sealed class DefaultDiagnosticDataSender : IDiagnosticDataSender
    {
	    public static readonly IDiagnosticDataSender Instance = new DefaultDiagnosticDataSender();

	    private DefaultDiagnosticDataSender()
	    {
	    }

		/// <summary>
		/// Intentionally empty; points are discarded.
		/// </summary>
		public void AddPoint(TrackingPoint point, string additionInfo = "")
        {
        }

        public void AddPoint(TrackingPoint point, object additionInfo)
        {
        }
	}
}
