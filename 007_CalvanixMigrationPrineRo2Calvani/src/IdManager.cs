using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrineRo.Common.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix
{
    /// <summary>
    /// Keeps old-to-new identifier maps per container in three tables: main, template and a
    /// combined one; entries are first-writer-wins, so a later add for the same old id returns the
    /// stored new id instead of replacing it.
    /// </summary>
    internal class IdManager : IDisposable
    {
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>> mainIds;
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>> templateIds;
        private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>> ids;
        private bool isDisposing;

        public IdManager()
        {
            this.mainIds = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>>();
            this.templateIds = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>>();
            this.ids = new ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, Guid>>();
        }

        /// <summary>
        /// Returns the new id now stored for oldId, and whether this call added it; an unknown type
        /// returns an empty Guid and false.
        /// </summary>
        public (Guid newId, bool isAdd) TryAddId(IdType type, Guid containerId, Guid oldId, Guid newId)
        {
            switch(type)
            {
                case IdType.Main:
                    return TryAddToMain(containerId, oldId, newId);
                case IdType.Template:
                    return TryAddToTemplate(containerId, oldId, newId);
                case IdType.All:
                    return TryAddToIds(containerId, oldId, newId);
            }
            return (Guid.Empty, false);
        }

        public (Guid newId, bool isGet) TryGetId(IdType type, Guid? containerId, Guid oldId)
        {
            switch(type)
            {
                case IdType.Template:
                    return this.TryGetId(this.templateIds, containerId, oldId);
                case IdType.Main:
                    return this.TryGetId(this.mainIds, containerId, oldId);
                case IdType.All:
                    return this.TryGetId(this.ids, containerId, oldId);
            }
            return (Guid.Empty, false);
        }

        /// <summary>
        /// Reverse lookup over the combined table only, scanning every container; an old id whose
        /// stored value is an empty Guid cannot be found this way.
        /// </summary>
        public (Guid oldId, bool isGet) TryGetOldId(Guid id)
        {
            foreach(var map in this.ids)
            {
                var old = map.Value.FirstOrDefault(b => b.Value.Equals(id));
                if(old.Value != Guid.Empty)
                {
                    return (old.Key, true);
                }
            }
            return (Guid.Empty, false);
        }
        #region Private Methods

        /// <summary>
        /// A main id is also recorded in the combined table, using whichever new id the main table
        /// kept, so both tables agree.
        /// </summary>
        private (Guid newId, bool isAdd) TryAddToMain(Guid containerId, Guid oldId, Guid newId)
        {
            var result = this.AddIdInternal(mainIds, containerId, oldId, newId);
            if (!result.isAdd)
            {
                newId = result.newId;
            }
            return this.TryAddToIds(containerId, oldId, newId);
        }

        /// <summary>
        /// Template ids stay out of the combined table, so TryGetOldId and All lookups never see
        /// them.
        /// </summary>
        private (Guid newId, bool isAdd) TryAddToTemplate(Guid containerId, Guid oldId, Guid newId)
        {
            var result = this.AddIdInternal(templateIds, containerId, oldId, newId);
            if (!result.isAdd)
            {
                newId = result.newId;
            }
            return (newId, result.isAdd);
        }

        private (Guid newId, bool isAdd) TryAddToIds(Guid containerId, Guid oldId, Guid newId)
        {
            return this.AddIdInternal(ids, containerId, oldId, newId);
        }

        /// <summary>
        /// Returns the value held for oldId after the call (existing or just added), not the
        /// argument, together with whether this call added it.
        /// </summary>
        private (Guid newId, bool isAdd) AddIdInternal(ConcurrentDictionary<Guid,
            ConcurrentDictionary<Guid, Guid>> dictionary, Guid containerId, Guid oldId, Guid newId)
        {
            if(!dictionary.TryGetValue(containerId, out var currentDictionary))
            {
                var result = false;
                do
                {
                    // TryAdd fails when another thread created the container first; ContainsKey
                    // then counts that as success, so the retry with a short delay only runs if
                    // the container vanished in between.
                    result = dictionary.TryAdd(containerId, new ConcurrentDictionary<Guid, Guid>())
                        || dictionary.ContainsKey(containerId);
                    if(!result)
                    {
                        Task.Delay(2).Wait();
                    }
                }
                while(!result);
            }
            var isAdd = false;
            // Reread by index because the out variable stays unset when the container had to be
            // created above.
            currentDictionary = dictionary[containerId];
            // An existing mapping is never overwritten, so the first new id registered for an old
            // id wins.
            if(!currentDictionary.TryGetValue(oldId, out var guid))
            {
                isAdd = currentDictionary.TryAdd(oldId, newId);
            }
            return (currentDictionary[oldId], isAdd);
        }

        private (Guid newId, bool isGet) TryGetId(ConcurrentDictionary<Guid,
            ConcurrentDictionary<Guid, Guid>> dictionary, Guid? containerId, Guid oldId)
        {
            // Without a container the first container holding oldId answers; with duplicates
            // across containers, which one wins depends on dictionary enumeration order.
            if (!containerId.HasValue)
            {
                return this.TryGetId(dictionary, oldId);
            }
            return this.TryGetId(dictionary, containerId.Value, oldId);
        }

        private (Guid newId, bool isGet) TryGetId(ConcurrentDictionary<Guid,
            ConcurrentDictionary<Guid, Guid>> dictionary, Guid oldId)
        {
            foreach(var map in dictionary.Values)
            {
                if(map.TryGetValue(oldId, out var newId))
                {
                    return (newId, true);
                }
            }
            return (Guid.Empty, false);
        }

        private (Guid newId, bool isGet) TryGetId(ConcurrentDictionary<Guid,
            ConcurrentDictionary<Guid, Guid>> dictionary, Guid containerId, Guid oldId)
        {
            if (!dictionary.TryGetValue(containerId, out var currentDictionary))
            {
                return (Guid.Empty, false);
            }
            currentDictionary = dictionary[containerId];
            if (!currentDictionary.TryGetValue(oldId, out var newId))
            {
                return (Guid.Empty, false);
            }
            return (newId, true);
        }

        ~IdManager()
        {
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        /// <summary>
        /// Only the explicit Dispose path clears state; the finalizer path returns at once because
        /// the dictionaries are managed objects.
        /// </summary>
        public void Dispose(bool dispose)
        {
            if(!dispose)
            {
                return;
            }
            if(isDisposing)
            {
                return;
            }

            this.isDisposing = true;
            // Template ids are not cleared here.
            this.mainIds.Clear();
            this.ids.Clear();
        }

        #endregion Private Methods
    }
}
