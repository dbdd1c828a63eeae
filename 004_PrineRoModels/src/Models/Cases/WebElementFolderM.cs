using PrineRo.Models.Models.Abstractions.Elements;
using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.Cases
{
    /// <summary>
    /// WebElementFolderM adds no members; it exists so web element folders have their own type.
    /// </summary>
    public class WebElementFolderM : BaseElementFolderM
    {
        public WebElementFolderM() { }

        public WebElementFolderM(FolderM folderM) : base(folderM) { }
    }
}
