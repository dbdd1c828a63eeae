using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using Newtonsoft.Json;

namespace PrineRo.Models.Models.Cases
{
	/// <summary>
	/// Common base for images and image folders, so both can sit in one hierarchy's Children.
	/// </summary>
	public abstract class InteractiveImageHierarchyItemM : HierarchyItemM
	{
        protected InteractiveImageHierarchyItemM()
		{
		}

        protected InteractiveImageHierarchyItemM(AssetM model) : base(model)
		{
		}

        protected InteractiveImageHierarchyItemM(string title, HierarchyItemM parentModel) : base(title, parentModel)
		{
		}
    }
}
