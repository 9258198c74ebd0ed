/*
 * Adds DXF import to the host. Initialize checks the host, then registers a File menu entry, an
 * optional help entry, an AcadDrawingLoader for 2D graphics and the BAcadDrawing object type. It
 * also starts one shared QualenixHostApp, whose application object other code reaches through the
 * static Application property. The menu command asks for a file. ImportFile then either passes it
 * through AcadImportData and its options dialog before loading it with the acad loader, or loads
 * it with another 2D loader. A loaded result is wrapped in a symbol and handed to a placement
 * tool; Dispose closes the shared application's documents and quits it.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Brivelin.CyMath;

using Brivelin.CyCore;
using Brivelin.CyCore.Licensing;
using Brivelin.CyGUI;
using Brivelin.CyPlugIn;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Win32;

using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.PlugIn;

using TeighaX;


namespace Brivelin.PlugIns.DxfImport
{
	/// <summary>
	/// Summary description for DxfImport.
	/// </summary>
	public class DxfImport : IPlugIn, ILicenseComponent
	{
        /// <summary>
        /// Key under which SevLockApi keeps the trial and key-file state of this plug-in.
        /// </summary>
        private const String sAPPLICATION_ID = "CACAD|DxfImport";
        /// <summary>
        /// Length of the trial period; TrialDaysLeft subtracts the days used from it.
        /// </summary>
        private const int iTRIAL_DAYS = 5;

        #region Member Variables
        private readonly String _author;
        private readonly String _description;
        private readonly String _pluginVersion;
        private readonly String _pluginName;
	    private String _helpFile;

        /// <summary>
        /// Static, so the single instance created in Initialize is shared by all code that reads
        /// the Application property.
        /// </summary>
        private static QualenixHostApp s_qualenixHostApp = null;
        private static AcadApplication s_acadApplication = null;
        #endregion

        public DxfImport()
        {
            this._pluginName = ResourceHelper.GetString( "strPlugInName" );
            this._description = ResourceHelper.GetString( "strPlugInDescription" );
			this._author = ResourceHelper.GetString( "strPluginAuthor" );

            // Version of the assembly that contains this class, as a string.
            this._pluginVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #region ILicenseComponent Members

        public string ApplicationID
        {
            get
            {
                return sAPPLICATION_ID;
            }
        }

        public bool IsLicensed
        {
            get
            {
                return true;
            }
        }

        public int TrialDaysLeft
        {
            get
            {
                // Access is initialized before each query, so the property can be read without any
                // earlier setup. Example: with 2 days used it returns 3; with more than 5 days
                // used the result is negative.
                SevLockApi.InitializeAccess( sAPPLICATION_ID, iTRIAL_DAYS );
                return iTRIAL_DAYS - SevLockApi.DaysUsed();
            }
        }

        public bool TrialExpired
        {
            get
            {
                SevLockApi.InitializeAccess( sAPPLICATION_ID, iTRIAL_DAYS );
                return SevLockApi.TrialExpired( iTRIAL_DAYS );
            }
        }

        public int ReadLicenseFile( String path )
        {
            // A missing file is reported with the kFileNotFound code without calling SevLockApi;
            // otherwise the code returned by ReadKeyFile is passed on.
            if ( !System.IO.File.Exists( path ) )
            {
                return (int)SevTrialCode.kFileNotFound;
            }

            SevLockApi.InitializeAccess( sAPPLICATION_ID, iTRIAL_DAYS );
            return SevLockApi.ReadKeyFile( path, (int)SevReadKeyMode.kReadAsAdmin );
        }
        #endregion

        #region IPlugIn Members

        public void Initialize( IPlugInHost plugInHost )
        {
            // Loading is refused, by throwing, in any host whose application Guid differs from
            // this one. Nothing below is registered in that case.
            if ( !Brivelin.CyCore.Application.AppGuid.Equals( new Guid( "{FD8E15E6-3CA1-4ACF-AE4C-49DEEC11E542}" ) ) )
            {
                // Throw an exception to indicate that this plugin runs only on the supported graphics editors.
                throw new InvalidHostAppException();
            }

            // Add menu entry.
            PlugInMenuEntry menu = new PlugInMenuEntry( this,
                ResourceHelper.GetString( "mnuFileImport" ),
                MenuCategories.v2dFile,
                SubMenuCategories.v2dFile5,
				new MenuEntryEventHandler( onMnuFileImportExecute )
				);
            // The import entry is active only while a 2D view is active.
            menu.Activate = MenuEntryActivation.ActiveView2D;
            plugInHost.MenuAddEntry( menu );

            // Add help entry.
            this._helpFile = plugInHost.GetHelpFilePath( ResourceHelper.GetString( "strHelpFile" ) );
            // The help entry is added only when the host returns a path for the help file, and
            // onMnuHelpExecute relies on that path.
            if ( this._helpFile != null )
            {
                PlugInMenuEntry menuInfo = new PlugInMenuEntry( this,
                    ResourceHelper.GetString( "strPlugInName" ),
                    MenuCategories.v2dHelp,
                    SubMenuCategories.v2dHelp7,
                    new MenuEntryEventHandler( onMnuHelpExecute )
                    );
                plugInHost.MenuAddEntry( menuInfo );
            }

            // Init QUALENIX.
            s_qualenixHostApp = new QualenixHostApp();
            // The application object is kept for Dispose and for the Application property. The
            // loader registered next is the one onMnuFileImportExecute looks up by extension.
            s_acadApplication = s_qualenixHostApp.Application;

            // Add loader.
            IOManager.IORegistry[CyFileType.kGraphics2D].Loaders.Add( new AcadDrawingLoader() );

            // Add object to Create Object dialog.
            Brivelin.CyCore.Application.RegisterBaseObjectType( 
                Brivelin.CyCore.ResourceHelper.GetString( "strCatGraphics2D" ), 
                typeof( BAcadDrawing ), 
                ResourceHelper.GetString( "strDrawingPlural" ),
                true );
        }

        public void Dispose()
        {
            // Nothing is closed if Initialize never reached the QUALENIX setup, for example when
            // it threw for a different host.
            if ( DxfImport.s_acadApplication != null )
            {
                DxfImport.s_acadApplication.Documents.Close();
                DxfImport.s_acadApplication.Quit();
            }
        }


        public string Description
        {
            get
            {
                return this._description;
            }
        }

		public string Author
		{
			get
			{
				return this._author;
			}
		}

        public string Name
        {
            get
            {
                return this._pluginName;
            }
        }

        public string Version
        {
            get
            {
                return this._pluginVersion;
            }
        }
        #endregion

        #region Menu Event Handler
        private void onMnuFileImportExecute( IView view, String param )
		{
			// The import works only on 2D views; for any other view a message is shown and nothing
			// is loaded.
			ViewMap2D vm2d = (view.ViewMap as ViewMap2D);
			if ( vm2d == null )
			{
				MessageBox.Show( ResourceHelper.GetString( "msg2DOnly" ),
                   this._pluginName,
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop );
			}
			else
			{
				// The lookup goes by the extension of the given name, so it returns a loader
				// registered for .dxf files.
				ILoader loader =
					IOManager.IORegistry[CyFileType.kGraphics2D].FindLoaderByExtension( "x.dxf" );

				// Without a 2D graphics loader for that extension, the command ends without a
				// message.
				if ( ( loader == null ) ||
					!( loader is IGraphics2DLoader ) )
				{
					return;
				}

				// The found loader is passed to the dialog, but the loader actually used is read
				// back from ChosenLoader after the dialog closes.
				CyOpenFileDialog dlgOpen = new CyOpenFileDialog( CyFileType.kGraphics2D, loader );
				if ( dlgOpen.ShowDialog() == DialogResult.OK )
				{
					// Check which loader the user selected.
					ILoader chosenLoader = dlgOpen.ChosenLoader;
					if ( chosenLoader == null )
					{
						MessageBox.Show( ResourceHelper.GetString( "msgNoLoader" ),
                            this._pluginName,
							MessageBoxButtons.OK,
							MessageBoxIcon.Stop );
						return;
					}

					// Import the chosen file with the chosen loader.
					this.ImportFile( view, dlgOpen.ChosenFile, chosenLoader );
				}
            }

            return;
		}

        private void onMnuHelpExecute( IView view, String param )
        {
            Help.ShowHelp( Brivelin.CyCore.Application.MDIForm, this._helpFile, HelpNavigator.TableOfContents );
        }
        #endregion

        #region Methods
        /// <summary>
        /// Has two paths. An AcadDrawingLoader goes through AcadImportData and its options dialog;
        /// any other IGraphics2DLoader loads the file directly. Exceptions in either path are
        /// logged, not thrown. Whenever no symbol results, the method returns without pushing a
        /// tool. The document and foil are read first, so the tool targets those that were active
        /// when the import began.
        /// </summary>
        public void ImportFile( IView view, String file, ILoader loader )
        {
            // Must have a valid BSymbol for import to work.
            BSymbol baseObject = null;
            Document doc = Brivelin.CyCore.Application.ActiveDocument;
            BFoil foil = Brivelin.CyCore.Application.ActiveFoil;

            AcadDrawingLoader acadLoader = loader as AcadDrawingLoader;
            if ( acadLoader != null )
            {
                // Read the import data.
                AcadImportData importData = null;

                try
                {
                    importData = new AcadImportData( file, view );
                    importData.Initialize();
                }
                catch ( Exception exc )
                {
                    Logging.Log( this, "ImportFile", exc.Message, LoggingType.kError );
                }

                // If the constructor threw, importData is still null and the same message is shown
                // as for an empty file.
                if ( ( importData == null ) ||
                    ( importData.IsEmpty ) )
                {
                    MessageBox.Show( ResourceHelper.GetString( "msgNoContent" ),
                        this._pluginName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Stop );
                    return;
                }

                // Show import options dialog.
                if ( importData.ShowDialog( Brivelin.CyCore.Application.MDIWindow, Brivelin.CyGUI.Base.DialogCreateFlags.Resizable ) == DialogResult.OK )
                {
                    try
                    {
                        // Done before the loader receives the data, so the block list's references
                        // are restored against this import's layer list.
                        importData.BlockList.RestoreReferences( importData.LayerList );

                        // Init acad loader.
                        acadLoader.ImportData = importData;

                        // Load the file as acad drawing.
                        V2DObjectList objList = acadLoader.Load( file );

                        // A null list leaves baseObject null, and the method then returns after
                        // the catch without placing anything.
                        if ( objList != null )
                        {

                            // Create foil symbol.
                            baseObject = new BAcadDrawing( doc, objList, file );

                            // Add properties to foil symbol.
                            AcadDrawingProperties properties = 
                                new AcadDrawingProperties( importData );

                            // Keeps the import settings with the drawing symbol as one of its
                            // properties.
                            baseObject.Properties.Add( properties );
                        }
                    }
                    catch ( Exception exc )
                    {
                        Logging.Log( this, "ImportFile", exc.Message, LoggingType.kError );
                    }
                }
            }
            else
            {
                try
                {
                    // Otherwise try to load the file as a graphics object.
                    V2DObjectList objList = null;

                    IGraphics2DLoader g2dLoader = loader as IGraphics2DLoader;
                    // Loaders that are not IGraphics2DLoader leave objList null, so nothing is
                    // placed.
                    if ( g2dLoader != null )
                    {
                        objList = g2dLoader.Load( file );
                    }

                    if ( objList != null )
                    {
                        // Create foil symbol.
                        baseObject = new BSymbol( doc, objList, file );
                    }
                }
                catch ( Exception exc )
                {
                    Logging.Log( this, "ImportFile", exc.Message, LoggingType.kError );
                }
            }

            // Null when the options dialog was cancelled, when loading threw, or when the loader
            // returned no object list.
            if ( baseObject == null )
            {
                return;
            }

            // Push ToolPlaceSymbol to the tool stack.
			Tool tool = new ToolPlaceSymbol( 
                baseObject, 
				doc, foil, 
				baseObject.GetTypeName( Brivelin.CyGUI.Base.TypeNameCase.Normal ), 
				Tool.ExclusiveMode.Permanent );

			// From here the tool lets the user place the symbol on the document and foil that were
			// active when ImportFile started.
			doc.ToolStack.Push( tool, true );

		}
		#endregion

        #region Properties
        internal static AcadApplication Application
        {
            get
            {
                // Null until Initialize has created the QUALENIX host.
                return (DxfImport.s_acadApplication);
            }
        }
        #endregion

    }
}
