using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Represents a UI Automation element control pattern.
	/// </summary>
	public enum AutomationPatternEnum
	{
		/// <summary>
		/// Represents a UI Automation element using the Automation Id.
		/// </summary>
		[Id(0)]
		[Description("Common")]
		AutomationElement = 0,
		/// <summary>
		/// Represents an annotation element.
		/// This might indicate a comment inserted into a document.
		/// </summary>
		[Id(10023)]
		[Description("Annotation")]
		Annotation = 1,
		/// <summary>
		/// Represents a docking element.
		/// </summary>
		[Id(10011)]
		[Description("Dock")]
		Dock = 2,
		/// <summary>
		/// Represents a draggable element.
		/// </summary>
		[Id(10030)]
		[Description("Drag")]
		Drag = 3,
		/// <summary>
		/// Represents a drop target element.
		/// </summary>
		[Id(10031)]
		[Description("Drop")]
		Drop = 4,
		/// <summary>
		/// Represents an element that can be expanded and collapsed.
		/// An example might be the expand and collapse symbol on a tree view item.
		/// This pattern includes methods and properties for programmatically expanding and collapsing this element.
		/// </summary>
		[Id(10005)]
		[Description("Expand Collapse")]
		ExpandCollapse = 5,
		/// <summary>
		/// Represents a grid element.
		/// An example might be a spreadsheet.
		/// This pattern includes methods and properties for programmatically exploring the contents of a grid and for retrieving headers.
		/// </summary>
		[Id(10006)]
		[Description("Grid")]
		Grid = 6,
		/// <summary>
		/// Represents an element that is a cell or item in a grid.
		/// For example, this could be a cell in a spreadsheet.
		/// This pattern provides properties about its containing grid and its row and column, and provides methods for programmatically determining the column headers.
		/// </summary>
		[Id(10007)]
		[Description("Grid Item")]
		GridItem = 7,
		/// <summary>
		/// Represents a legacy accessibility element.
		/// </summary>
		[Id(10018)]
		[Description("Legacy Accessible")]
		LegacyIAccessible = 8,
		/// <summary>
		/// Represents an element that is a cell in a Microsoft Excel spreadsheet.
		/// This pattern provides methods for setting cell style properties.
		/// </summary>
		[Id(10027)]
		[Description("Spreadsheet Item Styles")]
		SpreadsheetItemStyles = 9,
		/// <summary>
		/// Represents an element that is the visual rendering of data from a data source, and whose appearance can be configured. An example might be a list box that can be rendered from a complex data source, and be rendered as an icon view or a listing.
		/// This pattern provides methods for configuring the visual appearance of the element.
		/// </summary>
		[Id(10008)]
		[Description("Multiple View")]
		MultipleView = 10,
		/// <summary>
		/// Represents an element that can be manipulated across a range of values.
		/// An example might be a scroll bar that can be moved from one position to another.
		/// This pattern includes methods and properties that allow a client to manipulate and inquire about the range.
		/// </summary>
		[Id(10003)]
		[Description("Range Value")]
		RangeValue = 11,
		/// <summary>
		/// Represents an element that can be manipulated.
		/// This pattern includes properties and methods that apply to elements that allow a client to manipulate their value.
		/// </summary>
		[Id(10002)]
		[Description("Value")]
		Value = 12,
		/// <summary>
		/// Represents an element that exposes style information.
		/// </summary>
		[Id(10025)]
		[Description("Styles")]
		Styles = 13,
		/// <summary>
		/// Represents an element that can be scrolled horizontally and vertically.
		/// The object can contain content that is larger than its visual representation.
		/// This pattern includes properties and methods that expose the scroll behavior of an object that supports horizontal and vertical scrolling.
		/// </summary>
		[Id(10004)]
		[Description("Scroll")]
		Scroll = 14,
		/// <summary>
		/// Represents an item that can be selected from an element that contains selectable items.
		/// For example, this pattern could be used to retrieve the selection from a list box that allows multiple selection.
		/// </summary>
		[Id(10001)]
		[Description("Selection")]
		Selection = 15,
		/// <summary>
		/// Represents an element that can be selected.
		/// This pattern includes properties and methods that apply to an item that can be selected from an element that implements Selection, such as a combo box or a list box.
		/// </summary>
		[Id(10010)]
		[Description("Selection Item")]
		SelectionItem = 16,
		/// <summary>
		/// Represents an element that can be toggled.
		/// An example might be a check box that can cycle between on, off, and indeterminate.
		/// This pattern includes methods and properties for probing and changing the state of this element.
		/// </summary>
		[Id(10015)]
		[Description("Toggle")]
		Toggle = 17,
		/// <summary>
		/// Represents an element that can be manipulated through rotation, resizing, or moving.
		/// </summary>
		[Id(10016)]
		[Description("Transform")]
		Transform = 18,
		/// <summary>
		/// Represents a window.
		/// </summary>
		[Id(10009)]
		[Description("Window")]
		Window = 19,
	}
}
