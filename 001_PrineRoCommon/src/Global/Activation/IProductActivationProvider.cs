using System;

namespace PrineRo.Common.Global.Activation
{
    /// <summary>
    /// ExpirationDate is nullable, and Activate accepts null as well.
    /// </summary>
    public interface IProductActivationProvider
    {
        DateTime? ExpirationDate { get; }

        ActivationInfo GetActivationInfo();

        void Activate(DateTime? expirationDate);

        bool ActivationExpired();
    }
}
