using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace PrineRo.Common.Extensions
{
    [SuppressMessage("ReSharper", "MemberCanBeMadeStatic.Global", Justification = "In order to make this kind of call")]
    public static class TaskExtensions
    {
        /// <summary>
        /// Does nothing and observes no exceptions; it only marks a task as deliberately not
        /// awaited.
        /// </summary>
        public static void Forget(this Task task)
        {
            // Only used to mark task result as ignored 
        }
    }
}
