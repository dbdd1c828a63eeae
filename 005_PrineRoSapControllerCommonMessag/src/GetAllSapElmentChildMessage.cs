using System.Collections.Generic;

namespace PrineRo.SapController.Common.Messages.PropertiesMessages
{
    public class GetAllSapElmentChildMessage : ISapRequestMessage
    {
        /// <summary>
        /// Объект вызывающий метод
        /// </summary>
        public SapElementCacheInfo Info { get; set; }

        /// <summary>
        /// Ids of the cached properties to return for each child; the list is assigned as given,
        /// and null is not checked.
        /// </summary>
        public List<int> CachePropertyIds { get; set; }

        /// <summary>
        /// Parameterless constructor leaves both properties null.
        /// </summary>
        public GetAllSapElmentChildMessage() { }

        public GetAllSapElmentChildMessage(SapElementCacheInfo info, List<int> cachePropertyIds)
        {
            Info = info;
            CachePropertyIds = cachePropertyIds;
        }
    }
}
