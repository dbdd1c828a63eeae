using System;

namespace PrineRo.DB.Manager.Helpers
{
    internal static class DeveloperHelper
    {
        internal static void Invoke(Action developerAction)
        {
#if DEBUG
            try
            {
                developerAction();
            }
            catch
            {
                // ignored
            }
#endif
        }
    }
}
