using PrineRo.Common.Extensions;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;
using Calvanix.Models.Models.Web;
using Newtonsoft.Json.Linq;
using PrineRo.DB.Manager.UnitsOfWork;
using PrineRo.DB.Manager;
using PrineRo.Models.Models.DesktopUI;
using PrineRo.AutomationStudio.Common.Helpers;
using System;
using PrineRo.Models.Models.DesktopUI.Elements;
using PrineRo.Models.Models.Web.Elements;
using WebElementInfo = PrineRo.Entities.UIElements.Web.WebElementInfo;
using Calvanix.Models.Models.Web.XPath.AxisSpecifiers;
using Calvanix.Models.Models.Web.XPath.Expressions;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.WebElements
{
    /// <summary>
    /// Maps exported web elements to WebElementInfo and rewrites old type names inside
    /// find-condition JSON.
    /// </summary>
    internal static class WebElementsMapper
    {
        /// <summary>
        /// Id and RawId are both the source id. RawId is later the key for the preview image.
        /// </summary>
        public static WebElementInfo Map(WebElementM model, string jsonStrategyList, string jsonPath)
        {
            var info = new WebElementInfo
            {
                Id = model.Id,
                RawId = model.Id,
                Type = EnumAssetHierarchyType.UIWebElement,
                Title = TitleHelper.Get(model.Title,jsonPath),
                Description = model.Description,
                DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset()),
                Uri = model.Uri,
                StrategyListSource = JsonHelperMigration.WriteJson(jsonStrategyList),
            };
            // ConvertToExtended's result replaces info, so Fields is set on the returned instance.
            info = info.ConvertToExtended();
            info.Fields = new List<WebDynamicFieldEntity>();
            model.Fields?.ToList().ForEach(e =>
            {
                // TemplateFieldIds is shared by all calls. Only the first element to claim a
                // template id gets a field for it; later elements using that template get none.
                // TryAdd decides the winner when calls run concurrently.
                if (!TemplateFieldIds.ContainsKey(e.TemplateId) &&
                    TemplateFieldIds.TryAdd(e.TemplateId, info.Id))
                {
                    info.Fields.Add(new WebDynamicFieldEntity()
                    {
                        Id = e.TemplateId,
                        ElementId = info.Id,
                        Title = e.Title,
                        DefaultValue = e.DefaultValue
                    });
                }
            });
            return info;
        }
        /// <summary>
        /// Static for the whole process. Nothing here clears it, so ids claimed by one import stay
        /// claimed for the next.
        /// </summary>
        public static ConcurrentDictionary<Guid, Guid> TemplateFieldIds = new ConcurrentDictionary<Guid, Guid>();
        /// <summary>
        /// Mutates the given token in place. Every "$type" value at any depth that has a mapping is
        /// replaced; others are left as they are. Only the search runs through PLINQ. ToList
        /// materialises the matches and List.ForEach replaces them one at a time, so the tree is
        /// never edited concurrently.
        /// </summary>
        public static string MapFindCondition(JToken jToken)
        {
            jToken.SelectTokens("$..$type").AsParallel().ToList().ForEach(t =>
            {
                // Null or non-string "$type" values are skipped.
                if (t is JValue jValue && jValue.Value?.ToString() is string s && FindConditionTypeMapper.TryGetValue(s, out var val))
                {
                    t.Replace(new JValue(val));
                }
            });

            return jToken.ToString();
        }
        public static string MapStrategies(JToken jToken) => MapFindCondition(jToken);


      
        /// <summary>
        /// Keys are the old assembly-qualified type names; values are the names the new types
        /// serialise under. The generic list entry embeds the element type's new name inside the
        /// List`1 name.
        /// </summary>
        private static readonly Dictionary<string, string> FindConditionTypeMapper = new Dictionary<string, string>()
        {
            {
                "System.Collections.Generic.List`1[[PrineRo.Models.Models.Web.WebItemDynamicFieldsModel, PrineRo.Models]], mscorlib",
                $"System.Collections.Generic.List`1[[{typeof(WebItemDynamicFieldsModel).GetJsonName()}]], mscorlib"
            },

            { "PrineRo.Models.Models.Web.XPath.AxisSpecifiers.XSpecifier, PrineRo.Models", typeof(XSpecifier).GetJsonName() },
            { "PrineRo.Models.Models.Web.XPath.Expressions.XAttributeExpression, PrineRo.Models", typeof(XAttributeExpression).GetJsonName() },
            { "PrineRo.Models.Models.Web.XPath.Expressions.XPathExpression, PrineRo.Models", typeof(XPathExpression).GetJsonName() },
            { "PrineRo.Models.Models.Web.XPath.Expressions.XTextExpression, PrineRo.Models", typeof(XTextExpression).GetJsonName() },
            { "PrineRo.Models.Models.Web.WebItemDynamicFieldsModel, PrineRo.Models", typeof(WebItemDynamicFieldsModel).GetJsonName() },
        };

    }
}
