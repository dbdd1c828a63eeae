using System;
using System.Windows;

using PrineRo.Common.Abstractions.UIElements;

using PrineRo.Common.Constants;
using PrineRo.Common.Extensions;

namespace PrineRo.Common.Abstractions.DesktopUI
{
    /// <summary>
    /// Operation working with the useful desktop elements
    /// </summary>
    public interface IDesktopInspectorElement : IDesktopElementInfo
    {
        IAutomationElement SourceElement { get; }

        Guid RootElementId { get; }

        /// <summary>
        /// ExecuteMethod returns only success. ExecuteFunc returns the pattern's result as an
        /// object, which the caller must cast.
        /// </summary>
        bool ExecuteMethod(DesktopElementPatternMethod executableMethod, params object[] args);

        object ExecuteFunc(DesktopElementPatternMethod executableFunc, params object[] args);

        void Refresh(string viewName);

        bool IsAlive();
    }
}
