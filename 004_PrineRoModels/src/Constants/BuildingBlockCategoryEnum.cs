using PrineRo.Common.Components;
using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Numeric values are stored identifiers and must not change. Display order comes from Order,
	/// not from the number, so DesktopUI (24) is listed before Web (23).
	/// </summary>
	public enum BuildingBlockCategoryEnum
	{
		[Order(-1)]
		Unasigned = -1,
		[Order(1)]
		Web = 23,
		[Order(0)]
		[Description("Desktop UI")]
		DesktopUI = 24,
		[Order(2)]
		[Description("Image and Text Recognition")]
		FindAndGet = 1,
		[Order(3)]
		[Description("Mouse and Keyboard")]
		MouseAndKeyboard = 0,
		[Order(4)]
		[Description("Data-Driven")]
		DataDriven = 20,
		[Order(5)]
		Logic = 3,
		[Order(6)]
		[Description("Start and Stop")]
		StartAndStop = 2,
		[Order(7)]
		Variables = 4,
		[Order(8)]
		Generators = 6,
		[Order(9)]
		[Description("Set Value")]
		SetValue = 18,
		[Order(10)]
		Debugging = 17,
		[Order(11)]
		Custom = 14,
		[Order(12)]
		[Description("Change Value")]
		ChangeValue = 16,
		[Order(13)]
		[Description("Module Input and Output")]
		ModuleInputAndOutput = 15,
		[Order(14)]
		Keyboard = 5,
		[Order(15)]
		External = 7,
        /// <summary>
        /// Members from here on have no Order attribute, unlike the ones above.
        /// </summary>
        ModuleInput = 8,
        ModuleOutput = 9,		
        ModuleValueInput = 21,
        ModuleValueOutput = 22,
        Start = 10,
        Pass = 11,
        Fail = 12,
        Group = 13,
        Done = 19,
        Modules = 25,
        ValueInputBuildingBlocks = 26,
        ValueOutputBuildingBlocks = 27
	}	
}
