namespace PrineRo.Models.Models.FlowProperties.Keys
{
    /// <summary>
    /// Keys for SignalFlowProperty, in alphabetical order of their text. Each key text is the field
    /// name, and no two fields share one.
    /// </summary>
    public class SignalFlowPropertyKeys : FlowPropertyKeys<FlowProperties.DataTypeFlowProperties.SignalFlowProperty>
    {
        /// <summary>
        /// Each field is a separate instance, and no Equals override appears in this hierarchy. Two
        /// key objects are therefore equal only by reference; compare Key strings to match them by
        /// text.
        /// </summary>
        public static SignalFlowPropertyKeys BrowserWindow = new SignalFlowPropertyKeys() { Key = "BrowserWindow" };
        public static SignalFlowPropertyKeys CanWindowMaximize = new SignalFlowPropertyKeys() { Key = "CanWindowMaximize" };
        public static SignalFlowPropertyKeys CanWindowMinimize = new SignalFlowPropertyKeys() { Key = "CanWindowMinimize" };
        public static SignalFlowPropertyKeys Code = new SignalFlowPropertyKeys() { Key = "Code" };
        public static SignalFlowPropertyKeys Completed = new SignalFlowPropertyKeys() { Key = "Completed" };
        public static SignalFlowPropertyKeys Count = new SignalFlowPropertyKeys() { Key = "Count" };
        public static SignalFlowPropertyKeys CurrentValue = new SignalFlowPropertyKeys() { Key = "CurrentValue" };
        public static SignalFlowPropertyKeys ErrorOccured = new SignalFlowPropertyKeys() { Key = "ErrorOccured" };
        public static SignalFlowPropertyKeys Failed = new SignalFlowPropertyKeys() { Key = "Failed" };
        public static SignalFlowPropertyKeys Found = new SignalFlowPropertyKeys() { Key = "Found" };
        public static SignalFlowPropertyKeys FromWindow = new SignalFlowPropertyKeys() { Key = "FromWindow" };
        public static SignalFlowPropertyKeys Header = new SignalFlowPropertyKeys() { Key = "Header" };
        public static SignalFlowPropertyKeys Incorrect = new SignalFlowPropertyKeys() { Key = "Incorrect" };
        public static SignalFlowPropertyKeys Index = new SignalFlowPropertyKeys() { Key = "Index" };
        public static SignalFlowPropertyKeys IsModalWindow = new SignalFlowPropertyKeys() { Key = "IsModalWindow" };
        public static SignalFlowPropertyKeys IsTopmostWindow = new SignalFlowPropertyKeys() { Key = "IsTopmostWindow" };
        public static SignalFlowPropertyKeys Line = new SignalFlowPropertyKeys() { Key = "Line" };
        /// <summary>
        /// These two keys share their names with the module port property classes.
        /// </summary>
        public static SignalFlowPropertyKeys ModuleInput = new SignalFlowPropertyKeys() { Key = "ModuleInput" };
        public static SignalFlowPropertyKeys ModuleOutput = new SignalFlowPropertyKeys() { Key = "ModuleOutput" };
        public static SignalFlowPropertyKeys Name = new SignalFlowPropertyKeys() { Key = "Name" };
        public static SignalFlowPropertyKeys NoMatch = new SignalFlowPropertyKeys() { Key = "NoMatch" };
        public static SignalFlowPropertyKeys NotFound = new SignalFlowPropertyKeys() { Key = "NotFound" };
        public static SignalFlowPropertyKeys NotSent = new SignalFlowPropertyKeys() { Key = "NotSent" };
        public static SignalFlowPropertyKeys PageHtmlSource = new SignalFlowPropertyKeys() { Key = "PageHtmlSource" };
        public static SignalFlowPropertyKeys PageTitle = new SignalFlowPropertyKeys() { Key = "PageTitle" };
        public static SignalFlowPropertyKeys PageUrl = new SignalFlowPropertyKeys() { Key = "PageUrl" };
        public static SignalFlowPropertyKeys ParentProcessName = new SignalFlowPropertyKeys() { Key = "ParentProcessName" };
        public static SignalFlowPropertyKeys Result = new SignalFlowPropertyKeys() { Key = "Result" };
        public static SignalFlowPropertyKeys Source = new SignalFlowPropertyKeys() { Key = "Source" };
        public static SignalFlowPropertyKeys Text = new SignalFlowPropertyKeys() { Key = "Text" };
        public static SignalFlowPropertyKeys ToWindow = new SignalFlowPropertyKeys() { Key = "ToWindow" };
        public static SignalFlowPropertyKeys ValueA = new SignalFlowPropertyKeys() { Key = "ValueA" };
        public static SignalFlowPropertyKeys ValueB = new SignalFlowPropertyKeys() { Key = "ValueB" };
        public static SignalFlowPropertyKeys Version = new SignalFlowPropertyKeys() { Key = "Version" };
        public static SignalFlowPropertyKeys Visible = new SignalFlowPropertyKeys() { Key = "Visible" };
        public static SignalFlowPropertyKeys Window = new SignalFlowPropertyKeys() { Key = "Window" };
        public static SignalFlowPropertyKeys WindowInteractionState = new SignalFlowPropertyKeys() { Key = "WindowInteractionState" };
        public static SignalFlowPropertyKeys WindowTitle = new SignalFlowPropertyKeys() { Key = "WindowTitle" };
        public static SignalFlowPropertyKeys WindowVisualState = new SignalFlowPropertyKeys() { Key = "WindowVisualState" };
    }
}
