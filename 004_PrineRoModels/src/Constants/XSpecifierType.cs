using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Specifier is the XPath text added before a step. For example, Descended gives "//" and
	/// Parent gives "parent::". The XPath member adds nothing, so its text is used as written.
	/// </summary>
	public enum XSpecifierType
	{
		[Specifier("/")]
		[Description("Child")]
		Child,
		[Description("Descended")]
		[Specifier("//")]
		Descended,
		[Description("Child  No.")]
		[Specifier("/")]
		ChildNo,
		[Description("Descended No.")]
		[Specifier("//")]
		DescendedNo,
		[Description("XPath")]
		[Specifier("")]
		XPath,
		[Description("Parent")]
		[Specifier("parent::")]
		Parent,
		[Description("Ancestor")]
		[Specifier("ancestor::")]
		Ancestor,
		[Description("Self")]
		[Specifier("self::")]
		Self,
	}
}
