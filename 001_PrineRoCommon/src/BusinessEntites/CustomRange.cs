namespace PrineRo.Common.BusinessEntites
{
    public class CustomRange
    {
        /// <summary>
        /// Returns the same fixed text for every instance; the class holds no state.
        /// </summary>
        public override string ToString()
        {
            return "Sheet index 1; A1:B2";
        }
    }
}
