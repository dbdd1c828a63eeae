using System;

namespace PrineRo.Common.Extensions
{
    public static class VersionExtensions
    {
        public static string Beautify(this Version version)
        {
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }
    }
}
