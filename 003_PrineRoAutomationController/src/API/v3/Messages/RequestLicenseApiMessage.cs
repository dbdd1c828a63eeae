using System;
using Calvanix.Models.Models.Activation;
using PrineRo.AutomationStudio.Common;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;

namespace PrineRo.AutomationController.API.v3.Messages
{
    public class RequestLicenseApiMessage : IDBAssetTypeMessage, IApiReadMessage
    {
        public RequestLicenseApiMessage() : base()
        {
            // Each instance gets a new id, so two requests are never equal by id.
            MessageId = Guid.NewGuid();
        }

        public Guid MessageId { get; }

        /// <summary>
        /// Tells the asset layer the request reads LicenseTokenInfo records.
        /// </summary>
        public Type GetAssetType()
        {
            return typeof(LicenseTokenInfo);
        }

        /// <summary>
        /// Passes the message itself to the caller's handler.
        /// </summary>
        public void Invoke(Action<object> action)
        {
            action(this);
        }
    }
}
