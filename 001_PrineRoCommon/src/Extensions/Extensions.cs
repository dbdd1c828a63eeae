using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using PrineRo.Common.Abstractions.UIElements;
using PrineRo.Common.Constants;
using System.Threading;

namespace PrineRo.Common.Extensions
{
    /// <summary>
    /// Abstraction over a desktop UI element, so callers do not depend on the UI Automation types
    /// directly.
    /// </summary>
    public interface IAutomationElement
    {
        int ProcessId { get; }

        ControlTypeEnum ControlType { get; }

        string ClassName { get; }

        int NativeWindowHandle { get; }

        Rect BoundingRectangle { get; }

        string FrameworkId { get; }

        string AutomationId { get; }

        string Name { get; }

        string LocalizedControlType { get; }

        bool IsAvailable();

        /// <summary>
        /// Takes a raw pattern id rather than a typed pattern, so any registered pattern can be
        /// queried.
        /// </summary>
        bool GetSupportPattern(int patternId);

        int[] GetSupportedRegisteredPropertyIds();

        object GetCurrentPropertyValue(int propertyId);

        /// <summary>
        /// Lets callers read a value that was prefetched by the PreCahced enumerations without a
        /// fresh cross-process call.
        /// </summary>
        object GetCachedOrCurrentPropertyValue(int propertyId);

        object GetCurrentPattern(int patternId);

        DesktopElementPatternMethod[] GetSupportedPatternMethods();

        bool ExecuteMethod(DesktopElementPatternMethod executableMethod, params object[] args);

        object ExecuteFunc(DesktopElementPatternMethod executableMethod, params object[] args);

        /// <summary>
        /// The token lets a long walk of the element tree be stopped early; condition and
        /// filterCondition are optional and default to null.
        /// </summary>
        IEnumerable<IAutomationElement> GetAllDescended(
            CancellationToken token,
            IAutomationUICondition condition = null,
            Func<IAutomationElement, bool> filterCondition = null,
            bool getVirtualized = false,
            bool firstLevelOnly = false);

        IEnumerable<IAutomationElement> GetAllChildren(
            CancellationToken token,
            IAutomationUICondition condition = null,
            bool getVirtualized = false);

        /// <summary>
        /// The property ids passed here are the ones expected to be readable through
        /// GetCachedOrCurrentPropertyValue afterwards.
        /// </summary>
        IEnumerable<IAutomationElement> GetAllChildrenWithPreCahced(
            CancellationToken token,
            List<int> propertyIds);

        IEnumerable<IAutomationElement> FindAllChildrenWithPreCahced(
            CancellationToken token,
            List<int> propertyIds);

        IAutomationElement GetNextSibling();

        IAutomationElement GetFirstChild();

        IAutomationElement GetLastChild();

        IAutomationElement GetPreviousSibling();

        IAutomationElement GetNativeParent();

        IAutomationElement GetParent();

        bool IsRoot();

        int[] GetSupportedPropertyIds();

        void CallDragPattern();

        void CallDropTargetPattern();

        bool IsVirtualized();

        void TryRealize();

        void AddStructureChangedEventHandler(StructureChangedEventHandler handler);

        void RemoveStructureChangedEventHandler(StructureChangedEventHandler handler);

        void Seal();

        void ScrollToMe();
    }

    /// <summary>
    /// Waits for UI structure changes under the given roots to settle, bounded by minAwait and
    /// maxAwait.
    /// </summary>
    public interface IStructureChangesWaiter
    {
        bool Await(
            IReadOnlyCollection<IAutomationElement> rootElements,
            double minAwait,
            double maxAwait,
            CancellationToken token,
            bool checkForActiveWindowChanges);
    }
}
