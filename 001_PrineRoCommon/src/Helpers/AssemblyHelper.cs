using System.Reflection;

namespace PrineRo.Common.Helpers
{
	public static class AssemblyHelper
	{
		public static Assembly GetAssembly(string path)
		{
			// Text containing "PublicKeyToken=" is taken as an assembly display name. Anything
			// else is taken as a file path.
			if (!GACHelper.IsGACAssembly(path))
			{
				return Assembly.LoadFrom(path);
			}

			return Assembly.Load(path);
		}
	}
}
