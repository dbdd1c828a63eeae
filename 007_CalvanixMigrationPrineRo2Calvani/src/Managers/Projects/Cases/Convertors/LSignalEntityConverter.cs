using Calvanix.Common.Constants;
using PrineRo.Common.Helpers;
using PrineRo.Models.Models.LDataTypes;

using PrineRo.Common.BusinessEntites;
using PrineRo.Entities.LValues;
using LImageCollectionEntity = PrineRo.Entities.LValues.LImageCollectionEntity;
using PrineRo.Models.Constants;


using PrineRo.Models.Models.Web.Elements;
using System;
using System.Linq;

namespace Calvanix.Migration.PrineRo2Calvanix.Managers.Projects.Cases.Convertors
{
    /// <summary>
    /// Turns typed signal values into value entities paired with the enum naming their kind.
    /// </summary>
    internal static class LSignalEntityConverter
    {
        /// <summary>
        /// Any signal type not listed yields (null, default enum), which callers see as no value.
        /// </summary>
        public static (LValueEntity Value, LValueEnum LType) Convert(LSignal lSignal)
        {
            // Cases test by runtime type in order, so a type that derives from a listed one is
            // caught by the first match above it.
            switch (lSignal)
            {
                case LArea lArea:
                    return (LAreaToEntity(lArea), LValueEnum.Area);

                case LBoolean lBoolean:
                    return (Create<LBooleanEntity>().With(lBoolean.Value), LValueEnum.Boolean);

                case LCodeCSharp lCode:
                    return (LCodeToEntityConverter(lCode), LValueEnum.CodeCSharp);

                case LDate lDate:
                    return (Create<LDateEntity>().With(lDate.Value), LValueEnum.Date);

                case LDateTime lDateTime:
                    return (Create<LDateTimeEntity>().With(lDateTime.Value), LValueEnum.DateTime);

                case LDesktopElement lDesktopElement:
                    return (LDesktopElementToEntity(lDesktopElement), LValueEnum.DesktopElement);

                case LFile lFile:
                    return (Create<LFileEntity>().With(lFile.Value), LValueEnum.File);

                case LImage lImage:
                    return (LImageToEntity(lImage), LValueEnum.Image);

                case LImageCollection lImageCollection:
                    return (LImageCollectionToEntity(lImageCollection), LValueEnum.ImageCollection);

                case LNumber lNumber:
                    return (Create<LNumberEntity>().With(lNumber.Value), LValueEnum.Number);

                case LPosition lPosition:
                    // The position is stored as two separate coordinates rather than as one point
                    // value.
                    return (LPointToEntity(lPosition.Value.X, lPosition.Value.Y), LValueEnum.Position);

                case LText lText:
                    // Known text values are rewritten through the case type map; other text is
                    // kept unchanged.
                    return (Create<LTextEntity>().With(MapLTextType(lText.Value)), LValueEnum.Text);

                case LTime lTime:
                    // Time is stored as a tick count, not as a time value.
                    return (Create<LTimeEntity>().With(lTime.Value.Ticks), LValueEnum.Time);

                case LWebElement lWebElement:
                    // Only the web element id is stored, not the element itself.
                    return (Create<LWebElementEntity>().With(lWebElement.Value.Id), LValueEnum.WebElement);

                default:
                    return (default, default);
            }
        }

        private static string MapLTextType(string lValue)
        {
            // The null check comes first because dictionary lookup with a null key throws.
            if (lValue != null && CaseTypeMap.LSignalValueMapper.TryGetValue(lValue, out var mapedLSignalValue))
            {
                return mapedLSignalValue;
            }

            return lValue;
        }

        /// <summary>
        /// Each item gets the new entity's own Id as its collection id, so Id must already be set
        /// once the entity is created.
        /// </summary>
        private static LValueEntity LImageCollectionToEntity(LImageCollection lImageCollection)
        {
            var entity = Create<LImageCollectionEntity>().With(lImageCollection.CollectionId);
            entity.Items = lImageCollection.Value.Select(b => ToLImageCollectionItemEntity(entity.Id, b)).ToList();
            return entity;
        }

        private static LImageCollectionItemEntity ToLImageCollectionItemEntity(Guid collectionId, LImage b)
        {
            var entity = Create<LImageCollectionItemEntity>().With(b.Value);
            entity.CollectionId = collectionId;
            // Infinite click coordinates are passed through SkipInfinity before storage; the same
            // holds for single images and desktop elements.
            entity.ClickPositionX = b.ClickPoint.X.SkipInfinity();
            entity.ClickPositionY = b.ClickPoint.Y.SkipInfinity();
            return entity;
        }

        private static LValueEntity LPointToEntity(double lPositionX, double lPositionY)
        {
            LPositionEntity positionEntity = new LPositionEntity();
            positionEntity.X = lPositionX;
            positionEntity.Y = lPositionY;
            return positionEntity;
        }

        /// <summary>
        /// Overload for the target-side position type; the switch above uses the coordinate
        /// overload instead.
        /// </summary>
        private static LValueEntity LPointToEntity(Calvanix.Models.Models.LDataTypes.LPosition lPosition)
        {
            LPositionEntity positionEntity = new LPositionEntity();
            positionEntity.X = lPosition.Value.X;
            positionEntity.Y = lPosition.Value.Y;
            return positionEntity;
        }

        private static LValueEntity LImageToEntity(LImage lImage)
        {
            LImageEntity imageEntity = new LImageEntity();
            imageEntity.Value = lImage.Value;
            imageEntity.ClickPositionX = lImage.ClickPoint.X.SkipInfinity();
            imageEntity.ClickPositionY = lImage.ClickPoint.Y.SkipInfinity();
            return imageEntity;
        }

        private static LValueEntity LDesktopElementToEntity(LDesktopElement lDesktopElement)
        {
            var desktopElementInfo = lDesktopElement.Value;
            var desktopElementEntity = new LDesktopElementEntity();
            desktopElementEntity.Value = desktopElementInfo.Id;
            desktopElementEntity.ClickPositionX = desktopElementInfo.ClickPoint.X.SkipInfinity();
            desktopElementEntity.ClickPositionY = desktopElementInfo.ClickPoint.Y.SkipInfinity();
            return desktopElementEntity;
        }

        /// <summary>
        /// Gives every converted entity one creation path, so With can follow in a single
        /// expression.
        /// </summary>
        private static T Create<T>() where T : LValueEntity, new()
        {
            return new T();
        }

        /// <summary>
        /// Ties the value type to the entity's generic type, so a mismatched value fails at compile
        /// time.
        /// </summary>
        private static T With<T, TValue>(this T entity, TValue value)
            where T : LValueEntity<TValue>, new()
        {
            entity.Value = value;
            return entity;
        }

        private static LValueEntity LAreaToEntity(LArea lArea)
        {
            LAreaEntity areaEntity = new LAreaEntity();
            areaEntity.Height = lArea.Value.Height;
            areaEntity.Width = lArea.Value.Width;
            areaEntity.X = lArea.Value.X;
            areaEntity.Y = lArea.Value.Y;
            return areaEntity;
        }

        private static LValueEntity LCodeToEntityConverter(LCodeCSharp lCodeCSharp)
        {
            var codeBody = lCodeCSharp.Value.Body;
            var codeEntity = new LCodeCSharpEntity();
            codeEntity.Value = codeBody.SourceCode;
            // Each assembly reference points back to the code entity through its Id.
            codeEntity.References = codeBody.AssemblyReferences.Select(b =>
            {
                AssemblyReferenceEntity a = new AssemblyReferenceEntity();
                a.Value = b;
                a.LCodeId = codeEntity.Id;
                return a;
            }).ToList();
            return codeEntity;
        }
    }
}
