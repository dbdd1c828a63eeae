using System;
using System.Collections.Generic;
using System.Linq;

namespace PrineRo.Entities.AutomationRuns
{
    /// <summary>
    /// A run with its flow runs, as sent to clients and exported.
    /// </summary>
    public class AutomationRunModel
    {
        public AutomationRunModel()
        {
        }

        /// <summary>
        /// entity must not be null. A null items list gives a null array. Otherwise the list is
        /// copied, so later adds to it are not seen here.
        /// </summary>
        public AutomationRunModel(AutomationRun entity, List<AutomationRunItemModel> items)
        {
            Id = entity.Id;
            ScheduleId = entity.ScheduleId;
            CreatedAt = entity.CreatedAt;
            RunType = entity.RunType;
            AutomationRunItems = items?.ToArray();
        }

        public Guid Id { get; set; }

        public Guid ScheduleId { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public int RunType { get; set; }

        public AutomationRunItemModel[] AutomationRunItems { get; set; }

        /// <summary>
        /// Flow runs are not included; each is saved through its own ToEntity.
        /// </summary>
        public AutomationRun ToEntity()
        {
            return new AutomationRun { Id = Id, ScheduleId = ScheduleId, CreatedAt = CreatedAt, RunType = RunType };
        }
    }
}
