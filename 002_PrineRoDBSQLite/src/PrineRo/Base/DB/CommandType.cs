namespace PrineRo.Base.DB
{
    /// <summary>
    /// Kinds of registered commands; the aliases share the value of the command they read.
    /// </summary>
    public enum CommandType
    {
        Select,
        SelectAll,
        SelectOne,
        SelectRange,
        Insert,
        InsertOrReplace,
        Update,
        Delete,
        DeleteRange,
        SingleOrDefault = SelectOne,
        Range = SelectRange,
        Get = SelectAll,
        GetByField = SelectAll,
        SELECT_ALL = SelectAll,
        DeleteByRange = DeleteRange,
        DeleteHierarchyWithRange = DeleteRange,
        RecursiveDeleteStatementForEnvirionmen = DeleteRange
    }
}
