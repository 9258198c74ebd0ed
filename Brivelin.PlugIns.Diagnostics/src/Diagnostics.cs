/*
 * Builds one diagnostics category with four tools (a document browser, a logfile viewer, a
 * hardware diagnostics dialog and a test dialog) and hands it to the plug-in host. The constructor
 * fills a static image list, and Initialize passes that list and the stored indices into the
 * category and tool records. Each tool is an outer ToolsData whose SubOrHowTools list holds a
 * single nested entry, and only that nested entry carries the click handler. The click handlers
 * open their window inside a try block that logs any exception and shows its message in a message
 * box.
 */
using System;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using Brivelin.CyPlugIn;
using Brivelin.CyCore;
using Brivelin.CyCore.PlugIn;
using Brivelin.PrilaZo;
using Application = Brivelin.CyCore.Application;
using PlugIn = Brivelin.CyCore.PlugIn;
namespace Brivelin.PlugIns.Diagnostics
{
    #region Class Diagnostics

    /// <summary>
    /// Plug-in entry point whose name, description and author are read from resources when the
    /// object is created.
    /// </summary>
    public class Diagnostics : IPlugIn
    {
        readonly string strName = ResourceHelper.GetString("strPlugInName");
        readonly string strDescription = ResourceHelper.GetString("strPlugInDescription");
        readonly string strAuthor = ResourceHelper.GetString("strPlugInAuthor");
        /// <summary>
        /// Taken from the executing assembly's version at construction, so it reports the version
        /// of the assembly this class is compiled into.
        /// </summary>
        readonly string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Shared by every instance; each constructor call clears and refills it, so all instances
        /// end up pointing at the same five images.
        /// </summary>
        static readonly ImageList imgList = new ImageList();
        static int intImageIndexCategory;
        static int intImageIndexDocBrowserTool;
        static int intImageIndexLogfileTool;
        static int intImageIndexHWDiagnosticsTool;
        static int intImageIndexTestDialogTool;
        /// <summary>
        /// Cached per plug-in instance; stays null until the first doc browser click creates the
        /// form.
        /// </summary>
        DocBrowser frmDocBrowser = null;

        public Diagnostics()
        {
            // Set before the Add calls because each call passes this color as the transparency
            // mask.
            imgList.TransparentColor = Color.Magenta;
            // Clearing first makes Add return fresh indices from zero on every construction:
            // category 0, doc browser 1, logfile 2, hardware 3, test dialog 4. The category and
            // doc browser tool load the same bitmap into separate slots.
            imgList.Images.Clear();
            intImageIndexCategory = imgList.Images.Add(ResourceHelper.LoadBitmap("btnDiagnostics"), imgList.TransparentColor);
            intImageIndexDocBrowserTool = imgList.Images.Add(ResourceHelper.LoadBitmap("btnDiagnostics"), imgList.TransparentColor);
            intImageIndexLogfileTool = imgList.Images.Add(ResourceHelper.LoadBitmap("btnLogfile"), imgList.TransparentColor);
            intImageIndexHWDiagnosticsTool = imgList.Images.Add(ResourceHelper.LoadBitmap("btnHWDiagnostics"), imgList.TransparentColor);
            intImageIndexTestDialogTool = imgList.Images.Add(ResourceHelper.LoadBitmap("btnTestDialog"), imgList.TransparentColor);
        }

        #region IPlugIn Members

        /// <summary>
        /// Initialize the object.
        /// Should create the toolbars, submenus etc.
        /// Do not make connections to hardware here.
        /// </summary>
        public void Initialize(IPlugInHost plugInHost)
        {
            // The category identity comes from a resource GUID, as do all tool and nested entry
            // identities below.
            PlugIn.CategoryToolsData categoryTools = new PlugIn.CategoryToolsData(ResourceHelper.GetGuid("Diagnostics"));
            categoryTools.CategoryPlugIn = this;
            // The host receives this list, and every image index set below is an index into it.
            categoryTools.CategoryAndToolsImageList = imgList;
            categoryTools.CategoryImageIndex = intImageIndexCategory;
            categoryTools.CategoryName = ResourceHelper.GetString("strCategoryName");
            // Tooltips reuse the display name, here and for each tool.
            categoryTools.CategoryToolTipText = categoryTools.CategoryName;
            categoryTools.DocumentRelated = false;
            // The list is created before the tool blocks run, because each block adds to it.
            categoryTools.CategoryTools = new PlugIn.ToolsDataList();

            {
                #region DocBrowser

                // Each braced block repeats one pattern and scopes its own tools and howTool
                // variables, so the names can be reused in every block.
                PlugIn.ToolsData tools = new PlugIn.ToolsData(ResourceHelper.GetGuid("DocBrowserTool"));
                tools.ToolName = ResourceHelper.GetString("strDocBrowser");
                tools.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                tools.ToolImageIndex = intImageIndexDocBrowserTool;
                tools.ToolTipText = tools.ToolName;
                // Created before the Add call at the end of this block, which would otherwise have
                // no list to add into.
                tools.SubOrHowTools = new PlugIn.ToolsDataList();
                categoryTools.CategoryTools.Add(tools);

                // This nested entry shares the outer tool's name and image but has its own GUID
                // and is the only one wired to a handler.
                PlugIn.ToolsData howTool = new PlugIn.ToolsData(ResourceHelper.GetGuid("DocBrowserHow"));
                howTool.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                howTool.ToolName = ResourceHelper.GetString("strDocBrowser");
                howTool.ToolTipText = howTool.ToolName;
                howTool.ToolImageIndex = intImageIndexDocBrowserTool;
                // The handler signature takes a view and a GUID; OnDocBrowser uses neither.
                howTool.ToolClickHandler += new PlugIn.ToolClickEventHandler(OnDocBrowser);
                tools.SubOrHowTools.Add(howTool);

                #endregion DocBrowser
            }
            {
                #region Logfile

                PlugIn.ToolsData tools = new PlugIn.ToolsData(ResourceHelper.GetGuid("LogfileTool"));
                tools.ToolName = ResourceHelper.GetString("strLogfile");
                tools.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                tools.ToolImageIndex = intImageIndexLogfileTool;
                tools.ToolTipText = tools.ToolName;
                tools.SubOrHowTools = new PlugIn.ToolsDataList();
                categoryTools.CategoryTools.Add(tools);

                PlugIn.ToolsData howTool = new PlugIn.ToolsData(ResourceHelper.GetGuid("LogfileHow"));
                howTool.ToolName = ResourceHelper.GetString("strLogfile");
                howTool.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                howTool.ToolImageIndex = intImageIndexLogfileTool;
                howTool.ToolTipText = howTool.ToolName;
                // Same structure as the doc browser block, with its own GUIDs, strings and image.
                howTool.ToolClickHandler += new PlugIn.ToolClickEventHandler(OnLogfile);
                tools.SubOrHowTools.Add(howTool);

                #endregion Logfile
            }
            {
                #region HW Diagnostics

                PlugIn.ToolsData tools = new PlugIn.ToolsData(ResourceHelper.GetGuid("HWDiagnosticsTool"));
                tools.ToolName = ResourceHelper.GetString("strHWDiagnostics");
                tools.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                tools.ToolImageIndex = intImageIndexHWDiagnosticsTool;
                tools.ToolTipText = tools.ToolName;
                tools.SubOrHowTools = new PlugIn.ToolsDataList();
                categoryTools.CategoryTools.Add(tools);

                PlugIn.ToolsData howTool = new PlugIn.ToolsData(ResourceHelper.GetGuid("HWDiagnosticsHow"));
                howTool.ToolName = ResourceHelper.GetString("strHWDiagnostics");
                howTool.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                howTool.ToolImageIndex = intImageIndexHWDiagnosticsTool;
                howTool.ToolTipText = howTool.ToolName;
                howTool.ToolClickHandler += new PlugIn.ToolClickEventHandler(OnHWDiagnostics);
                tools.SubOrHowTools.Add(howTool);

                #endregion HW Diagnostics
            }
            {
                #region Test Dialog

                PlugIn.ToolsData tools = new PlugIn.ToolsData(ResourceHelper.GetGuid("TestDialogTool"));
                tools.ToolName = ResourceHelper.GetString("strTestDialog");
                tools.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                tools.ToolImageIndex = intImageIndexTestDialogTool;
                tools.ToolTipText = tools.ToolName;
                tools.SubOrHowTools = new PlugIn.ToolsDataList();
                categoryTools.CategoryTools.Add(tools);

                PlugIn.ToolsData howTool = new PlugIn.ToolsData(ResourceHelper.GetGuid("TestDialogHow"));
                howTool.ToolName = ResourceHelper.GetString("strTestDialog");
                howTool.ToolType = PlugIn.ToolsData.TypeOfTool.MenuAndToolbar;
                howTool.ToolImageIndex = intImageIndexTestDialogTool;
                howTool.ToolTipText = howTool.ToolName;
                howTool.ToolClickHandler += new PlugIn.ToolClickEventHandler(OnTestDialog);
                tools.SubOrHowTools.Add(howTool);

                #endregion Test Dialog
            }
            // Registration happens once, after all four tools and their nested entries are
            // attached, so the host gets the complete tree in a single call.
            plugInHost.CategoryAddTools(categoryTools);
        }

        /// <summary>
        /// Releases nothing; the method body is empty.
        /// </summary>
        public void Dispose()
        {
            ;
        }

        /// <summary>
        /// Retrieves the description for this PlugIn
        /// </summary>
        public string Description
        {
            get { return strDescription; }
        }

        /// <summary>
        /// Retrieves the author for this PlugIn
        /// </summary>
        public string Author
        {
            get { return strAuthor; }
        }

        /// <summary>
        /// Retrieves the name for this PlugIn
        /// </summary>
        public string Name
        {
            get { return strName; }
        }

        /// <summary>
        /// Retrieves the version for this PlugIn
        /// </summary>
        public string Version
        {
            get { return strVersion; }
        }

        #endregion

        #region Tool click handler

        /// <summary>
        /// Shows the document browser as a custom view of the main window, reusing a single form
        /// per plug-in instance.
        /// </summary>
        private void OnDocBrowser(IView sender, Guid guid)
        {
            try
            {
                if (frmDocBrowser == null)
                {
                    // The as cast yields null when MDIParent is not a Form, and that null is then
                    // passed as the constructor argument.
                    frmDocBrowser = new DocBrowser(Application.MDIParent as Form);
                }
                // Runs on every click, so later clicks pass the same cached form to AddCustomView
                // again.
                Application.MDIParent.AddCustomView(frmDocBrowser);
            }
            catch (Exception e1)
            {
                // The method name is logged as context before the message is shown to the user.
                Logging.Log(this, "OnDocBrowser", e1.Message, LoggingType.Error);
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Opens the logfile dialog modally over the main window.
        /// </summary>
        private void OnLogfile(IView sender, Guid guid)
        {
            try
            {
                // The using block disposes the dialog once ShowDialog returns, so each click
                // builds a new dialog.
                using (LogfileDialog dlgLogfile = new LogfileDialog())
                    dlgLogfile.ShowDialog(Application.MDIWindow);
            }
            catch (Exception e1)
            {
                Logging.Log(this, "OnLogfile", e1.Message, LoggingType.Error);
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Opens the hardware diagnostics dialog modally; a new instance is created and disposed on
        /// each click.
        /// </summary>
        private void OnHWDiagnostics(IView sender, Guid guid)
        {
            try
            {
                using (HardwareDialog dlgDiag = new HardwareDialog())
                    dlgDiag.ShowDialog(Application.MDIWindow);
            }
            catch (Exception e1)
            {
                // Errors from construction or display are logged under this handler's name and
                // shown in a message box.
                Logging.Log(this, "OnHWDiagnostics", e1.Message, LoggingType.Error);
                MessageBox.Show(e1.Message);
            }
        }

        /// <summary>
        /// Opens the test dialog modally, following the same create, show and dispose pattern as
        /// the other dialogs.
        /// </summary>
        private void OnTestDialog(IView sender, Guid guid)
        {
            try
            {
                using (TestDialog dlgTest = new TestDialog())
                    dlgTest.ShowDialog(Application.MDIWindow);
            }
            catch (Exception e1)
            {
                // Errors are reported under this handler's name, the same way as in the other
                // handlers.
                Logging.Log(this, "OnTestDialog", e1.Message, LoggingType.Error);
                MessageBox.Show(e1.Message);
            }
        }

        #endregion
    }

    #endregion
}
