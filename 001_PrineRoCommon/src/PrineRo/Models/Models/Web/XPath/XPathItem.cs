namespace PrineRo.Models.Models.Web.XPath
{
    /// <summary>
    /// Immutable. All three values are fixed in the constructor.
    /// </summary>
    public class XPathItem
    {
        public XPathItem(string inside, string outside, bool checkShadowDom)
        {
            Inside = inside;
            Outside = outside;
            CheckShadowDom = checkShadowDom;
        }

        public string Outside { get; }

        public string Inside { get; }

        public bool CheckShadowDom { get; }
    }
}
