using System;
using System.Linq;
using System.Reflection;

namespace Calvanix.Common.Helpers
{
    public static class GACHelper
    {
        /// <summary>
        /// Check if the path is a GAC path. If not a GAC it could be a relative path.
        /// </summary>
        public static bool IsGACAssembly(string path)
        {
            // Only the token marks a strong name; a culture or version alone still counts as a
            // path.
            return path.Contains("PublicKeyToken=");
        }

        /// <summary>
        /// Return the full path of Assembly loaded by the GAC path.
        /// </summary>
        public static string GetPathByGACDisplayName(string path)
        {
            // Assembly.Load takes the string as a display name, not a file path, so a relative
            // path here fails instead of resolving.
            return Assembly.Load(path).Location;
        }
    }
}
