// Stand-in for Excel (Microsoft.Office.Interop.Excel): there is no Excel, COM or interop package
// here. It holds only the members the export calls; cells are kept in memory.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Stand-in for the Excel application.
    /// </summary>
    public class Application
    {
        public Application() => Workbooks = new Workbooks(this);

        public Workbooks Workbooks { get; }

        public Workbook ActiveWorkbook { get; internal set; }

        public bool DisplayAlerts { get; set; } = true;

        public bool AlertBeforeOverwriting { get; set; } = true;

        /// <summary>
        /// The stand-in has no window, so no window handle: 0.
        /// </summary>
        public int Hwnd => 0;

        /// <summary>
        /// Nothing runs outside this process, so there is nothing to close.
        /// </summary>
        public void Quit() { }
    }

    /// <summary>
    /// Stand-in for the application's workbook collection.
    /// </summary>
    public class Workbooks
    {
        private readonly Application _application;

        internal Workbooks(Application application) => _application = application;

        /// <summary>
        /// Creates an empty workbook of one sheet and makes it the active one; the template is not used.
        /// </summary>
        public Workbook Add(object template) => _application.ActiveWorkbook = new Workbook(_application);
    }
}
