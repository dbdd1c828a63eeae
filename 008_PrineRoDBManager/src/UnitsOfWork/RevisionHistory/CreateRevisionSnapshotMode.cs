namespace PrineRo.DB.Manager.UnitsOfWork.RevisionHistory
{
    /// <summary>
    /// Tells the snapshot code whether a revision is being made in normal work, by an import or by
    /// a restore.
    /// </summary>
    public enum CreateRevisionSnapshotMode
    {
        Default,
        Import,
        Restore
    }
}
