using System;
using System.IO;
using OfficeOpenXml;
using PrineRo.Common.Global.Logging;

namespace PrineRo.Common.Helpers
{
    public static class ExcelHelper
    {
        private static readonly ILog Logger = AppLogger.GetForCurrentClass();

        /// <summary>
        /// Writes a workbook with one empty sheet over any file at the path; false when it could
        /// not be written.
        /// </summary>
        public static bool CreateExcelFile(string path)
        {
            try
            {
                using (var package = new ExcelPackage())
                {
                    package.Workbook.Worksheets.Add("Sheet1");
                    package.SaveAs(new FileInfo(path));
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Could not create Excel file: " + path);
                return false;
            }
        }
    }
}
