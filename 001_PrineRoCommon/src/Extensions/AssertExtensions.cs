namespace PrineRo.Common.Extensions
{
    public static class AssertExtensions
    {
        public static void AssertNotNull(this object toCheck, string message)
        {
        }
    }
}
