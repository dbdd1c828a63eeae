using System;
using System.Reflection;

namespace PrineRo.Common.Helpers
{
	public static class TypeHelper
	{
		/// <summary>
		/// Searches for a Type object from a specified type name.
		/// </summary>
		/// <param name="typeName"></param>
		/// <returns></returns>
		public static Type GetType(string typeName)
		{
			Type tempType = null;

            tempType = Type.GetType(typeName);
            if (tempType != null)
            {
                return tempType;
            }

            // GetEntryAssembly can be null, for example when the process was started from
            // unmanaged code.
            if (Assembly.GetEntryAssembly() != null)
            {
                tempType = Assembly.GetEntryAssembly().GetType(typeName);
                if (tempType != null)
                {
                    return tempType;
                }
            }

            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            int count = assemblies.Length;
            for (int i = 0; i < count; i++)
            {
                tempType = assemblies[i].GetType(typeName);
                if (tempType != null)
                {
                    return tempType;
                }
            }

            // Matches the simple name only. When the same name exists in several namespaces, the
            // type from the earliest loaded assembly is returned.
            for (int i = 0; i < count; i++)
            {
                Type[] types = assemblies[i].GetTypes();
                int typesCount = types.Length;
                for (int j = 0; j < typesCount; j++)
                {
                    if (types[j].Name.Equals(typeName))
                    {
                        return types[j];
                    }
                }
            }

            return tempType;
		}
	}
}
