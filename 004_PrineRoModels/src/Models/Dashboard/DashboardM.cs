using PrineRo.Models.Models.Assets;
using System.Collections.Generic;

namespace PrineRo.Models.Models.Dashboard
{
    /// <summary>
    /// A stored dashboard and its widgets.
    /// </summary>
    public class DashboardM : AssetM
    {
        public List<WidgetM> WidgetList { get; set; }
    }
}
