/*
 * Provides a user control that keeps an editable list of folder paths in an owner-drawn list box,
 * with a toolbar for adding, removing, reordering and checking folders. Toolbar clicks and
 * double-clicks change listBox.Items and then raise PathListChanged with a FolderListBoxEventArgs
 * naming the action and the item. UpdateUI is the one place that turns the toolbarFlags field and
 * the current selection into button visibility and enabled states; it runs after flag changes,
 * selection changes and moves. Read-only items are drawn grey and cannot be removed, edited or
 * moved, nor can a writable item be moved past one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
	/// <summary>
	/// Summary description for FolderListBox.
	/// </summary>
	public class FolderListBox : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Same combination that the parameterless constructor passes and that the ToolbarFlags
		/// DefaultValue names, so all five buttons are shown.
		/// </summary>
		public const FolderListBoxToolbarFlags defaultToolbarFlags = FolderListBoxToolbarFlags.AddFolder |
																		FolderListBoxToolbarFlags.RemoveFolder |
																		FolderListBoxToolbarFlags.MoveUp |
																		FolderListBoxToolbarFlags.MoveDown |
																		FolderListBoxToolbarFlags.CheckFolders;

		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.ImageList buttonImages;
		private System.Windows.Forms.ToolBar toolBar;
		private System.Windows.Forms.ToolBarButton btnCheckFolders;
		private System.Windows.Forms.ToolBarButton btnAddFolder;
		private System.Windows.Forms.ToolBarButton btnRemoveFolder;
		private System.Windows.Forms.ToolBarButton btnMoveUp;
		private System.Windows.Forms.ToolBarButton btnMoveDown;
		private System.Windows.Forms.ListBox listBox;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Starts at zero and is only written through the ToolbarFlags setter, which skips UpdateUI
		/// when the value is unchanged.
		/// </summary>
		private FolderListBoxToolbarFlags toolbarFlags;

		/// <summary>
		/// Shared by every listBox_DrawItem call; it is created in the constructor and released in
		/// Dispose.
		/// </summary>
		private System.Drawing.StringFormat sf;


		public FolderListBox() : this( FolderListBoxToolbarFlags.AddFolder |
								    	FolderListBoxToolbarFlags.RemoveFolder |
										FolderListBoxToolbarFlags.MoveUp |
										FolderListBoxToolbarFlags.MoveDown |
										FolderListBoxToolbarFlags.CheckFolders )
		{
		}

		/// <summary>
		/// InitializeComponent must run first because the ToolbarFlags setter calls UpdateUI, which
		/// touches the buttons. If toolbarFlags is zero the setter returns early, so button
		/// visibility stays as loaded from resources.
		/// </summary>
		public FolderListBox(FolderListBoxToolbarFlags toolbarFlags)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Owner drawing sends all painting through listBox_DrawItem, which renders each
			// PathListItem's path.
			listBox.DrawMode = DrawMode.OwnerDrawFixed;

			sf = new StringFormat();
			sf.FormatFlags = StringFormatFlags.NoWrap;
			// EllipsisPath shortens a long path by replacing its middle with an ellipsis, keeping
			// as much of the last segment as possible.
			sf.Trimming = StringTrimming.EllipsisPath;
			sf.Alignment = StringAlignment.Near;
			sf.LineAlignment = StringAlignment.Center;

			ToolbarFlags = toolbarFlags;
		} // FolderListBox


		#region Events
		[Description("Occurs when the property 'PathListItems' has changed.")]
		public event EventHandler PathListChanged;
		#endregion // Events


		#region Properties

		private bool allowDuplicates = true;
		[Category("Folders"), Description("Gets/Sets whether or not duplicate folders are allowed.")]
		[DefaultValue(true)]
		public bool AllowDuplicates
		{
			get { return allowDuplicates; }
			set { allowDuplicates = value; }
		}


		private bool allowItemMove = true;
		[Category("Folders"), Description("Gets/Sets whether or not the list of folders is sorted.")]
		[DefaultValue(true)]
		public bool AllowItemMove
		{
			get { return allowItemMove; }
			// Turning moves on forces listBox.Sorted off, since sorting would override manual
			// order, and adds both move flags; turning it off removes them. Each flag change goes
			// through ToolbarFlags, so UpdateUI can run twice here.
			set
			{
				allowItemMove = value;
				if(allowItemMove)
				{
					listBox.Sorted = false;
					ToolbarFlags |= FolderListBoxToolbarFlags.MoveUp;
					ToolbarFlags |= FolderListBoxToolbarFlags.MoveDown;
				}
				else
				{
					ToolbarFlags &= ~FolderListBoxToolbarFlags.MoveUp;
					ToolbarFlags &= ~FolderListBoxToolbarFlags.MoveDown;
				}
			} // set
		} // AllowItemMove


		[Category("Folders"), Description("The current collection of PathListItems.")]
		public ListBox.ObjectCollection PathListItems
		{
			// Returns the list box's live collection, so adding or removing through it raises no
			// PathListChanged.
			get { return listBox.Items; }
		}


		[Category("Folders"), Description("Gets/Sets whether or not the list of folders is sorted.")]
		[DefaultValue(false)]
		public bool Sorted
		{
			get { return listBox.Sorted; }
			// Sorting clears the allowItemMove field directly rather than through AllowItemMove,
			// so the move flags are not changed here.
			set
			{
				listBox.Sorted = value;
				if(listBox.Sorted)
				{
					allowItemMove = false;
				}
			} // set
		} // Sorted


		[Category("Folders"), Description("Indicating which toolbar items should not be visible.")]
		[DefaultValue(FolderListBoxToolbarFlags.AddFolder |
						FolderListBoxToolbarFlags.RemoveFolder |
						FolderListBoxToolbarFlags.MoveUp |
						FolderListBoxToolbarFlags.MoveDown |
						FolderListBoxToolbarFlags.CheckFolders)]
		public FolderListBoxToolbarFlags ToolbarFlags
		{
			get { return toolbarFlags; }
			// In UpdateUI a set flag makes the matching button visible and a cleared flag hides
			// it; assigning the current value does nothing.
			set
			{
				if(toolbarFlags == value)
					return;

				toolbarFlags = value;
				UpdateUI();
			} // set
		} // ToolbarFlags


		#endregion // Properties


		#region Destruction
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// sf is not part of components, so it is disposed here and set to null so a
				// repeated call skips it.
				if(sf != null)
				{
					sf.Dispose();
					sf = null;
				}
			}
			base.Dispose( disposing );
		}
		#endregion // Destruction
		

		#region Methods
		/// <summary>
		/// Each writable item whose directory no longer exists is removed and reported as
		/// ItemRemoved, while read-only and null entries stay. Removal happens in a second pass
		/// because changing listBox.Items while the foreach enumerates it would break the loop.
		/// </summary>
		public void RemoveInvalidFolders()
		{
			System.Collections.ArrayList itemsToRemove = new System.Collections.ArrayList();

			// build a list of all items to remove
			foreach(PathListItem item in listBox.Items)
			{
				if(item != null && !item.IsReadOnly && !System.IO.Directory.Exists(item.Path))
				{
					itemsToRemove.Add(item);
				}
			} // foreach

			// now remove the items
			foreach(PathListItem item in itemsToRemove)
			{
				// The event carries a clone made before removal, not the instance that left the
				// list.
				PathListItem clonedItem = (PathListItem)item.Clone();
				listBox.Items.Remove(item);
				FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemRemoved, clonedItem));
			}
		} // RemoveInvalidFolders


		/// <summary>
		/// Raised for every add, remove, move and edit in this class, always with a
		/// FolderListBoxEventArgs; subclasses can override it to intercept changes.
		/// </summary>
		protected virtual void FirePathListChanged(EventArgs e)
		{
			if(PathListChanged != null)
			{
				PathListChanged(this, e);
			}
		} // FirePathListChanged
		#endregion // Methods

		#region Event handlers
		private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(e.Button == btnAddFolder)
			{
				// Only an OK result adds an item; it is appended, or placed in sort order when
				// Sorted is on.
				if(folderBrowserDialog.ShowDialog() == DialogResult.OK)
				{
					PathListItem item = new PathListItem(folderBrowserDialog.SelectedPath);
					listBox.Items.Add(item);

					FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemAdded, item));
				}
			}
			else if(e.Button == btnRemoveFolder)
			{
				// UpdateUI enables Remove only while a writable PathListItem is selected, so
				// SelectedItem is expected to be set here.
				PathListItem clonedItem = (PathListItem)((PathListItem)listBox.SelectedItem).Clone();
				listBox.Items.Remove(listBox.SelectedItem);

				FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemRemoved, clonedItem));
			}
			else if(e.Button == btnMoveUp)
			{
				// Example: with item 3 selected, idx is 2; after a successful swap the selection
				// follows the item to 2 and UpdateUI recomputes which moves are allowed.
				int idx = listBox.SelectedIndex - 1;
				if(FormsUtil.SwapListBoxItems(listBox, listBox.SelectedIndex, idx))
				{
					listBox.SelectedIndex = idx;
					UpdateUI();

					FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemMoved, (PathListItem)listBox.SelectedItem));
				}
			}
			else if(e.Button == btnMoveDown)
			{
				// Mirror of moving up: with item 2 selected, idx is 3.
				int idx = listBox.SelectedIndex + 1;
				if(FormsUtil.SwapListBoxItems(listBox, listBox.SelectedIndex, idx))
				{
					listBox.SelectedIndex = idx;
					UpdateUI();
					FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemMoved, (PathListItem)listBox.SelectedItem));
				}
			} // if
			else if(e.Button == btnCheckFolders)
			{
				RemoveInvalidFolders();
			} // if
		} // toolBar_ButtonClick

		private void listBox_DoubleClick(object sender, System.EventArgs e)
		{
			if(listBox.SelectedItem != null)
			{
				PathListItem item = listBox.SelectedItem as PathListItem;
				if(item != null && !item.IsReadOnly)
				{
					folderBrowserDialog.SelectedPath = item.Path;
					folderBrowserDialog.ShowDialog();

					// The dialog result is ignored and the comparison ignores case, so the item
					// changes only when the chosen path differs by more than letter case.
					if(String.Compare(folderBrowserDialog.SelectedPath, item.Path, true) != 0)
					{
						item.Path = folderBrowserDialog.SelectedPath;
						FirePathListChanged(new FolderListBoxEventArgs(FolderListBoxAction.ItemChanged, item));
					}
				}
			} // if
		} // listBox_DoubleClick

		private void listBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		} // listBox_SelectedIndexChanged

		private void listBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			PathListItem item = null;
			// The index is checked because DrawItem can arrive with an index outside Items, such
			// as -1 on an empty list; the background and focus rectangle are still drawn.
			if(e.Index >= 0 && e.Index < listBox.Items.Count)
			{
				item = listBox.Items[e.Index] as PathListItem;
			}

			if(item != null)
			{
				// Read-only items are dimmed to show they cannot be edited or moved.
				Brush textBrush = item.IsReadOnly ? Brushes.DimGray : Brushes.Black;
				e.Graphics.DrawString(item.Path, e.Font, textBrush, e.Bounds, sf);
			}

			e.DrawFocusRectangle();
		} // listBox_DrawItem
		#endregion // Event handlers


		#region Helper functions
		/// <summary>
		/// Update button states.
		/// </summary>
		private void UpdateUI()
		{
			// Visibility depends only on the flags; the enabled states below depend only on the
			// selection.
			if((toolbarFlags & FolderListBoxToolbarFlags.AddFolder) != 0)
			{
				btnAddFolder.Visible = true;
			}
			else
			{
				btnAddFolder.Visible = false;
			}

			if((toolbarFlags & FolderListBoxToolbarFlags.RemoveFolder) != 0)
			{
				btnRemoveFolder.Visible = true;
			}
			else
			{
				btnRemoveFolder.Visible = false;
			}

			if((toolbarFlags & FolderListBoxToolbarFlags.MoveUp) != 0)
			{
				btnMoveUp.Visible = true;
			}
			else
			{
				btnMoveUp.Visible = false;
			}

			if((toolbarFlags & FolderListBoxToolbarFlags.MoveDown) != 0)
			{
				btnMoveDown.Visible = true;
			}
			else
			{
				btnMoveDown.Visible = false;
			}

			if((toolbarFlags & FolderListBoxToolbarFlags.CheckFolders) != 0)
			{
				btnCheckFolders.Visible = true;
			}
			else
			{
				btnCheckFolders.Visible = false;
			}

			// Every selection-dependent button starts disabled, so each early return below leaves
			// them off.
			btnRemoveFolder.Enabled = false;
			btnMoveUp.Enabled = false;
			btnMoveDown.Enabled = false;

			PathListItem curItem = listBox.SelectedItem as PathListItem;
			if(curItem == null)
				return;

			int curIndex = listBox.SelectedIndex;
			if(curIndex < 0 || curIndex >= listBox.Items.Count)
				return;

			// A neighbour outside the list, or one that is not a PathListItem, becomes null and
			// blocks that move.
			PathListItem nextItem = (curIndex + 1 < listBox.Items.Count) ? listBox.Items[curIndex + 1] as PathListItem : null;
			PathListItem prevItem = (curIndex - 1 >= 0) ? listBox.Items[curIndex - 1] as PathListItem : null;

			// the current item must be writable
			if(curItem.IsReadOnly)
			{
				// A read-only selection leaves Remove and both moves disabled.
				return;
			}

			// make sure you can delete the item
			btnRemoveFolder.Enabled = true;
			
			// make sure you can move it up
			if(prevItem != null && !prevItem.IsReadOnly)
			{
				// Example: with items [A read-only, B, C] and B selected, Remove and Move down are
				// enabled but Move up is not, because A cannot be displaced.
				btnMoveUp.Enabled = true;
			}

			// make sure you can move it down
			if(nextItem != null && !nextItem.IsReadOnly)
			{
				btnMoveDown.Enabled = true;
			}
		} // UpdateUI
		#endregion // Helper functions


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FolderListBox));
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.buttonImages = new System.Windows.Forms.ImageList(this.components);
			this.toolBar = new System.Windows.Forms.ToolBar();
			this.btnCheckFolders = new System.Windows.Forms.ToolBarButton();
			this.btnAddFolder = new System.Windows.Forms.ToolBarButton();
			this.btnRemoveFolder = new System.Windows.Forms.ToolBarButton();
			this.btnMoveUp = new System.Windows.Forms.ToolBarButton();
			this.btnMoveDown = new System.Windows.Forms.ToolBarButton();
			this.listBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = ((string)(resources.GetObject("folderBrowserDialog.Description")));
			this.folderBrowserDialog.SelectedPath = ((string)(resources.GetObject("folderBrowserDialog.SelectedPath")));
			// 
			// buttonImages
			// 
			this.buttonImages.ImageSize = ((System.Drawing.Size)(resources.GetObject("buttonImages.ImageSize")));
			this.buttonImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("buttonImages.ImageStream")));
			this.buttonImages.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// toolBar
			// 
			this.toolBar.AccessibleDescription = ((string)(resources.GetObject("toolBar.AccessibleDescription")));
			this.toolBar.AccessibleName = ((string)(resources.GetObject("toolBar.AccessibleName")));
			this.toolBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("toolBar.Anchor")));
			this.toolBar.Appearance = ((System.Windows.Forms.ToolBarAppearance)(resources.GetObject("toolBar.Appearance")));
			this.toolBar.AutoSize = ((bool)(resources.GetObject("toolBar.AutoSize")));
			this.toolBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolBar.BackgroundImage")));
			this.toolBar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																					   this.btnCheckFolders,
																					   this.btnAddFolder,
																					   this.btnRemoveFolder,
																					   this.btnMoveUp,
																					   this.btnMoveDown});
			this.toolBar.ButtonSize = ((System.Drawing.Size)(resources.GetObject("toolBar.ButtonSize")));
			this.toolBar.Divider = false;
			this.toolBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("toolBar.Dock")));
			this.toolBar.DropDownArrows = ((bool)(resources.GetObject("toolBar.DropDownArrows")));
			this.toolBar.Enabled = ((bool)(resources.GetObject("toolBar.Enabled")));
			this.toolBar.Font = ((System.Drawing.Font)(resources.GetObject("toolBar.Font")));
			this.toolBar.ImageList = this.buttonImages;
			this.toolBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("toolBar.ImeMode")));
			this.toolBar.Location = ((System.Drawing.Point)(resources.GetObject("toolBar.Location")));
			this.toolBar.Name = "toolBar";
			this.toolBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("toolBar.RightToLeft")));
			this.toolBar.ShowToolTips = ((bool)(resources.GetObject("toolBar.ShowToolTips")));
			this.toolBar.Size = ((System.Drawing.Size)(resources.GetObject("toolBar.Size")));
			this.toolBar.TabIndex = ((int)(resources.GetObject("toolBar.TabIndex")));
			this.toolBar.TextAlign = ((System.Windows.Forms.ToolBarTextAlign)(resources.GetObject("toolBar.TextAlign")));
			this.toolBar.Visible = ((bool)(resources.GetObject("toolBar.Visible")));
			this.toolBar.Wrappable = ((bool)(resources.GetObject("toolBar.Wrappable")));
			this.toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);
			// 
			// btnCheckFolders
			// 
			this.btnCheckFolders.Enabled = ((bool)(resources.GetObject("btnCheckFolders.Enabled")));
			this.btnCheckFolders.ImageIndex = ((int)(resources.GetObject("btnCheckFolders.ImageIndex")));
			this.btnCheckFolders.Text = resources.GetString("btnCheckFolders.Text");
			this.btnCheckFolders.ToolTipText = resources.GetString("btnCheckFolders.ToolTipText");
			this.btnCheckFolders.Visible = ((bool)(resources.GetObject("btnCheckFolders.Visible")));
			// 
			// btnAddFolder
			// 
			this.btnAddFolder.Enabled = ((bool)(resources.GetObject("btnAddFolder.Enabled")));
			this.btnAddFolder.ImageIndex = ((int)(resources.GetObject("btnAddFolder.ImageIndex")));
			this.btnAddFolder.Text = resources.GetString("btnAddFolder.Text");
			this.btnAddFolder.ToolTipText = resources.GetString("btnAddFolder.ToolTipText");
			this.btnAddFolder.Visible = ((bool)(resources.GetObject("btnAddFolder.Visible")));
			// 
			// btnRemoveFolder
			// 
			this.btnRemoveFolder.Enabled = ((bool)(resources.GetObject("btnRemoveFolder.Enabled")));
			this.btnRemoveFolder.ImageIndex = ((int)(resources.GetObject("btnRemoveFolder.ImageIndex")));
			this.btnRemoveFolder.Text = resources.GetString("btnRemoveFolder.Text");
			this.btnRemoveFolder.ToolTipText = resources.GetString("btnRemoveFolder.ToolTipText");
			this.btnRemoveFolder.Visible = ((bool)(resources.GetObject("btnRemoveFolder.Visible")));
			// 
			// btnMoveUp
			// 
			this.btnMoveUp.Enabled = ((bool)(resources.GetObject("btnMoveUp.Enabled")));
			this.btnMoveUp.ImageIndex = ((int)(resources.GetObject("btnMoveUp.ImageIndex")));
			this.btnMoveUp.Text = resources.GetString("btnMoveUp.Text");
			this.btnMoveUp.ToolTipText = resources.GetString("btnMoveUp.ToolTipText");
			this.btnMoveUp.Visible = ((bool)(resources.GetObject("btnMoveUp.Visible")));
			// 
			// btnMoveDown
			// 
			this.btnMoveDown.Enabled = ((bool)(resources.GetObject("btnMoveDown.Enabled")));
			this.btnMoveDown.ImageIndex = ((int)(resources.GetObject("btnMoveDown.ImageIndex")));
			this.btnMoveDown.Text = resources.GetString("btnMoveDown.Text");
			this.btnMoveDown.ToolTipText = resources.GetString("btnMoveDown.ToolTipText");
			this.btnMoveDown.Visible = ((bool)(resources.GetObject("btnMoveDown.Visible")));
			// 
			// listBox
			// 
			this.listBox.AccessibleDescription = ((string)(resources.GetObject("listBox.AccessibleDescription")));
			this.listBox.AccessibleName = ((string)(resources.GetObject("listBox.AccessibleName")));
			this.listBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listBox.Anchor")));
			this.listBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listBox.BackgroundImage")));
			this.listBox.ColumnWidth = ((int)(resources.GetObject("listBox.ColumnWidth")));
			this.listBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listBox.Dock")));
			this.listBox.Enabled = ((bool)(resources.GetObject("listBox.Enabled")));
			this.listBox.Font = ((System.Drawing.Font)(resources.GetObject("listBox.Font")));
			this.listBox.HorizontalExtent = ((int)(resources.GetObject("listBox.HorizontalExtent")));
			this.listBox.HorizontalScrollbar = ((bool)(resources.GetObject("listBox.HorizontalScrollbar")));
			this.listBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listBox.ImeMode")));
			this.listBox.IntegralHeight = ((bool)(resources.GetObject("listBox.IntegralHeight")));
			this.listBox.ItemHeight = ((int)(resources.GetObject("listBox.ItemHeight")));
			this.listBox.Location = ((System.Drawing.Point)(resources.GetObject("listBox.Location")));
			this.listBox.Name = "listBox";
			this.listBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listBox.RightToLeft")));
			this.listBox.ScrollAlwaysVisible = ((bool)(resources.GetObject("listBox.ScrollAlwaysVisible")));
			this.listBox.Size = ((System.Drawing.Size)(resources.GetObject("listBox.Size")));
			this.listBox.TabIndex = ((int)(resources.GetObject("listBox.TabIndex")));
			this.listBox.Visible = ((bool)(resources.GetObject("listBox.Visible")));
			this.listBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox_DrawItem);
			this.listBox.DoubleClick += new System.EventHandler(this.listBox_DoubleClick);
			this.listBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
			// 
			// FolderListBox
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listBox);
			this.Controls.Add(this.toolBar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "FolderListBox";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion // Component designer generated code
		
	} // class FolderListBox


	/// <summary>
	/// Carries which change happened and to which item; the parameterless form gives Unspecified
	/// and a null Item.
	/// </summary>
	public class FolderListBoxEventArgs : EventArgs
	{
		private FolderListBoxAction act;
		private PathListItem itm;


		public FolderListBoxEventArgs()
		{
			act = FolderListBoxAction.Unspecified;
			itm = null;
		} // FolderListBoxEventArgs


		public FolderListBoxEventArgs(FolderListBoxAction action, PathListItem item)
		{
			act = action;
			itm = item;
		} // FolderListBoxEventArgs


		public FolderListBoxAction Action
		{
			get { return act; }
		} // Action


		public PathListItem Item
		{
			get { return itm; }
		} // Item
	} // class FolderListBoxEventArgs
} // namespace Brivelin.CyGUI.Controls
