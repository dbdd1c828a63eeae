using PrineRo.Models.Models.Abstractions;


namespace PrineRo.Models.Models.Web.Elements
{
	/// <summary>
	/// Holds a message, the kind of failure and the keyframe metadata it relates to. ImageNotFound
	/// is the only kind.
	/// </summary>
	public class WebElementValidationResult 
	{
		public enum ValidationTypeEnum
		{
			ImageNotFound,

		}

		public string Message { get; }
		public ValidationTypeEnum ValidationType { get; }

		public IKeyframeMetaData[] MetaDatas { get; }

		public WebElementValidationResult(string message, ValidationTypeEnum validationType, IKeyframeMetaData[] metaDatas)
		{
			Message = message;
			ValidationType = validationType;
			MetaDatas = metaDatas;
		}
	}
}
