using PrineRo.Entities.Enums;

namespace PrineRo.Entities.Helpers
{
    public static class WidgetFactory
    {
        /// <summary>
        /// A status widget counts run statuses, a time widget run times, a grid lists the latest tests.
        /// </summary>
        public static AggregationTypeEnum GetWidgetAggregationType(WidgetTypeEnum widgetType)
        {
            switch (widgetType)
            {
                case WidgetTypeEnum.Time:
                    return AggregationTypeEnum.Time;
                case WidgetTypeEnum.Grid:
                    return AggregationTypeEnum.Test;
                default:
                    return AggregationTypeEnum.Status;
            }
        }
    }
}
