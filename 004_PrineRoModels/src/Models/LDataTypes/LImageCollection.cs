using System;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Models.Models.LDataTypes;
using PrineRo.Models.Models.LDataTypes.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LImageCollection :
        LSignal<List<LImage>> , IComparable<LImageCollection>
    {
        #region Methods
        #region ctor
        private LImageCollection() : base()
        {
        }

        /// <summary>
        /// Assigns a fresh random CollectionId.
        /// </summary>
        public LImageCollection(List<LImage> value): this(System.Guid.NewGuid(), value)
        {
        
        }

        public LImageCollection(System.Guid collectionId,List<LImage> value) : base(value)
        {
            this.CollectionId = collectionId;
        }
        #endregion
        public System.Guid CollectionId { get; set; }
        #region Methods
        #region CRUD
        public void Add(LImage value)
        {
            this.Value.Add(value);
        }

        /// <summary>
        /// Removes only the first image whose Value equals imageId.
        /// </summary>
        public void Remove(System.Guid imageId)
        {
            var value = this.Value.FirstOrDefault(c => c.Value == imageId);

            this.Value.Remove(value);
        }

        #endregion

        /// <summary>
        /// An index at or past the end returns null. A negative index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public LImage Get(int index)
        {
            if (index >= this.Value.Count)
            {
                return null;
            }

            return this.Value[index];
        }

        public void Clear()
        {
            this.Value.Clear();
        }

        /// <summary>
        /// Builds a new list of new LImage objects from each image's Value and ClickPoint, and
        /// keeps the same CollectionId. A null list stays null.
        /// </summary>
        public LImageCollection Copy()
        {
            return new LImageCollection(this.CollectionId,this.Value?.Select(c =>
                new LImage(c.Value, c.ClickPoint)).ToList());
        }
        #endregion Methods
        #region Properties
        /// <summary>
        /// Both a null list and an empty list count as default.
        /// </summary>
        public override bool IsDefault => this.Value == null || !this.Value.Any();
        #endregion Properties
        #region Methods
        #region ObjectBase members

        /// <summary>
        /// Null sorts before this value. A non-LSignal argument, or one that cannot convert to
        /// LImageCollection, throws ArgumentException.
        /// </summary>
        public override int CompareTo(object value)
        {
            if (value == null)
            {
                return 1;
            }

            var lSignal = value as LSignal;
            if (lSignal == null)
            {
                throw new ArgumentException($"Comparable value must be inherited from LSignal");
            }

            var valueAsLImageCollection
                = lSignal.Convert<LImageCollection>();
            if (valueAsLImageCollection == null)
            {
                throw new ArgumentException($"Comparable value must be LList");
            }

            return CompareTo(valueAsLImageCollection);
        }

        public int CompareTo(LImageCollection other)
        {
            return other.CollectionId.CompareTo(CollectionId);
        }

        #endregion

        #endregion Methods
        #endregion Methods
    }
}
