using System;
using System.Reflection;
using Calvanix.Models.Generic.GenericModels.Json.Container;
using Newtonsoft.Json.Linq;

// ReSharper disable once CheckNamespace
namespace Calvanix.Migration.PrineRo2Calvanix.Extensions
{
    internal static class TypeExtension
    {
        public static string GetJsonShortName(this Type type)
        {
            return type.FullName;
        }

        /// <summary>
        /// Builds "Full.Type.Name, AssemblyName", the same form used in the $type strings of
        /// JObjectExtension.
        /// </summary>
        public static string GetJsonName(this Type type)
        {
            return type.GetJsonShortName() + ", " + type.Assembly.GetName().Name;
        }
    }
}
