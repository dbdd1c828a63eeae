namespace PrineRo.Common.Constants
{
    /// <summary>
    /// Message templates for desktop steps. The placeholders are composite-format indices for
    /// string.Format, so argument order must match the numbered slots.
    /// </summary>
    public static class KeyFrameMessages
    {
        public static class Desktop
        {
            public static string FindTextMessage
            {
                // {0} is the found text and {1} the element name.
                get { return "The text \"{0}\" was found in the UI element \"{1}\""; }
            }

            public static string ElementNotAvailableMessage
            {
                get { return @"The UI element is not available"; }
            }

            public static string InvalidCharactersInFilter
            {
                // {0} is the offending characters and {1} the field they were found in.
                get { return "Invalid character(s) \"{0}\" in {1}"; }
            }

            public static string TextErrorMessage
            {
                get { return @"Error while trying get text"; }
            }

            public static string AccessDeniedMessage
            {
                get { return "Access is denied"; }
            }

            public static string ApplicationNameEmptyMessage
            {
                get { return @"Application name is empty"; }
            }

            public static string CouldNotStartApplicationMessage
            {
                get { return @"Could not start the application"; }
            }

            public static string ApplicationStartSuccessMessage
            {
                // In a verbatim string a doubled quote yields one quotation mark in the output.
                get { return @"The application ""{0}"" was started successfully"; }
            }

            public static string ApplicationStartSuccessNoWindowMessage
            {
                get { return @"The application ""{0}"" was started successfully, but window was not found"; }
            }

            public static string StartApplicationTimeoutMessage
            {
                // {0} is the timeout in seconds.
                get { return @"Could not start the application within {0} seconds"; }
            }

            public static string StartApplicationNotFoundMessage
            {
                get { return @"The application ""{0}"" could not be found"; }
            }

            public static string StartApplicationNotFoundWithFolderMessage
            {
                // {0} is the application and {1} the folder searched.
                get { return @"The application ""{0}"" could not be found in ""{1}"""; }
            }
            
            public static string FoundElementMessage
            {
                get { return @"The UI element ""{0}"" was found"; }
            }

            /// <summary>
            /// Same text as FoundElementMessage and GetSelectionMessage. Editing one does not
            /// change the others.
            /// </summary>
            public static string FoundElementByGetSelectionMessage
            {
                get { return @"The UI element ""{0}"" was found"; }
            }

            public static string TimeoutNotFoundElementMessage
            {
                // {0} is the element name and {1} the timeout in seconds.
                get { return @"The UI element ""{0}"" could not be found before the {1} seconds timeout"; }
            }

            public static string TimeoutGetWindowDetailsMessage
            {
                get { return @"Could not get properties from window before the {0} seconds timeout"; }
            }

            public static string TimeoutNotFoundElementNoNameMessage
            {
                get { return @"The UI element could not be found before the {0} seconds timeout"; }
            }

            public static string TimeoutSelectionNotFoundElementMessage
            {
                get { return @"The UI element ""{0}"" was found but it has no element inside supporting select pattern"; }
            }

            public static string TimeoutSelectionNotFoundByFilterElementMessage
            {
                // {0} is the element name and {1} the filter text.
                get { return @"The UI element ""{0}"" was found but it has no element inside supporting select pattern and corresponding to the specified filter ""{1}"""; }
            }

            public static string TimeoutGetSelectedNotFoundElementMessage
            {
                get { return @"The UI element ""{0}"" was found but it has no element inside supporting get selection pattern"; }
            }

            public static string ElementNotContainTextMessage
            {
                get { return "The UI element \"{0}\" does not contain text"; }
            }

            public static string CouldNotGetOccurranceElementMessage
            {
                // {0} is the requested occurrence and {1} the count found. For example, 5 and 3
                // give "Cannot use occurrence 5 because the number of elements found was only 3".
                get { return @"Cannot use occurrence {0} because the number of elements found was only {1}"; }
            }

            public static string ElementAndChildsNotContainTextMessage
            {
                get { return "The UI element \"{0}\" and all its children do not contain text"; }
            }

            public static string ElementAndChildsNotContainTextWithFilterMessage
            {
                get { return "The UI element \"{0}\" and all its children do not contain text with the specified filter or find format"; }
            }
            
            public static string ElementNotContainNumberMessage
            {
                get { return "The UI element \"{0}\" does not contain a number"; }
            }

            public static string ElementWithChildsNotContainNumberMessage
            {
                get { return "The UI element \"{0}\" and all its children do not contain a number"; }
            }

            public static string FindNumberMessage
            {
                get { return "The number {0} was found in the UI element \"{1}\""; }
            }

            public static string FindNumberWrongSeparatorMessage
            {
                // {0} is the number and {1} the element name. The wording fits a thousands
                // separator equal to the decimal separator.
                get { return "The number {0} was found in the UI element \"{1}\", but 1000 Separator must be different from Decimal separator"; }
            }

            public static string CouldNotExecutePatternMessage
            {
                // {1} follows "could not be", so it must be a past participle. {2} is the pattern
                // name, e.g. "toggled" and "toggle pattern".
                get { return "The UI element \"{0}\" could not be {1} because it does not support the {2}"; }
            }

            public static string CouldNotExecuteSetValuePatternMessage
            {
                get { return "The value \"{0}\" could not be set in the UI element \"{1}\" because it does not support the value pattern"; }
            }

            public static string CouldNotExecuteSetRangeValuePatternMessage
            {
                // {0} is the element name and {1} the value outside the range.
                get { return @"Could not set range value into the UI element ""{0}"". Value {1} does not fall within the expected range"; }
            }

            public static string CouldNotExecuteGetSelectionPatternMessage
            {
                get { return "The UI element \"{0}\" does not support the selection pattern"; }
            }

            public static string CouldNotExecuteSelectedPatternMessage
            {
                get { return "The UI element \"{0}\" does not support the selection item pattern"; }
            }

            public static string CouldNotExecuteAddToSelectionPatternMessage
            {
                // Same text as CouldNotExecuteSelectedPatternMessage and
                // CouldNotExecuteRemoveFromSelectionPatternMessage.
                get { return "The UI element \"{0}\" does not support the selection item pattern"; }
            }

            public static string CouldNotExecuteRemoveFromSelectionPatternMessage
            {
                get { return "The UI element \"{0}\" does not support the selection item pattern"; }
            }

            public static string ToggleSuccessMessage
            {
                get { return "The UI element \"{0}\" was toggled"; }
            }

            public static string ExpandSuccessMessage
            {
                get { return "The UI element \"{0}\" was expanded"; }
            }

            public static string InvokeSuccessMessage
            {
                get { return "Invoked the UI element \"{0}\""; }
            }

            public static string CollapsedSuccessMessage
            {
                get { return "The UI element \"{0}\" was collapsed"; }
            }

            public static string SelectSuccessMessage
            {
                get { return "The UI element \"{0}\" was selected"; }
            }

            public static string AddToSelectionMessage
            {
                get { return "The UI element \"{0}\" was added to selection"; }
            }

            public static string RemoveSelectionMessage
            {
                get { return "The UI element \"{0}\" was removed from selection"; }
            }

            public static string GetSelectionMessage
            {
                get { return "The UI element \"{0}\" was found"; }
            }

            public static string SetValueSuccessMessage
            {
                // {0} is the value and {1} the element. This order is reversed from
                // CouldNotExecuteSetValuePatternMessage's {0} value, {1} element? No, both use
                // value first.
                get { return @"The value ""{0}"" was set in the UI element ""{1}"""; }
            }

            public static string ClickSuccessMessage
            {
                // {0} opens the sentence, so the caller passes a capitalised verb, e.g. "Clicked"
                // gives "Clicked the UI element ...".
                get { return "{0} the UI element \"{1}\""; }
            }

            public static string NoWindowWasFound
            {
                get { return "No window was found"; }
            }

            public static string WindowIsUnavailable
            {
                get { return "The window is unavailable"; }
            }

            public static string SourceIsNotWindow
            {
                get { return "Incorrect input for the window property or the required window is unavailable"; }
            }

            public static string ProcessLackRightsError
            {
                get { return "Lack rights to work with active window. Please restart CALVANIX as an admin or restart your application not as admin."; }
            }

            public static string ProcessLackRightsFoundWindowError
            {
                get { return "Lack rights to work with found window. Please restart CALVANIX as an admin or restart your application not as admin."; }
            }

            public static string SourceWindowIsNotAvailable
            {
                get { return "Source window isn't available to waiting for no changes."; }
            }

            public static string WaitedTimeoutForNoChanges
            {
                // {0} is the number of seconds waited.
                get { return "Waited {0} second(s) for no changes."; }
            }

            public static string TimeoutWaitingForNoChangesAfter
            {
                get { return "Timeout waiting for no changes after {0} seconds."; }
            }
        }
    }
}
