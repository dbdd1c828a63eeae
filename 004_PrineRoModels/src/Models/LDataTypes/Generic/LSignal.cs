namespace PrineRo.Models.Models.LDataTypes.Generic
{
    /// <summary>
    /// Signal holding a value of type T; Value is stored in the base signal, so both views agree.
    /// </summary>
    public class LSignal<T> : LSignal
    {
        #region Methods

        protected LSignal()
            : base(default(T))
        { }

        protected LSignal(T value)
            : base(value)
        { }

        #endregion Methods

        #region Properties

        public new T Value
        {
            get { return base.Value is T value ? value : default(T); }
            set { base.Value = value; }
        }

        #endregion Properties
    }
}
