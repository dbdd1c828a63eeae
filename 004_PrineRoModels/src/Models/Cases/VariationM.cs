using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// Carries no members beyond ModelBase.
    /// </summary>
    public class VariationM : ModelBase
    {
        public VariationM() {
            
        }
    }
}
