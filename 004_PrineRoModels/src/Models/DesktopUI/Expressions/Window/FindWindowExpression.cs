namespace PrineRo.Models.Models.DesktopUI.Expressions.Window
{
    /// <summary>
    /// One window-search term held as three plain strings: method, operation and value. None of
    /// them is checked here.
    /// </summary>
    public class FindWindowExpression
    {
        public FindWindowExpression(string method, string operation, string value)
        {
            Method = method;
            Operation = operation;
            Value = value;
        }

        public string Method { get; set; }

        public string Operation { get; set; }

        public string Value { get; set; }
    }
}
