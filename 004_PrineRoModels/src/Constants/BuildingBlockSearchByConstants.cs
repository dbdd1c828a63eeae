namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Default PhraseByBs for default TaskBs.
	/// Using for additional sorting of Phrase by.
	/// </summary>
	internal static class BuildingBlockSearchByConstants
	{
		/// <summary>
		/// Search words for the default blocks, used as extra terms when sorting search matches.
		/// Values are matched as text, so renaming a value changes what users can find.
		/// </summary>
		public const string Accept = "Accept";
		public const string Dismiss = "Dismiss";
		public const string Authentificate = "Authentificate";

		public const string Mouse = "Mouse";
		public const string Left = "Left";
		public const string Right = "Right";
		public const string Middle = "Middle";
		public const string Down = "Down";
		public const string Up = "Up";

		public const string Keyboard = "Keyboard";
		public const string Input = "Input";

		public const string Position = "Position";
		public const string Recognize = "Recognize";
		public const string OCR = "OCR";
		public const string Read = "Read";
		public const string Find = "Find";

		public const string Begin = "Begin";
		public const string Run = "Run";
		public const string Execute = "Execute";
		public const string Success = "Success";

		public const string End = "End";
		public const string Stop = "Stop";
		public const string Error = "Error";
		public const string Start = "Start";

		public const string Math = "Math";
		public const string Add = "Add";
		public const string Subtract = "Subtract";
		public const string Minus = "Minus";
		public const string Multiply = "Multiply";
		public const string Divide = "Divide";
		public const string Division = "Division";
		public const string Arithmetic = "Arithmetic";

		public const string Navigate = "Navigate";

		/// <summary>
		/// Several values contain a space or differ from their field name (Equal holds "Equals"),
		/// so search terms follow the value, not the field name.
		/// </summary>
		public const string UpdateText = "Update Text";
		public const string Substring = "Substring";
		public const string Replace = "Replace";
		public const string Concat = "Concat";
		public const string Uppercase = "Uppercase";
		public const string Lowercase = "Lowercase";
		public const string Trim = "Trim";
		public const string Index = "Index";
		public const string Length = "Length";
		public const string Pad = "Pad";
		public const string Regular = "Regular";
		public const string Expression = "Expression";
		public const string Match = "Match";
		public const string Split = "Split";

		public const string Type = "Type";
		public const string Text = "Text";
		public const string Equal = "Equals";
		public const string NotEqual = "Not Equals";
		public const string GreaterThan = "Greater than";
		public const string LessThan = "Less than";


		public const string Delay = "Delay";
		public const string Suspend = "Suspend";
		public const string Second = "Second";
		public const string Hover = "Hover";

		public const string Iterate = "Iterate";
		public const string Step = "Step";

		public const string Load = "Load";
		public const string Save = "Save";
		public const string Store = "Store";
		public const string Value = "Value";
		public const string Get = "Get";

		public const string Random = "Random";
		public const string Sequence = "Sequence";
		public const string Minimum = "Minimum";
		public const string Maximum = "Maximum";
		public const string Odd = "Odd";
		public const string Even = "Even";
		public const string Round = "Round";

		public const string Create = "Create";
		public const string Define = "Define";
		public const string Make = "Make";
		public const string Integer = "Integer";
		public const string Float = "Float";
		public const string Decimal = "Decimal";
		public const string Date = "Date";
		public const string String = "String";
		public const string Size = "Size";
		public const string Set = "Set";

		public const string Email = "Email";
		public const string To = "To";
		public const string Subject = "Subject";
		public const string Body = "Body";
		public const string Sent = "Sent";
		public const string Send = "Send";

		public const string Comment = "Comment";
		public const string Note = "Note";
		public const string Sticker = "Sticker";

		public const string RestApi = "Rest Api";
		public const string Https = "Https";
		public const string EndPoint = "EndPoint";
		public const string Call = "Call";

		public const string Web = "Web";
		public const string Cookie = "Cookie";
		public const string Javascript = "Javascript";
		public const string Change = "Change";
		public const string Time = "Time";
		public const string Minimize = "Minimize";
		public const string Title = "Title";
		public const string Url = "Url";
		public const string Html = "Html";
		public const string Source = "Source";
		public const string Page = "Page";
		public const string Password = "Password";
		public const string Code = "Code";
		public const string CSharp = "C#";

		/// <summary>
		/// These five are static fields, not constants, so each is read when the code runs instead
		/// of being fixed into callers when they are built.
		/// </summary>
		public static string DesktopUI = "Desktop";
		public static string Window = "Window";
		public static string Use = "Use";
		public static string UI = "UI";
		public static string Application = "Application";
	}
}
