using System;
using System.Collections.Generic;
using PrineRo.Entities;
using PrineRo.Entities.Constants;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    public interface IAutomationRunItemEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : BaseAsset, new()
    {
        List<T> GetByAutomationRunId(Guid automationRunId);

        List<T> GetByFlowId(Guid flowId);

        T GetLastByFlowId(Guid flowId);

        void UpdateStatus(Guid automationRunId, FlowStatusEnum status);

        /// <summary>
        /// Width and height are stored together with the status.
        /// </summary>
        void UpdateStatusAndResolution(Guid automationRunId, FlowStatusEnum status, int width, int height);

        /// <summary>
        /// The run is deleted as well once its last item is gone.
        /// </summary>
        void DeleteRunItemAndRunIfEmpty(Guid id);
    }
}
