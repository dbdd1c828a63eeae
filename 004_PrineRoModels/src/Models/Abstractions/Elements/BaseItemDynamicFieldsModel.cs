using PrineRo.Common.Abstractions;
using PrineRo.Models.Models.FlowProperties;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Abstractions.Elements
{
    /// <summary>
    /// Two fields are equal when Title and TemplateId match; DefaultValue is ignored.
    /// </summary>
    public class BaseItemDynamicFieldsModel : IDynamicFieldsModel
    {
        public string Title { get; set; }
        public string DefaultValue { get; set; }
        public System.Guid TemplateId { get; set; }

        #region Methods

        protected bool Equals(BaseItemDynamicFieldsModel other)
        {
            return string.Equals(Title, other.Title) && TemplateId.Equals(other.TemplateId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact same runtime type, so a base and a derived instance with equal
            // data are unequal.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((BaseItemDynamicFieldsModel)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply wrap on overflow instead of throwing. A null Title
            // hashes as 0.
            unchecked
            {
                return ((Title != null ? Title.GetHashCode() : 0) * 397)
                    ^ TemplateId.GetHashCode();
            }
        }

        #endregion Methods
       
    }

    public class BaseItemDynamicFieldsModel<T>
          : BaseItemDynamicFieldsModel, ITemplateId
        where T : BaseItemDynamicFieldsModel<T>, new()

    {
        #region Methods

        /// <summary>
        /// T must be the deriving type itself. With cleanValue, DefaultValue becomes string.Empty,
        /// not null.
        /// </summary>
        public T GetCopy(bool cleanValue = false)
        {
            T copy = new T();
            copy.Title = Title;
            copy.DefaultValue = cleanValue ? string.Empty : DefaultValue;
            copy.TemplateId = TemplateId;

            return copy;
        }

        #endregion Methods

    }
}
