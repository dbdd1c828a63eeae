namespace Calvanix.Models.Actions.Results
{
    public class RangeTextResultCollection
    {
        /// <summary>
        /// False by default, so a new instance reads as not found.
        /// </summary>
        public bool IsFound { get; set; }
    }
}
