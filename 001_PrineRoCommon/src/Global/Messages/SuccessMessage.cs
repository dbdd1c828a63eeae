namespace PrineRo.Common.Global.Messages
{
	/// <summary>
	/// Carries no data. Instance is shared, but the public constructor still allows other
	/// instances.
	/// </summary>
	public sealed class SuccessMessage
	{
		public static readonly SuccessMessage Instance = new SuccessMessage();

		public SuccessMessage()
		{
		}
	}
}
