using System;

namespace PrineRo.Entities.Licensing
{
    /// <summary>
    /// A stored key with the hash it is signed with.
    /// </summary>
    public class LeapToken : SoftDeletableAsset
    {
        public string Key { get; set; }

        public Guid Hash { get; set; }
    }
}
