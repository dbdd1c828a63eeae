using PrineRo.Common.Helpers;
using Newtonsoft.Json.Linq;

namespace PrineRo.AutomationStudio.BusinessEntities
{
    public class ControllerUriItem
    {
		/// <summary>
		/// Lets JSON deserialization fill Uri and Title through their setters.
		/// </summary>
		public ControllerUriItem()
		{
		}

		/// <summary>
		/// The URI doubles as the title.
		/// </summary>
		private ControllerUriItem(string uri)
			: this(uri, uri)
		{
		}

		/// <summary>
		/// Both values are trimmed and null stays null. Values assigned through the public setters
		/// are never trimmed.
		/// </summary>
		private ControllerUriItem(string uri, string title)
		{
			this.Uri = uri?.Trim();
			this.Title = title?.Trim();
		}

		public string Uri { get; set; }
        public string Title { get; set; }

		public static ControllerUriItem Create()
		{
			return new ControllerUriItem();
		}

		public static ControllerUriItem Create(string uri)
		{
			return new ControllerUriItem(uri);
		}

		public static ControllerUriItem Create(string uri, string title)
		{
			return new ControllerUriItem(uri, title);
		}
	}
}
