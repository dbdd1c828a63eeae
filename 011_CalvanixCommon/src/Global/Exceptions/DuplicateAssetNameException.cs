namespace Calvanix.Common.Global.Exceptions
{
    public class DuplicateAssetNameException : PrineRoException
    {
        public DuplicateAssetNameException(string message)
            : base(message)
        {
        }
    }
}
