using System;

namespace PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests
{
    /// <summary>
    /// A message of the editor protocol, answered under the same MessageId.
    /// </summary>
    public interface IBaseMessage
    {
        Guid MessageId { get; set; }
    }
}
