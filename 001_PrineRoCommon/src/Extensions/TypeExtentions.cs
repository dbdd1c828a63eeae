using System;

namespace PrineRo.Common.Extensions
{
    public static class TypeExtentions
    {
        /// <summary>
        /// Drops one leading uppercase "L" from the type name; any other name is returned
        /// unchanged.
        /// </summary>
        public static string GetPresentingName(this Type type)
        {
            string name = type.Name;
            if (name.StartsWith("L"))
            {
                name = name.Substring(1);
            }

            return name;
        }
    }
}
