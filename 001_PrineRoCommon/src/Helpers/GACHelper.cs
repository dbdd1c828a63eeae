using System.Reflection;

namespace PrineRo.Common.Helpers
{
	public static class GACHelper
	{
		/// <summary>
		/// This is only a text check and does not look at the GAC itself.
		/// </summary>
		public static bool IsGACAssembly(string path)
		{
			return path.Contains("PublicKeyToken=");
		}

		public static string GetPathByGACDisplayName(string path)
		{
			// Loads the assembly only to read where it was loaded from.
			var assembly = Assembly.Load(path);
			return assembly.Location;
		}
	}
}
