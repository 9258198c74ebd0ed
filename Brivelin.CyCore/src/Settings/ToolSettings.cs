/*
 * Keeps a list of tool types, each with a flag saying whether that tool's options control is
 * shown, and moves the list between a configuration category, a settings dialog page and other
 * instances. ReadDefaults rebuilds the list from consecutively numbered ToolType/ToolState option
 * pairs, then appends tools registered in Application.OptionsControlTools that were not stored.
 * WriteDefaults replaces the category's options with the same numbered pairs and persists them.
 * AddDialogPages attaches a ToolSettingsPage that points at this instance, while CopyValuesTo and
 * Clone carry the list to other instances.
 */
using System;
using System.Collections.Generic;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;
using Brivelin.PrilaZo.Windows;


namespace Brivelin.CyCore.Settings {
	public class ToolSettings: CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider {

		#region Member Variables

		private readonly CheckableTypeList toolsWithOptionsControl;
		#endregion

		#region Construction & Destruction

		public ToolSettings() {
			this.toolsWithOptionsControl = new CheckableTypeList();
		}
		/// <summary>
		/// Copy Constructor.
		/// </summary>
		/// <param name="source">Source instance.</param>
		public ToolSettings( ToolSettings source ) : base( source ) {
			this.toolsWithOptionsControl = (CheckableTypeList)source.toolsWithOptionsControl.Copy();
		}
		#endregion

		#region Properties

		public CheckableTypeList ToolsWithOptionsControl {
			get { return this.toolsWithOptionsControl; }
		}

		/// <summary>
		/// Returns the Checked flag of the first entry whose Type equals toolType; a tool that is
		/// not in the list yields false.
		/// </summary>
		public bool ShowOptionsControl(Type toolType) {
			foreach(CheckableType t in this.toolsWithOptionsControl) {
				if( t.Type.Equals(toolType) == true )
					return t.Checked;
			}
			return false;
		}
		#endregion

		#region CyDialogData Overrides

		/// <summary>
		/// A null destination throws, copying onto itself does nothing, and a destination that is
		/// not a ToolSettings is left unchanged without error.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination) {
			if( Object.ReferenceEquals( destination, null ) )
				throw new BaseArgumentNullException( "destination" );
			if( Object.ReferenceEquals( destination, this ) )
				return;
			ToolSettings settingsDestination = destination as ToolSettings;
			if( settingsDestination == null )
				return;
			this.PerformCopyValuesTo( settingsDestination );
		}
		#endregion

		#region ICyDialogPageProvider Members

		/// <summary>
		/// The page is built with preInitialize true, so its controls are only created later in
		/// PostInitialize; it goes under the parent node when one is given, otherwise at the
		/// container's top level.
		/// </summary>
		public bool AddDialogPages( CyDialogPageArgs args ) {
			if( args == null )
				return false;
			ToolSettingsPage settingsPage = new ToolSettingsPage( true );
			settingsPage.SetDataReference( this );
			settingsPage.ListImage = ResourceHelper.LoadBitmap("imgToolSettingsPage");
			settingsPage.TreeImage = ResourceHelper.LoadBitmap( "btnEditingToolbar" );
			if( args.ParentPageNode != null ) {
				args.ParentPageNode.PageNodes.Add( settingsPage );
			}
			else {
				args.PageContainer.PageNodes.Add( settingsPage );
			}
			return true;
		}
		#endregion

		#region ICyDialogDefaultsProvider Members

		public bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs ) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			// Without a category the list is seeded from the registered tools, only while it is
			// still empty, and false is returned.
			if( configCategory == null ) {
				if( this.toolsWithOptionsControl.Count == 0 ) {
					foreach( KeyValuePair<Type, string> t in Application.OptionsControlTools ) {
						CheckableType ct = new CheckableType( t.Key, t.Value );
						this.toolsWithOptionsControl.Add( ct );
					}
				}
				return false;
			}
			// Reads ToolType{separator}0, ToolType{separator}1 and so on, stopping at the first
			// missing option or null value, so entries after a gap in the numbering are never
			// read.
			for( int i=0; ; ++i ) {
				CyConfigOption configOption = configCategory.Options[String.Format( "ToolType{0}{1}", CyConfig.DefaultTypeSubTypeSeparator, i )];
				if( configOption == null || configOption.Value == null )
					break;

				// Clearing only once option 0 exists keeps the current entries when the category
				// holds no stored list.
				if( i == 0 )
					this.toolsWithOptionsControl.Clear(); // FIRST iteration for a valid key: remove the init values/references from above!
				Type type = null;
                try {
                    type = System.Type.GetType((string)(configOption.Value));
                } catch(Exception x) {
                    Logging.Log( this, "ReadDefaults", x, LoggingType.Error );                        
                }
				// A type name that cannot be resolved is skipped while the index still advances;
				// with three stored entries whose second fails, entries 0 and 2 are added.
				if( type == null ) {
					continue; // try next option
                }
				string description = String.Empty;
				if( Application.OptionsControlTools.ContainsKey( type ) ) {
					description = Application.OptionsControlTools[type];
				}
				// A missing ToolState option counts as checked.
				bool isChecked = configCategory.GetValue<bool>( String.Format( "ToolState{0}{1}", CyConfig.DefaultTypeSubTypeSeparator, i ), true );
				CheckableType checkableType = new CheckableType( type, description, isChecked );
				this.toolsWithOptionsControl.Add( checkableType );
			}

            // Now Add Tools that become available through a plugin that was activated at the moment, which hadn't been active when the settings were stored.
            foreach (KeyValuePair<Type, string> t in Application.OptionsControlTools) {
				// Registered tools absent from the stored list are appended, so tools that became
				// available after the list was written still appear.
				if( !toolsWithOptionsControl.ContainsType(t.Key) ) {
					CheckableType ct = new CheckableType( t.Key, t.Value );
					this.toolsWithOptionsControl.Add( ct );
				}
            }
			return true;
		}

		public bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs ) {
			CyConfigCategory configCategory = eventArgs.ConfigCategory;
			if( configCategory == null )
				return false;
			// clear options
			configCategory.Options.Clear();

			// The category was emptied first, and i only advances when an option was obtained, so
			// the written indices stay gapless, as ReadDefaults needs because it stops at the
			// first gap.
			int i = 0;
			foreach( CheckableType ct in this.toolsWithOptionsControl ) {
				CyConfigOption configOption = configCategory.Options[String.Format( "ToolType{0}{1}", CyConfig.DefaultTypeSubTypeSeparator, i ), true];
				if( configOption != null ) {
					// The type is stored as a description string that ReadDefaults later turns
					// back into a Type with Type.GetType.
					configOption.Value = Brivelin.PrilaZo.Serialization.Util.GetSmartTypeDescription(ct.Type);
					configCategory.SetValue( String.Format( "ToolState{0}{1}", CyConfig.DefaultTypeSubTypeSeparator, i ), ct.Checked );
					i++;
				}
			}
			return configCategory.Configuration.PersistChanges();
		}
		#endregion

		#region Cloneable Members

		public override object Clone() {
			return new ToolSettings( this );
		}
		#endregion

		#region Helper Classes

		/// <summary>
		/// Empties the destination's list, then adds this instance's entries to it in the same
		/// order.
		/// </summary>
		private void PerformCopyValuesTo( ToolSettings destination ) {
			destination.toolsWithOptionsControl.Clear();
			foreach(CheckableType ct in this.toolsWithOptionsControl) {
				destination.toolsWithOptionsControl.Add(ct);
			}
		}
		#endregion
	}
}
