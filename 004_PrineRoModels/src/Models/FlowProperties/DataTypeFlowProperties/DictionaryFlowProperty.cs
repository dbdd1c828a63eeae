using System.Collections;
using System.Linq;
using PrineRo.Models.Constants;
using PrineRo.Models.Dictionaries;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Abstractions.FlowProperties;
using PrineRo.Models.Models.FlowProperties.Keys;
using PrineRo.Models.Models.LDataTypes;

namespace PrineRo.Models.Models.FlowProperties.DataTypeFlowProperties
{
    /// <summary>
    /// Choice list tied to a dictionary by DictionaryKey. It has no connector unless one is given.
    /// </summary>
    public class DictionaryFlowProperty : DataTypeFlowProperty<LDictionary>
    {
        protected DictionaryFlowProperty()
        {
            CanHaveValue = true;
        }

        /// <summary>
        /// The default comes from a static helper because arguments to this(...) cannot use
        /// instance members. It is the first key of the dictionary named by dictionaryKey.
        /// </summary>
        public DictionaryFlowProperty(IBuildingBlockM parentBuildingBlock, string dictionaryKey, DictionaryFlowPropertyKeys key,
            bool isMain = false,bool isVertical=false) : this(parentBuildingBlock, dictionaryKey
                , GetFirstKey(DictionariesRepository.GetDictionary(dictionaryKey)), key,isMain, isVertical
                ,ConnectorDirectionEnum.None)
        {

        }
        public DictionaryFlowProperty(IBuildingBlockM parentBuildingBlock, string dictionaryKey, LText defaultValue, DictionaryFlowPropertyKeys key, bool isMain = false
            , bool isVertical = false,ConnectorDirectionEnum connectorDirection=ConnectorDirectionEnum.None) 
            : base(parentBuildingBlock, key, connectorDirection, FlowPropertyType.Value, isMain)
        {
            CanHaveValue = true;
            DictionaryKey = dictionaryKey;
            // EditorValue and DefaultValue share one LText instance, so both start at the same
            // choice, which may be null.
            EditorValue = defaultValue;
            DefaultValue = defaultValue;
            IsVertical = isVertical;
        }

        protected override ConnectorDirectionEnum ConnectorDirection
        {
            get { return ConnectorDirectionEnum.None; }
        }

        public LDictionary Dictionary { get; set; }

        public string DictionaryKey { get; set; }

        public bool IsVertical { get; set; }

        /// <summary>
        /// Returns null for a null or empty dictionary. If no key is a string, it wraps a null
        /// string in an LText instead. For keys "Text" and "File", the result is whichever the
        /// dictionary enumerates first.
        /// </summary>
        private static LText GetFirstKey(IDictionary dictionary)
        {
            if (dictionary != null && dictionary.Count>0)
            {
                return new LText(dictionary.Keys.OfType<string>().FirstOrDefault());
            }

            return null;
        }
    }
}
