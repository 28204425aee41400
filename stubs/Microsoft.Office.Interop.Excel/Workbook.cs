// Stand-in for Excel (Microsoft.Office.Interop.Excel): SaveAs writes the sheet as text, one line a
// row and the cells separated by tabs, so that what was exported can be read back.
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Stand-in for a workbook of one worksheet.
    /// </summary>
    public class Workbook
    {
        internal Workbook(Application application) => ActiveSheet = new Worksheet(application);

        /// <summary>
        /// The sheet to write in, typed object as in Excel.
        /// </summary>
        public object ActiveSheet { get; }

        /// <summary>
        /// Writes the active sheet to Filename; the other arguments are not used.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup,
            XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
            => File.WriteAllLines((string)Filename, ((Worksheet)ActiveSheet).ToLines());
    }

    /// <summary>
    /// Stand-in for how a saved workbook may be shared.
    /// </summary>
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }
}
