using System.ComponentModel;

namespace PrineRo.Models.Constants
{
	/// <summary>
	/// Each description is a file-dialog filter string, "label|patterns", with patterns separated
	/// by ";". NoFilter is the default, and its empty string means no filter is applied.
	/// </summary>
	[DefaultValue(FilterFilesType.NoFilter)]
	public enum FilterFilesType
	{
		[Description("")]
		NoFilter,
		[Description("All files (*.*)|*.*")]
		AllFiles,
		[Description("Text files (*.txt)|*.txt")]
		TxtFilesOnly,
		[Description("Excel files (*.xl*, *.xlsx, *.xlsm, *.xlsb, *.xlam, *.xltx, *.xltm, *.xls, *.xla, *.xlt, *.xlm, *.xlw, *.csv, *.prn, *.txt)|*.xl*;*.xlsx;*.xlsm;*.xlsb;*.xlam;*.xltx;*.xltm;*.xls;*.xla;*.xlt;*.xlm;*.xlw;*.csv;*.prn;*.txt")]
		ExcelFiles,
		[Description("Zip files (*.zip)|*.zip")]
		ZipFileOnly,
	}
}
