namespace Calvanix.Common.Global.Exceptions
{
    public class InvalidPasswordException : PrineRoException
    {
        public InvalidPasswordException(string message)
            : base(message)
        {
        }
    }
}
