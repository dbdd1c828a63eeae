namespace Calvanix.Common.Abstractions
{
    public class XPathItem
    {
        public string Outside { get; }

        public string Inside { get; }

        public bool CheckShadowDom { get; }

        /// <summary>
        /// Takes inside before outside, the reverse of the property order above.
        /// </summary>
        public XPathItem(string inside, string outside, bool checkShadowDom)
        {
            Inside = inside;
            Outside = outside;
            CheckShadowDom = checkShadowDom;
        }
    }
}
