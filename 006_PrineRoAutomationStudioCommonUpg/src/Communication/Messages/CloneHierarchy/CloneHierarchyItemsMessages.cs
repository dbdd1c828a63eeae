using System;
using System.Collections.Generic;
using PrineRo.AutomationStudio.Common.Communication.Messages.Assets.Base.Requests;
using PrineRo.Entities;
using PrineRo.Entities.Cases;
using PrineRo.Entities.Collection;
using PrineRo.Entities.CustomBlocks;
using PrineRo.Entities.Dashboards;
using PrineRo.Entities.DataFiles;
using PrineRo.Entities.Environments;
using PrineRo.Entities.Images;
using PrineRo.Entities.Reports;
using PrineRo.Entities.Schedules;
using PrineRo.Entities.UIElements.Desktop;
using PrineRo.Entities.UIElements.Web;

namespace PrineRo.AutomationStudio.Common.Communication.Messages.CloneHierarchy
{
    /// <summary>
    /// The records of a copied tree item, ready to be stored.
    /// </summary>
    public interface ICloneHierarchyItem : IBaseMessage
    {
    }

    /// <summary>
    /// The copied root item and its copied descendants.
    /// </summary>
    public abstract class CloneHierarchyItemsMessage<T> : ICloneHierarchyItem
    {
        public Guid MessageId { get; set; }

        public T HierarchyItem { get; set; }

        public List<T> HierarchyItems { get; set; }
    }

    /// <summary>
    /// Adds the metadata and sort orders of the copied items.
    /// </summary>
    public abstract class CloneHierarchyItemsMessage<T, TMetadata, TSortOrder> : CloneHierarchyItemsMessage<T>
    {
        public List<TMetadata> Metadatas { get; set; }

        public List<TSortOrder> SortOrders { get; set; }
    }

    /// <summary>
    /// Flow-tree copies carry, besides the tree rows, one list of full records per asset kind the
    /// copied items use. These are the same lists RestoreFlowWriteMessage carries.
    /// </summary>
    public abstract class BaseCloneFlowTreeHierarchyItemsMessage : CloneHierarchyItemsMessage<FlowTreeHierarchyItem, HierarchyItemMetadata, FlowTreeHierarchyItemSortOrder>
    {
        public List<FlowInfo> FlowInfos { get; set; }

        public List<SubFlowInfo> SubFlowInfos { get; set; }

        public List<Flowchart> Flowcharts { get; set; }

        public List<DataFileInfo> DataFileInfos { get; set; }

        public List<DesktopElementInfo> DesktopElementInfos { get; set; }

        public List<WebElementInfo> WebElementInfos { get; set; }

        public List<InteractiveImageInfo> InteractiveImageInfos { get; set; }

        public List<ImageCollectionInfo> ImageCollectionInfos { get; set; }
    }

    /// <summary>
    /// Same shape as CloneRevisionItemsMessage, so only the type tells a plain copy from a revision
    /// brought back.
    /// </summary>
    public class CloneFlowTreeHierarchyItemsMessage : BaseCloneFlowTreeHierarchyItemsMessage
    {
    }

    /// <summary>
    /// The records of a flow revision brought back as new items.
    /// </summary>
    public class CloneRevisionItemsMessage : BaseCloneFlowTreeHierarchyItemsMessage
    {
    }

    /// <summary>
    /// Dashboard copies also carry the widgets and their own sort order rows, apart from the tree's
    /// sort orders.
    /// </summary>
    public class CloneDashbordHierarchyItemsMessage : CloneHierarchyItemsMessage<DashboardHierarchyItem, DashboardHierarchyItemMetadata, DashboardHierarchyItemSortOrder>
    {
        public List<WidgetFullInfo> Widgets { get; set; }

        public List<DashboardWidgetSortOrder> WidgetSortOrders { get; set; }
    }

    /// <summary>
    /// Environment, report and schedule copies each pair the tree rows with full records of their
    /// one asset kind.
    /// </summary>
    public class CloneEnvironmentHierarchyItemsMessage : CloneHierarchyItemsMessage<EnvironmentHierarchy, EnvironmentHierarchyItemMetadata, EnvironmentHierarchySortOrder>
    {
        public List<EnvironmentInfo> EnvironmentInfos { get; set; }
    }

    public class CloneReportHierarchyItemsMessage : CloneHierarchyItemsMessage<ReportHierarchy, ReportHierarchyItemMetadata, ReportHierarchySortOrder>
    {
        public List<ReportFullInfo> ReportInfos { get; set; }
    }

    public class CloneScheduleHierarchyItemsMessage : CloneHierarchyItemsMessage<ScheduleHierarchy, ScheduleHierarchyItemMetadata, ScheduleHierarchySortOrder>
    {
        public List<ScheduleFullInfo> ScheduleInfos { get; set; }
    }
}
