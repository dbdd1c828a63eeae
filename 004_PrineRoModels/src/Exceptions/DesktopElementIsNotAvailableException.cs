using System;

namespace PrineRo.Models.Exceptions
{
    /// <summary>
    /// Error for a desktop element that cannot be used; carries a message only.
    /// </summary>
    public class DesktopElementIsNotAvailableException : Exception
    {
        public DesktopElementIsNotAvailableException(string message) : base(message)
        {
        } 
    }
}
