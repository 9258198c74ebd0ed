/*
 * Lets the user choose which files to search for and on which drive types. There is a combo of
 * predefined filters, a checked list of custom rules written as "Name (patterns)", and three drive
 * checkboxes. The InitDialog handler loads these controls from Converter.Settings and adds one
 * combo entry per loadable model file type. The FinishedDialog handler writes the custom rows back
 * and persists them. Callers then read Wildcards, Drives, FilterActive and FilterName, so the
 * "Name (patterns)" row format must stay intact for Wildcards and the edit handler to parse it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.CyGUI.Base;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;
using Infragistics.Win;

namespace Brivelin.PlugIns.Converter
{
	public class FilterDialog : CyDialog 
	{
		private UltraComboEditor cmbFilter;
		private UltraGroupBox grpFilter;
		/// <summary>
		/// Rows are strings of the form "Name (*.a;*.b)"; everything after the first "(" with ")"
		/// removed is treated as the pattern list.
		/// </summary>
		private CheckedListBox clstCustomFilter;
		private UltraCheckEditor chkFilterEnabled;
		private UltraButton btnAddFilterExtension;
		private UltraButton btnRemoveExtension;
		private UltraGroupBox grpCustomFilter;
		private UltraGroupBox grpSearchLocations;
		private UltraCheckEditor chkRemovableDrives;
		private UltraCheckEditor chkRemoteDrives;
		private UltraCheckEditor chkLocalDrives;
		private ContextMenu cmnuCustomRules;
		private MenuItem cmnuCustomRuleRemove;
		private MenuItem cmnuCustomRuleEdit;
		private MenuItem cmnuCustomFilterRemove;
		private MenuItem menuItem4;
		private MenuItem cmnuCustomRuleNew;
		private MenuItem menuItem6;
		private MenuItem menuItem7;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public FilterDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Gives the drop-down-list combo an initial selection instead of an empty value.
			cmbFilter.SelectedIndex = 0;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Besides layout, this wires the handlers: the remove button and the first remove submenu
		/// item both lead to single-row removal, and InitDialog and FinishedDialog load and save
		/// the settings.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterDialog));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			this.grpFilter = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkFilterEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cmbFilter = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.grpCustomFilter = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnRemoveExtension = new Infragistics.Win.Misc.UltraButton();
			this.btnAddFilterExtension = new Infragistics.Win.Misc.UltraButton();
			this.clstCustomFilter = new System.Windows.Forms.CheckedListBox();
			this.cmnuCustomRules = new System.Windows.Forms.ContextMenu();
			this.cmnuCustomRuleNew = new System.Windows.Forms.MenuItem();
			this.cmnuCustomRuleEdit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.cmnuCustomFilterRemove = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.cmnuCustomRuleRemove = new System.Windows.Forms.MenuItem();
			this.grpSearchLocations = new Infragistics.Win.Misc.UltraGroupBox();
			this.chkRemovableDrives = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkRemoteDrives = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.chkLocalDrives = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			((System.ComponentModel.ISupportInitialize)(this.grpFilter)).BeginInit();
			this.grpFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbFilter)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCustomFilter)).BeginInit();
			this.grpCustomFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpSearchLocations)).BeginInit();
			this.grpSearchLocations.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpFilter
			// 
			this.grpFilter.Controls.Add(this.chkFilterEnabled);
			this.grpFilter.Controls.Add(this.cmbFilter);
			resources.ApplyResources(this.grpFilter, "grpFilter");
			this.grpFilter.Name = "grpFilter";
			// 
			// chkFilterEnabled
			// 
			resources.ApplyResources(this.chkFilterEnabled, "chkFilterEnabled");
			this.chkFilterEnabled.Name = "chkFilterEnabled";
			this.chkFilterEnabled.CheckedChanged += new System.EventHandler(this.chkFilterEnabled_CheckedChanged);
			// 
			// cmbFilter
			// 
			this.cmbFilter.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			resources.ApplyResources(this.cmbFilter, "cmbFilter");
			valueListItem1.DataValue = "ValueListItem0";
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem2.DataValue = "ValueListItem4";
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem3.DataValue = "ValueListItem5";
			resources.ApplyResources(valueListItem3, "valueListItem3");
			this.cmbFilter.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3});
			this.cmbFilter.Name = "cmbFilter";
			this.cmbFilter.ValueChanged += new System.EventHandler(this.cmbFilter_ValueChanged);
			// 
			// grpCustomFilter
			// 
			this.grpCustomFilter.Controls.Add(this.btnRemoveExtension);
			this.grpCustomFilter.Controls.Add(this.btnAddFilterExtension);
			this.grpCustomFilter.Controls.Add(this.clstCustomFilter);
			resources.ApplyResources(this.grpCustomFilter, "grpCustomFilter");
			this.grpCustomFilter.Name = "grpCustomFilter";
			// 
			// btnRemoveExtension
			// 
			this.btnRemoveExtension.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			resources.ApplyResources(this.btnRemoveExtension, "btnRemoveExtension");
			this.btnRemoveExtension.Name = "btnRemoveExtension";
			this.btnRemoveExtension.Click += new System.EventHandler(this.cmnuCustomFilterRemove_Click);
			// 
			// btnAddFilterExtension
			// 
			this.btnAddFilterExtension.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			resources.ApplyResources(this.btnAddFilterExtension, "btnAddFilterExtension");
			this.btnAddFilterExtension.Name = "btnAddFilterExtension";
			this.btnAddFilterExtension.Click += new System.EventHandler(this.btnAddFilterExtension_Click);
			// 
			// clstCustomFilter
			// 
			this.clstCustomFilter.ContextMenu = this.cmnuCustomRules;
			resources.ApplyResources(this.clstCustomFilter, "clstCustomFilter");
			this.clstCustomFilter.Name = "clstCustomFilter";
			this.clstCustomFilter.Sorted = true;
			// 
			// cmnuCustomRules
			// 
			this.cmnuCustomRules.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cmnuCustomRuleNew,
            this.cmnuCustomRuleEdit,
            this.menuItem4,
            this.cmnuCustomFilterRemove});
			// 
			// cmnuCustomRuleNew
			// 
			this.cmnuCustomRuleNew.Index = 0;
			resources.ApplyResources(this.cmnuCustomRuleNew, "cmnuCustomRuleNew");
			this.cmnuCustomRuleNew.Click += new System.EventHandler(this.cmnuCustomRuleNew_Click);
			// 
			// cmnuCustomRuleEdit
			// 
			this.cmnuCustomRuleEdit.Index = 1;
			resources.ApplyResources(this.cmnuCustomRuleEdit, "cmnuCustomFilterEdit");
			this.cmnuCustomRuleEdit.Click += new System.EventHandler(this.cmnuCustomRuleEdit_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			resources.ApplyResources(this.menuItem4, "menuItem4");
			// 
			// cmnuCustomFilterRemove
			// 
			this.cmnuCustomFilterRemove.Index = 3;
			this.cmnuCustomFilterRemove.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem6,
            this.menuItem7,
            this.cmnuCustomRuleRemove});
			resources.ApplyResources(this.cmnuCustomFilterRemove, "cmnuCustomFilterRemove");
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 0;
			resources.ApplyResources(this.menuItem6, "cmnuCustomFilterRemoveLine");
			this.menuItem6.Click += new System.EventHandler(this.cmnuCustomRulesRemoveRow_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			resources.ApplyResources(this.menuItem7, "cmnuCustomFilterRemoveCheckedLines");
			this.menuItem7.Click += new System.EventHandler(this.uChecked_Click);
			// 
			// cmnuCustomRuleRemove
			// 
			this.cmnuCustomRuleRemove.Index = 2;
			resources.ApplyResources(this.cmnuCustomRuleRemove, "cmnuCustomFilterRemoveUncheckedLines");
			this.cmnuCustomRuleRemove.Click += new System.EventHandler(this.uUnChecked_Click);
			// 
			// grpSearchLocations
			// 
			this.grpSearchLocations.Controls.Add(this.chkRemovableDrives);
			this.grpSearchLocations.Controls.Add(this.chkRemoteDrives);
			this.grpSearchLocations.Controls.Add(this.chkLocalDrives);
			resources.ApplyResources(this.grpSearchLocations, "grpSearchLocations");
			this.grpSearchLocations.Name = "grpSearchLocations";
			// 
			// chkRemovableDrives
			// 
			resources.ApplyResources(this.chkRemovableDrives, "chkRemovableDrives");
			this.chkRemovableDrives.Name = "chkRemovableDrives";
			// 
			// chkRemoteDrives
			// 
			resources.ApplyResources(this.chkRemoteDrives, "chkRemoteDrives");
			this.chkRemoteDrives.Name = "chkRemoteDrives";
			// 
			// chkLocalDrives
			// 
			this.chkLocalDrives.Checked = true;
			this.chkLocalDrives.CheckState = System.Windows.Forms.CheckState.Checked;
			resources.ApplyResources(this.chkLocalDrives, "chkLocalDrives");
			this.chkLocalDrives.Name = "chkLocalDrives";
			// 
			// FilterDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.grpSearchLocations);
			this.Controls.Add(this.grpCustomFilter);
			this.Controls.Add(this.grpFilter);
			this.Name = "FilterDialog";
			this.InitDialog += new Brivelin.CyGUI.Base.CyInitDialogEventHandler(this.ConverterSettings_InitDialog);
			this.FinishedDialog += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.ConverterSettings_FinishedDialog);
			this.Controls.SetChildIndex(this.grpFilter, 0);
			this.Controls.SetChildIndex(this.grpCustomFilter, 0);
			this.Controls.SetChildIndex(this.grpSearchLocations, 0);
			((System.ComponentModel.ISupportInitialize)(this.grpFilter)).EndInit();
			this.grpFilter.ResumeLayout(false);
			this.grpFilter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbFilter)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grpCustomFilter)).EndInit();
			this.grpCustomFilter.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpSearchLocations)).EndInit();
			this.grpSearchLocations.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Returns "*.*" when filtering is off; otherwise builds a semicolon-separated pattern list
		/// from the selected combo entry.
		/// </summary>
		public string Wildcards
		{
			get
			{
				if (FilterActive)
				{
					string result;
					// Custom filter: joins the pattern parts of checked rows only, e.g. checked "A
					// (*.a)" and "B (*.b;*.c)" give "*.a;*.b;*.c"; with nothing checked the result
					// is an empty string.
					if (cmbFilter.Text.IndexOf("Eigener Filter") != -1)
					{
						// custom filter
						result = "";
						for( int i=0; i<clstCustomFilter.Items.Count; i++)
						{
							if( clstCustomFilter.GetItemChecked(i))
							{
								string s = clstCustomFilter.Items[i].ToString();
								// When a row has no "(", j is -1, so Substring(0) keeps the whole
								// row text as the pattern.
								int j = s.IndexOf("(");
								s = s.Substring(j+1).Trim();
								s = s.Replace(")", ""); // just the extensions
								if (result != string.Empty)
								{
									result = result + ";" + s;
								}
								else
								{
									result = s;
								}
							}
						}
						return result;
					}
					else
					{
						// Builds one pattern per registered extension, e.g. extensions "x" and "y"
						// give "*x;*" then "*x;*y;*", and removing the last two characters leaves
						// "*x;*y".
						if (cmbFilter.Text.IndexOf("3D-Objekte") != -1)
						{
							// 3D - Objekte
							string search = "*";
							FileTypeDescriptionList oList = IOManager.IORegistry[CyFileType.CyModel].LoadableFileTypes;
							foreach(FileTypeDescription pDesc in oList)
							{
								for(int i=0; i<pDesc.Extensions.Length; i++)
								{
									search += pDesc.Extensions[i];
									search += ";*";
								}
							}
							// strip the last ;*
							return search.Remove(search.Length-2, 2);
						}
						else
						{
							// one of the predefined filters
							string s = cmbFilter.Text;

							// A predefined entry such as "Name (*.p;*.q)" yields "*.p;*.q".
							int j = s.IndexOf("(");
							s = s.Substring(j+1).Trim();
							s = s.Replace(")", ""); // just the extensions
							return s;
						}
					}
				}
				return "*.*";
			}
		}

		/// <summary>
		/// Index order is fixed: 0 local, 1 removable, 2 remote.
		/// </summary>
		public bool[] Drives
		{
			get
			{
				bool[] result = new bool[3];

				result[0] = chkLocalDrives.Checked;
				result[1] = chkRemovableDrives.Checked;
				result[2] = chkRemoteDrives.Checked;

				return result;
			}
		}

		public bool FilterActive
		{
			get
			{
				return chkFilterEnabled.Checked;
			}
		}

		/// <summary>
		/// Raw display text of the combo, the same text Wildcards inspects.
		/// </summary>
		public string FilterName
		{
			get
			{
				return cmbFilter.Text;
			}
		}

		private void cmnuCustomRuleNew_Click(object sender, EventArgs e)
		{
			btnAddFilterExtension_Click(sender, e);
		}

		private void cmnuCustomRuleEdit_Click(object sender, EventArgs e)
		{
			FilterEditRuleDialog dlg = new FilterEditRuleDialog();

			// selected
			string s = (string)clstCustomFilter.SelectedItem;
			// Nothing to edit when no row is selected.
			if (s == null)
				return;
			// name
			int i = s.IndexOf("(");
			// Splits the row at the first "(" into name and pattern text; on OK the row at the
			// selected index is replaced in place.
			dlg.RuleName = s.Substring(0, i).Trim();
			dlg.RuleExtension = s.Substring(i+1).Trim();
			dlg.RuleExtension = dlg.RuleExtension.Replace(")", "");
			dlg.ShowDialog();
			if (dlg.DialogResult == DialogResult.OK)
			{
				EditRule(clstCustomFilter.SelectedIndex, dlg.RuleName, dlg.RuleExtension);
			}
			dlg.Dispose();
		}

		private void cmnuCustomRulesRemoveRow_Click(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected, so nothing is removed then.
			if (clstCustomFilter.SelectedIndex>=0)
			{
				clstCustomFilter.Items.RemoveAt(clstCustomFilter.SelectedIndex);
			}
		}

		private void uChecked_Click(object sender, EventArgs e)
		{
			// Any answer other than No proceeds with deletion.
			if (MessageBox.Show("Wollen Sie wirklich alle selektierten Zeilen löschen?", "Bestätigung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				// get checked rows first and store them (so the indexes don't shift)
				ArrayList alChecked = new ArrayList();
				for(int i=0; i<clstCustomFilter.Items.Count; i++)
				{
					if( clstCustomFilter.GetItemChecked(i))
					{
						alChecked.Add(clstCustomFilter.Items[i]);
					}
				}
				// now delete
				foreach(object checkeditem in alChecked)
				{
					// Items are removed by value; Remove takes the first equal item in the list.
					clstCustomFilter.Items.Remove(checkeditem);
				}
			}
		}
	
		private void uUnChecked_Click(object sender, EventArgs e)
		{
			// Same two-pass removal as uChecked_Click, but for rows that are not checked.
			if (MessageBox.Show("Wollen Sie wirklich alle nicht selektierten Zeilen löschen?", "Bestätigung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
			{
				// get unchecked rows first and store them (so the indexes don't shift)
				ArrayList alChecked = new ArrayList();
				for(int i=0; i<clstCustomFilter.Items.Count; i++)
				{
					if(!clstCustomFilter.GetItemChecked(i))
					{
						alChecked.Add(clstCustomFilter.Items[i]);
					}
				}
				// now delete
				foreach(object checkeditem in alChecked)
				{
					clstCustomFilter.Items.Remove(checkeditem);
				}
			}
		}

		private void cmnuCustomFilterRemove_Click(object sender, EventArgs e)
		{
			// The remove button and this handler share the single-row removal.
			cmnuCustomRulesRemoveRow_Click(sender, e);
		}

		private void ConverterSettings_InitDialog(object sender, CyInitDialogEventArgs e)
		{
			#region Drives
			// The third indexer argument is the default used when no value is stored.
			chkLocalDrives.Checked = (bool)Converter.Settings["Drives", "Local", true];
			chkRemovableDrives.Checked = (bool)Converter.Settings["Drives", "Removable", false];
			chkRemoteDrives.Checked = (bool)Converter.Settings["Drives", "Remote", false];
			#endregion
			#region Filters

			chkFilterEnabled.Checked = (bool)Converter.Settings["Filter", "Enabled", true];

			// custom filter
			bool fillCustom = false;
			// A stored count above zero replaces the list from CustomValue0..CustomValue(n-1).
			// Otherwise fillCustom seeds the list with one row per loadable file type.
			int customvalues = (int)Converter.Settings["Filter", "NumberOfCustomValues", 0];
			if (customvalues> 0)
			{
				clstCustomFilter.Items.Clear();
				for(int i=0;i<customvalues;i++)
				{
					// name, GetString(3DObject)
					clstCustomFilter.Items.Add(Converter.Settings["Filter", "CustomValue" + i.ToString(), ResourceHelper.GetString("str3DObject")]);
					// is it checked
					clstCustomFilter.SetItemChecked(i, (bool)Converter.Settings["Filter", "CustomValue"+i.ToString() + "Checked", true]);
				}
			}
			else
			{
				fillCustom = true;
			}

			// supported file types
			FileTypeDescriptionList oList = IOManager.IORegistry[CyFileType.CyModel].LoadableFileTypes;

			foreach(FileTypeDescription pDesc in oList)
			{
				// Builds the label suffix, e.g. extensions ".m" and ".n" give "(*.m;*.n)", the
				// format Wildcards parses.
				string s = "(*";
				for(int i=0; i<pDesc.Extensions.Length; i++)
				{
					s += pDesc.Extensions[i];
					if (i < pDesc.Extensions.Length-1)
						s += ";*";
					else
						s += ")";
				}
				// The file type description is stored as the item's data value; the label is its
				// display text.
				cmbFilter.Items.Add(pDesc, pDesc.Description + s);
				if (fillCustom)
					clstCustomFilter.Items.Add(pDesc.Description + s);
			}

			// set the filter
			cmbFilter.Text = (string)Converter.Settings["Filter", "Name", ResourceHelper.GetString("strAll3DObjects")];
			#endregion
		}

		/// <summary>
		/// Writes the count first, then each row and its checked flag under the same indexed keys
		/// that InitDialog reads back. The count limits what is read, so higher indexes left from
		/// earlier saves are ignored.
		/// </summary>
		private void ConverterSettings_FinishedDialog(object sender, CyFinishDialogEventArgs e)
		{
			#region save all values
			Converter.Settings["Filter", "NumberOfCustomValues"] = clstCustomFilter.Items.Count;
			for(int i=0;i<clstCustomFilter.Items.Count;i++)
			{
				Converter.Settings["Filter", "CustomValue" + i.ToString()] = clstCustomFilter.Items[i];
				Converter.Settings["Filter", "CustomValue" + i.ToString() + "Checked"] = clstCustomFilter.GetItemChecked(i);
			}
			
			Converter.Settings.Configuration.PersistChanges();
			#endregion
		}

		private void chkFilterEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// Re-running the value handler makes the custom group's enabled state follow the
			// current selection again.
			if (chkFilterEnabled.Checked)
			{
				cmbFilter.Enabled = true;
				cmbFilter_ValueChanged(sender, e);
			}
			else
			{
				cmbFilter.Enabled = false;
				grpCustomFilter.Enabled = false;
			}
		}

		private void cmbFilter_ValueChanged(object sender, EventArgs e)
		{
			// Entries containing "Eigener Filter" enable the custom rule group.
			if(cmbFilter.Text.IndexOf("Eigener Filter")>=0 && cmbFilter.Text.Length>0)
			{
				grpCustomFilter.Enabled = true;
			}
			else if (cmbFilter.Text.IndexOf("___") >= 0 && cmbFilter.Text.Length > 0)
			{
				// Entries containing "___" cannot stay selected; selection falls back to index 0,
				// which raises this handler again.
				cmbFilter.SelectedIndex = 0;// All 3D Objects
			}
			else
			{
				grpCustomFilter.Enabled = false;
			}
		}

		private void btnAddFilterExtension_Click(object sender, EventArgs e)
		{
			FilterEditRuleDialog dlg = new FilterEditRuleDialog();
			dlg.ShowDialog();
			if (dlg.DialogResult == DialogResult.OK)
			{
				// Passing Count as the index makes EditRule append a new row.
				EditRule(clstCustomFilter.Items.Count, dlg.RuleName, dlg.RuleExtension);
			}
			dlg.Dispose();
		}

		private void EditRule(int index, string name, string extension)
		{
			// Sorting is turned off so that index still points at the row just added or replaced
			// when it is checked. Turning sorting back on afterwards re-sorts the list.
			clstCustomFilter.Sorted = false;
			if (index>=clstCustomFilter.Items.Count)
				clstCustomFilter.Items.Add(name + " (" + extension + ")");
			else
				clstCustomFilter.Items[index] = name + " (" + extension + ")";

			// we want it checked
			clstCustomFilter.SetItemChecked(index, true);
			clstCustomFilter.Sorted = true;
		}
	}
}
