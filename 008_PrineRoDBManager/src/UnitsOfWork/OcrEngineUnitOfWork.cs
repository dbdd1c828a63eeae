using PrineRo.Common.BusinessEntites;
using PrineRo.AutomationStudio.Common.Constants;
using PrineRo.Base.DB;
using PrineRo.Common.Helpers;
using PrineRo.DB.Manager.Interfaces.EntityManagers;
using PrineRo.DB.Manager.Managers.EntityManagers;
using PrineRo.Entities;
using PrineRo.Entities.LValues;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.DB.Manager.UnitsOfWork
{
    /// <summary>
    /// Switches the OCR engine value on the OCR building blocks of every flowchart whose blocks are
    /// not excluded by the locked list.
    /// </summary>
    public static class OcrEngineUnitOfWork
    {
        private static string OcrEngineKey = "OcrEngine";

        /// <summary>
        /// Runs in one main DB session, and the returned flowcharts carry the new engine value in
        /// their flow properties.
        /// </summary>
        public static List<Flowchart> UpdateOcrBlocksProperty(Entities.Settings.OcrBlocksSettings settingsOcrEngineMode)
        {
            List<Flowchart> result = new List<Flowchart>();
            DBSessionHelper.Main.Execute(session => 
            {
                result.AddRange(GetFlowPropertyInfos(session, settingsOcrEngineMode.LockedFlowActors, settingsOcrEngineMode.OcrEngineMode));
            });
            return result;
        }

        private static List<Flowchart> GetFlowPropertyInfos(IDBSession session, List<Guid> lockedFlowcharts, OcrEngine mode)
        {
            var buildingBlockManager = DBContainer.GetManager<IBuildingBlockEntityManager>(session);
            var ocrBuildingBlocks = buildingBlockManager.GetOcrBuildingBlockIds(session, lockedFlowcharts);

            var ocrBuildingBlockIds = ocrBuildingBlocks.Select(e => e.Id).ToList();

            //Flowcharts of the above BuildingBlocks
            var flowcharts = ocrBuildingBlocks.Select(e => e.FlowchartId).Distinct().Select(e => FlowchartUnitOfWork.Get(e ?? Guid.Empty)).ToList();

            var ocrFlowProperties = buildingBlockManager.GetOcrBlocksWithPropsByFlowchartId(session, ocrBuildingBlockIds);

            // Missing settings must be inserted before the engine value is set, so that every OCR
            // block gets the new mode.
            var formatedOcrFlowProperties = FillOcrFlowPropertiesWithDefaultValue(session, ocrBuildingBlockIds, ocrFlowProperties);
            formatedOcrFlowProperties = UpdateOcrEngineValue(mode, formatedOcrFlowProperties);

            return UpdateFlowPropertiesOfFlowcharts(flowcharts, ocrBuildingBlockIds, formatedOcrFlowProperties);
        }

        private static List<FlowPropertyInfo> FillOcrFlowPropertiesWithDefaultValue(IDBSession session, List<Guid> ocrBuildingBlockIds, List<FlowPropertyInfo> flowProperties)
        {
            IFlowpropertyEntityManager flowPropertyManager = DBContainer.GetManager<IFlowpropertyEntityManager>(session);
            IBaseEntityManager<LTextEntity> lTextManager = DBContainer.GetManager<IBaseEntityManager<LTextEntity>>(session);

            foreach (var bbId in ocrBuildingBlockIds)
            {

                // Only blocks with no OCR property at all get a new one, and existing ones are
                // left for the value update.
                if (flowProperties.All(e => e.ParentBuildingBlockId != bbId))
                {
                    // First throws if the block has no "OcrEngineBlock" property, so the new
                    // property always has a parent to hang under.
                    var operateBBParent = flowPropertyManager.GetByBlockIds(new List<Guid>() { bbId }).First(e => e.ParentBuildingBlockId == bbId && e.Key == "OcrEngineBlock");
                    var newFp = new FlowPropertyInfo()
                    {
                        Key = OcrEngineKey,
                        LType = Calvanix.Common.Constants.LValueEnum.Text,
                        ParentBuildingBlockId = bbId,
                        ParentFlowPropertyId = operateBBParent.Id,
                        Type = Calvanix.Common.Constants.FlowPropertyEnum.LParameter,
                        ValueId = Guid.NewGuid()
                    };


                    flowPropertyManager.Insert(newFp);

                    // The text value shares the id stored in ValueId, which links the inserted
                    // property to its value row.
                    var newProp = new LTextEntity { Id = newFp.ValueId.Value };
                    newFp.Value = newProp;
                    lTextManager.Insert(newProp);


                    flowProperties.Add(newFp);
                }
            }

            return flowProperties;
        }

        /// <summary>
        /// Copies the updated values onto the loaded flowcharts and appends any OCR property a
        /// flowchart does not yet hold.
        /// </summary>
        private static List<Flowchart> UpdateFlowPropertiesOfFlowcharts(List<Flowchart> flowcharts, List<Guid> ocrBuildingBlockIds, List<FlowPropertyInfo> flowProperties)
        {
            // Maps each flowchart id to the ids of its own OCR blocks, so blocks of other
            // flowcharts are never touched.
            var flowchartBBsDictionary = flowcharts.GroupBy(e => e.Id).ToDictionary(e => e.Key, e => e.SelectMany(fchart => fchart.BuildingBlocks.Where(bb => ocrBuildingBlockIds.Contains(bb.Id)).Select(bb => bb.Id)));

            var dictionaryToUpdate = flowcharts.GroupBy(e => e.Id).ToDictionary(e => e.Key,
                e => e.SelectMany(_ => _.FlowProperties.Where(fp => flowchartBBsDictionary[e.Key].Contains(fp.ParentBuildingBlockId) && fp.Key == OcrEngineKey).Select(fp => fp.Id)));
            foreach (var fchart in flowcharts)
            {
                var flowPropertiesToUpdate = dictionaryToUpdate[fchart.Id];
                foreach (FlowPropertyInfo fp in fchart.FlowProperties.Where(fp => flowPropertiesToUpdate.Contains(fp.Id)))
                {
                    // If no matching property was found, the existing value is kept.
                    fp.Value = flowProperties.FirstOrDefault(e => e.ParentBuildingBlockId == fp.ParentBuildingBlockId)?.Value ?? fp.Value;
                }
                foreach (var bbToUpdate in flowchartBBsDictionary[fchart.Id].ToArray())
                {
                    // Properties inserted in this run are not yet on the loaded flowchart, so they
                    // are added here, at most one for each block.
                    if (fchart.FlowProperties.Where(fp => fp.ParentBuildingBlockId == bbToUpdate).All(fp => fp.Key != OcrEngineKey))
                    {
                        var foundFlowProperty = flowProperties.FirstOrDefault(fp => fp.ParentBuildingBlockId == bbToUpdate);
                        if (foundFlowProperty != null)
                        {
                            fchart.FlowProperties.Add(foundFlowProperty);
                        }
                    }
                }
            }

            return flowcharts;
        }

        /// <summary>
        /// Replaces every value with a new text entity holding the mode's description. The value id
        /// is reused when present, so the existing value row is overwritten.
        /// </summary>
        private static List<FlowPropertyInfo> UpdateOcrEngineValue(OcrEngine ocrMode, List<FlowPropertyInfo> infos)
        {
            foreach (var fp in infos)
            {
                var value = new LTextEntity();
                value.Id = fp.ValueId ?? Guid.NewGuid();
                value.Value = EnumerationHelper.GetDescription(ocrMode);
                fp.Value = value;
            }
            return infos;
        }
    }
}
