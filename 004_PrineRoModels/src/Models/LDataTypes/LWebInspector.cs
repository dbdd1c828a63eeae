using PrineRo.Models.Models.LDataTypes.Generic;
using PrineRo.Models.Models.Web;
using System;

namespace PrineRo.Models.Models.LDataTypes
{
    public partial class LWebInspector 
        : LSignal<Guid> , IComparable<LWebInspector>
    {
        /// <summary>
        /// An empty window Id counts as no inspector.
        /// </summary>
        public override bool IsDefault => Value == Guid.Empty;

        #region Methods

        private LWebInspector()
            : base()
        { }

        public LWebInspector(System.Guid webBrowserWindowId)
            : base(webBrowserWindowId)
        { }

        /// <summary>
        /// Null sorts before this value. Anything that is not an LSignal, or not a web inspector
        /// signal, throws ArgumentException.
        /// </summary>
        public int CompareTo(object value)
        {
            if (value == null)
            {
                return 1;
            }

            var lSignal = value as LSignal;
            if (lSignal == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be inherited from LSignal");
            }

            var valueAsLWebInspector = lSignal.AsLWebInspector;
            if (valueAsLWebInspector == null)
            {
                throw new ArgumentException(
                    $"Comparable value must be LWebBrowser");
            }

            return CompareTo(valueAsLWebInspector);
        }

        public int CompareTo(LWebInspector other)
        {
            return other.Value.CompareTo(Value);
        }

        #endregion Methods
    }
}
