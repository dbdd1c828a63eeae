using System;
using System.Collections.Generic;
using PrineRo.Entities;

namespace PrineRo.DB.Manager.Interfaces.EntityManagers
{
    /// <summary>
    /// Data access for metadata keyed by an automation run keyframe, with read by one or many ids
    /// and delete by one id.
    /// </summary>
    public interface IKeyFrameMetadataEntityManager<T> : IBaseEntityManager<T>, IBaseDBSessionManager where T : BaseAsset, new()
    {
        List<T> GetByAutomationRunKeyframeId(Guid automationRunKeyframeId);
        List<T> GetByAutomationRunKeyframeIds (ICollection<Guid> automationRunKeyframeId);
        void DeleteByRunItemKeyframeId(Guid automationRunKeyframeId);
    }
}
