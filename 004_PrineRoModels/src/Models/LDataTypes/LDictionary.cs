using PrineRo.Models.Dictionaries.Abstractions;
using PrineRo.Models.Models.LDataTypes.Generic;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace PrineRo.Models.Models.LDataTypes
{
    /// <summary>
    /// Signal holding named signals. It is stored like every other signal, with its entries under
    /// Value, and also serves as a choice list (ILDictionary) whose calls go to Value.
    /// </summary>
    [JsonObject]
    public class LDictionary : LSignal<Dictionary<string, LSignal>>, ILDictionary
    {
        #region Methods

        /// <summary>
        /// Starts with an empty dictionary, so Value is not null after this constructor.
        /// </summary>
        public LDictionary()
            : this(new Dictionary<string, LSignal>())
        { }

        public LDictionary(Dictionary<string, LSignal> value)
            : base(value)
        { }

        /// <summary>
        /// Throws on a duplicate key, as Dictionary.Add does.
        /// </summary>
        public void Add(string key, LSignal value)
        {
            Value.Add(key, value);
        }

        /// <summary>
        /// Non-generic view of the same dictionary; every IDictionary member below acts on Value.
        /// </summary>
        private IDictionary Items => Value;

        /// <summary>
        /// Through this view, a key that is not a string or a value that is not an LSignal throws.
        /// </summary>
        void IDictionary.Add(object key, object value) => Items.Add(key, value);

        void IDictionary.Clear() => Items.Clear();

        bool IDictionary.Contains(object key) => Items.Contains(key);

        IDictionaryEnumerator IDictionary.GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();

        void IDictionary.Remove(object key) => Items.Remove(key);

        void ICollection.CopyTo(System.Array array, int index) => Items.CopyTo(array, index);

        #endregion Methods

        #region Properties

        /// <summary>
        /// Kept out of JSON so the entries are written once, under Value.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, LSignal>.KeyCollection Keys => Value.Keys;

        /// <summary>
        /// The getter returns null for a missing key instead of throwing.
        /// </summary>
        object IDictionary.this[object key]
        {
            get { return Items[key]; }
            set { Items[key] = value; }
        }

        ICollection IDictionary.Keys => Items.Keys;

        ICollection IDictionary.Values => Items.Values;

        bool IDictionary.IsReadOnly => Items.IsReadOnly;

        bool IDictionary.IsFixedSize => Items.IsFixedSize;

        int ICollection.Count => Items.Count;

        object ICollection.SyncRoot => Items.SyncRoot;

        bool ICollection.IsSynchronized => Items.IsSynchronized;

        #endregion Properties
    }
}
