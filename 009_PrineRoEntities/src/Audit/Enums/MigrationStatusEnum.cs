namespace PrineRo.Entities.Audit.Enums
{
    public enum MigrationStatusEnum
    {
        /// <summary>
        /// Values count up from 0 in listed order, so inserting a member renumbers the rest.
        /// </summary>
        InitializeDatabase = 0,
        CommonMigrationDataUpgrade,
        MigrationWizard
    }
}
