using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using PrineRo.AutomationStudio.Common.Helpers;
using PrineRo.Common.Constants;
using PrineRo.Entities;
using PrineRo.Entities.BusinessEntities;
using PrineRo.Entities.Enums;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Models.Models.Abstractions;
using PrineRo.Models.Models.Assets;
using PrineRo.Models.Models.DesktopUI.Elements;
using PrineRo.Common.Extensions;
using PrineRo.Common.Helpers;
using Calvanix.Migration.PrineRo2Calvanix.Extensions;
using Newtonsoft.Json.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.DesktopElements
{
    /// <summary>
    /// Maps desktop UI element models from the older format into the newer entities, and rewrites
    /// the .NET type names embedded in stored search-condition JSON.
    /// </summary>
    internal static class DesktopElementsMapper
    {
        /// <summary>
        /// Shared for the whole run: a template id maps to the first element that claimed it. Later
        /// elements using the same template add no field for it. It is never cleared here, so a
        /// second migration in the same process sees earlier entries.
        /// </summary>
        public static ConcurrentDictionary<Guid, Guid> TemplateFieldIds = new ConcurrentDictionary<Guid, Guid>();

        /// <summary>
        /// Keys are the exact assembly-qualified names written in the older JSON. A "$type" value
        /// that is not listed here stays as it is, so the match must be character-exact, spacing
        /// included.
        /// </summary>
        private static readonly Dictionary<string, string> FindConditionTypeMapper = new Dictionary<string, string>
        {
            {
                "System.Collections.Generic.List`1[[PrineRo.Models.Models.DesktopUI.DesktopItemDynamicFieldsModel, PrineRo.Models]], mscorlib",
                "System.Collections.Generic.List`1[[" + typeof(Calvanix.Models.Models.DesktopUI.DesktopItemDynamicFieldsModel).GetJsonName() + "]], mscorlib"
            },
            {
                "System.Collections.Generic.List`1[[PrineRo.Common.Constants.DesktopElementPatternMethod, PrineRo.Common]], mscorlib",
                "System.Collections.Generic.List`1[[" + typeof(PrineRo.Common.Constants.DesktopElementPatternMethod).GetJsonName() + "]], mscorlib"
            },
            {
                "System.Collections.Generic.List`1[[PrineRo.Common.Constants.DesktopStrategy, PrineRo.Common]], mscorlib",
                "System.Collections.Generic.List`1[[" + typeof(Calvanix.Models.Models.DesktopUI.DesktopStrategy).GetJsonName() + "]], mscorlib"
            },
            {
                "PrineRo.Common.Constants.DesktopElementPatternMethod, PrineRo.Common",
                typeof(PrineRo.Common.Constants.DesktopElementPatternMethod).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.DesktopItemDynamicFieldsModel, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.DesktopItemDynamicFieldsModel).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.DesktopStrategyCondition, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.DesktopStrategyCondition).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.AnnotationTypeTypeDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.AnnotationTypeTypeDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.BooleanDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.BooleanDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.ControlTypeDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.ControlTypeDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.DockPositionDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.DockPositionDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.DoubleDesktopStrategyExpression, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.Expressions.DoubleDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.ExpandCollapseStateDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.ExpandCollapseStateDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.IntegerDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.IntegerDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.LiveSettingTypeDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.LiveSettingTypeDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.OrientationTypeDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.OrientationTypeDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.PointDesktopStrategyExpression, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.Expressions.PointDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.RectDesktopStrategyExpression, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.Expressions.RectDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.StringDesktopStrategyExpression, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.Expressions.StringDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.StyleIdDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.StyleIdDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.ToggleStateDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.ToggleStateDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.UIntDesktopStrategyExpression, PrineRo.Models", typeof(Calvanix.Models.Models.DesktopUI.Expressions.UIntDesktopStrategyExpression).GetJsonName()
            },
            {
                "PrineRo.Models.Models.DesktopUI.Expressions.WindowInteractionStateDesktopStrategyExpression, PrineRo.Models",
                typeof(Calvanix.Models.Models.DesktopUI.Expressions.WindowInteractionStateDesktopStrategyExpression).GetJsonName()
            }
        };

        /// <summary>
        /// jsonStrategyList is the already-rewritten strategy JSON. jsonPath is passed to
        /// TitleHelper together with the model title.
        /// </summary>
        public static DesktopElementInfo Map(DesktopElementM model, string jsonStrategyList, string jsonPath)
        {
            // Infinite click-point and size values go through SkipInfinity before storage, so they
            // are never copied as they are.
            var info = new DesktopElementInfo
            {
                Id = model.Id,
                RawId = model.Id,
                Type = EnumAssetHierarchyType.DesktopUIElement,
                Title = TitleHelper.Get(model.Title, jsonPath),
                Description = model.Description,
                ClickPointX = model.ClickPoint.X.SkipInfinity(),
                ClickPointY = model.ClickPoint.Y.SkipInfinity(),
                InspectedHight = model.InspectedSize.Height.SkipInfinity(),
                InspectedWidth = model.InspectedSize.Width.SkipInfinity(),

                DateCreation = new DapperDateTimeOffset(model.CreatedAt.UtcDateTimeAsUtcOffset()),
                DateModify = new DapperDateTimeOffset(model.ModifiedAt.UtcDateTimeAsUtcOffset()),
                DefaultMethod = model.DefaultMethod,
                StrategyListSource = JsonHelperMigration.WriteJson(jsonStrategyList)
            };

            // Handling of templates
            info = info.ConvertToExtended();
            // Replaces any Fields list that ConvertToExtended may have set, so only the template
            // fields added below are kept.
            info.Fields = new List<DesktopDynamicFieldEntity>();

            // A null Fields list leaves the element with an empty field list.
            model.Fields?.ForEach(b =>
            {
                // The ContainsKey check skips most duplicates cheaply. TryAdd decides the race
                // when elements are mapped in parallel, so each template id produces at most one
                // field entity. That entity reuses the template id as its own Id.
                if (!TemplateFieldIds.ContainsKey(b.TemplateId) && TemplateFieldIds.TryAdd(b.TemplateId, info.Id))
                    info.Fields.Add(new DesktopDynamicFieldEntity
                    {
                        Id = b.TemplateId,
                        ElementId = info.Id,
                        Title = b.Title,
                        DefaultValue = b.DefaultValue
                    });
            });

            // Each supported method gets a new Guid per run, so re-running the migration yields
            // different ids. A null source leaves SupportedMethods null, not empty.
            info.SupportedMethods = model.SupportedMethods?.Select(b => new DesktopElementPatternMethodEntity
            {
                Id = Guid.NewGuid(),
                ElementId = info.Id,
                Method = b
            }).ToList();

            return info;
        }

        /// <summary>
        /// Edits jToken in place and returns its serialized text, so the caller's token is changed
        /// as well.
        /// </summary>
        public static string MapFindCondition(JToken jToken)
        {
            // Selecting all $type json properties, i.e. .net full names of classes.
            IEnumerable<JToken> findConditionTokens = jToken.SelectTokens("$..$type").AsParallel();
            // The tokens are gathered before any Replace, so replacing values while iterating does
            // not disturb the selection.
            findConditionTokens.ForEach(token =>
            {
                // Only scalar "$type" values are rewritten. Objects or arrays under that name are
                // left alone.
                if (token is JValue jValue)
                {
                    string typeString = jValue.Value.ToString();
                    if (typeString != null && FindConditionTypeMapper.TryGetValue(typeString, out string newTypeString))
                    {
                        // Replace swaps the value inside its parent property, keeping the property
                        // name "$type".
                        token.Replace(new JValue(newTypeString));
                    }
                }
            });

            return jToken.ToString();
        }

        /// <summary>
        /// Strategy lists use the same type-name rewrite as find conditions.
        /// </summary>
        public static string MapStrategyList(JToken jToken)
        {
            return MapFindCondition(jToken);
        }
    }
}
