using PrineRo.Models.Models.Abstractions.Elements;
using PrineRo.Models.Models.Assets;

namespace PrineRo.Models.Models.DesktopUI.Elements
{
    public class DesktopElementFolderM : BaseElementFolderM
    {
        public DesktopElementFolderM()
        {
        }

        /// <summary>
        /// All folder data is handled by the base. This type adds no state of its own.
        /// </summary>
        public DesktopElementFolderM(FolderM folderM)
            : base(folderM)
        {
        }
    }
}
