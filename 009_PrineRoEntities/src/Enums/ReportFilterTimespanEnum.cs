namespace PrineRo.Entities.Enums
{
    public enum ReportFilterTimespanEnum
    {
    }
}
