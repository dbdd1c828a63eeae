using System;

#pragma warning disable 1591
namespace PrineRo.Common.Global.Activation
{
    public sealed class ActivationInfo
    {
        public long? ExpirationDateTicks { get; set; }
        
        /// <summary>
        /// Machine that this activation belongs to.
        /// </summary>
        public MachineInfo MachineInfo { get; set; }

        //Note: DateTime.Kind == Utc. For better interoperability's sake. E.g. 
        //DateTime.ToString("s") !== (new DateTime(this.ExpirationDateTicks.Value, DateTimeKind.Utc).ToString("s")
        public DateTime? ExpirationDate
        {
            get
            {
                // With no ticks stored, there is no expiration date.
                if (this.ExpirationDateTicks == null)
                {
                    return null;
                }

                // Ticks are read as UTC, so formatting does not shift with the local time zone.
                return new DateTime(ExpirationDateTicks.Value, DateTimeKind.Utc);
            }
        }

        public override string ToString()
        {
            // The short date uses the current culture's format.
            var expirationDateText = ExpirationDate == null ? "(--)" : ExpirationDate.Value.ToShortDateString();

            return String.Format("machine: {0}; expiration date {1}", this.MachineInfo, expirationDateText);
        }
    }
}
