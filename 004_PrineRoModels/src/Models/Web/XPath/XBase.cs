namespace PrineRo.Models.Models.Web.XPath
{
    /// <summary>
    /// Root of the locator model. Each part renders itself as an XPath fragment that its parent
    /// concatenates.
    /// </summary>
    public abstract class XBase
    {
        public abstract string ToXPathString();
    }
}
