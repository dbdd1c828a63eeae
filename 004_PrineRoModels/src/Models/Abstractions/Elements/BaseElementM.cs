using PrineRo.Common.Abstractions;
using PrineRo.Models.Models.Abstractions.Elements;
using PrineRo.Models.Models.Web.Elements;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrineRo.Models.Models.Abstractions.Elements
{
    public abstract class BaseElementM : BaseElementHierarchyItemM, IProjectAsset
    {
        /// <summary>
        /// Computed per element type and never stored.
        /// </summary>
        [JsonIgnore]
        public abstract IEnumerable<BaseItemDynamicFieldsModel> Fields { get; }
        [DefaultValue(true)]
        public bool HasImage { get; set; }

        #region Methods

        /// <summary>
        /// Gives the element a new identity and leaves everything else as it was, so it no longer
        /// equals its former self by Id.
        /// </summary>
        public void Reset()
        {
            this.Id = Guid.NewGuid();
        }

        protected BaseElementM()
        { }

        #endregion Methods

    }
}
