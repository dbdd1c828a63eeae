namespace Calvanix.Migration.PrineRo2Calvanix
{
    /// <summary>
    /// Selects which group of ids, main, all or template, is being handled.
    /// </summary>
    internal enum IdType
    {
        Main,
        All,
        Template
    }
}
