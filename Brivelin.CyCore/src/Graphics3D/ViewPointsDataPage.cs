namespace Brivelin.CyCore.Graphics3D
{
    using System.Windows.Forms;
    using Brivelin.CyGUI.Base;
    using Infragistics.Win.UltraWinTree;
    using Brivelin.CyCore.Collections;
    using Application = Brivelin.CyCore.Application;
	
	
	public partial class ViewPointsDataPage : CyUserDialogPage
	{
	    /// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ViewPointsDataPage() : this(false)
		{
		}

        private readonly GuidCollList _deleteViewPointsCollection = new GuidCollList();

		/// <summary>
		/// When preInitialize is true, no controls are created; only the page size and title are
		/// read from resources. Otherwise the designer layout is built.
		/// </summary>
		public ViewPointsDataPage(bool preInitialize) 
		{
			if (preInitialize)
			{
				preInitialized = true;
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof (ViewPointsDataPage));
				this.preInitSize = ((System.Drawing.Size)(resources.GetObject ("$this.Size")));
				this.preInitText = resources.GetString ("$this.Text");
			}
			else
			{
				InitializeComponent();
			}
		}
		#region Code that is needed by YOUR DIALOG ClASS

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Method gets called when you activate a new dialog page. This method
		/// will be called after OnInitDialogPage() is called.
		/// Move all data from your "dataObject" to the dialog GUI-objects and update
		/// the enable-status of all GUI-objects.
		/// The "updateDialogData" parameter indicates the direction of data exchange.
		/// It is false when dialog data is exchanged to GUI and it is true when the
		/// opposite occurs. If you expect more updates you can check "inUpdateDialogData"
		/// state to protect yourself from recursive calls (e.g. if your dialog has
		/// checkboxes and you check or uncheck one of them in UpdateDataDialog the
		/// corresponding event will fire to disable or enable some other stuff which
		/// will then call UpdateDataDialog from the event handler and so on...).
		/// If the type of the "dataObject" is not as you expect, then only the
		/// handling of that data is not supported, so return UpdateDialogDataResult.NotSupported
		/// and the dialog manager will try to find a better one.
		/// </summary>
		/// <param name="updateDialogData">Flag indicating the direction of data exchange.</param>
		/// <returns>Result for this update.</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Re-entry guard: a nested call during an exchange reports that nothing changed.
			if (updatingDialogData)
				return UpdateDialogDataResult.NothingChanged;
			ViewPointsData data = this.Data as ViewPointsData;
			if (data == null)
				return UpdateDialogDataResult.NotSupported;

			updatingDialogData = true;
			UpdateDialogDataResult result;
			if (updateDialogData)
			{
                // The delete set is rebuilt from the check boxes on every GUI-to-data pass, so
                // unchecking a node takes it out of the set again.
                _deleteViewPointsCollection.Clear();
			    // Relies on the document root node added in OnInitDialogPage; the view points are
			    // its children.
			    foreach (UltraTreeNode node in treeViewPoints.Nodes[0].Nodes)
				{
					// Move node text to data object.
                    StringObjectPair pair = (StringObjectPair)node.Tag;

                    if (node.CheckedState == CheckState.Checked)
                        _deleteViewPointsCollection.Add((System.Guid)pair.Value);

					pair.Key = node.Text;

                    // The renamed pair replaces every entry in the data whose value matches this
                    // node's value.
                    for (int i = 0; i < data.ViewPoints.Count; ++i)
                        if (data.ViewPoints[i].Value == pair.Value)
                            data.ViewPoints[i] = pair;
				}
				result = UpdateDialogDataResult.DataChanged;
			}
			else
			{
				result = UpdateDialogDataResult.DialogChanged;
			}

			updatingDialogData = false;
			// Delete is enabled only while at least one view point is checked.
			btnDelete.Enabled = _deleteViewPointsCollection.Count > 0;
            return result;
		}

		/// <summary>
		/// Called at initialization of dialog and moves references to GUI-objects and
		/// fills them with default data.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			base.OnInitDialogPage (sender, e);
			ViewPointsData data = this.Data as ViewPointsData;
            if (data != null && Application.ActiveDocument != null)
            {
                // The tree has one root named after the document and one checkable, renamable
                // child per view point. Each child's Tag is its data pair, which carries the view
                // point's guid.
                UltraTreeNode mainNode = new UltraTreeNode (Application.ActiveDocument.DocumentName);
                treeViewPoints.Nodes.Add(mainNode);
                foreach (StringObjectPair pair in data.ViewPoints)
                {
                    UltraTreeNode node = new UltraTreeNode(pair.Key);
                    node.Override.LabelEdit = Infragistics.Win.DefaultableBoolean.True;
                    node.Override.NodeStyle = NodeStyle.CheckBox;
                    node.Tag = pair;
                    mainNode.Nodes.Add(node);
                }
            }
        }
		#endregion

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            ViewPointsData data = this.Data as ViewPointsData;
            if (data != null)
            {
                // Nodes are matched against the guids collected by the last GUI-to-data pass.
                for (int i = 0; i < treeViewPoints.Nodes[0].Nodes.Count; ++i)
                {
                    UltraTreeNode node = treeViewPoints.Nodes[0].Nodes[i];
                    System.Guid guid = (System.Guid)((StringObjectPair)node.Tag).Value;
                    if (_deleteViewPointsCollection.Contains(guid))
                    {
                        data.ViewPoints.Remove((StringObjectPair)node.Tag);
                        treeViewPoints.Nodes[0].Nodes.Remove(node);
                        // Removing a node shifts the later nodes down one place, so the same index
                        // is visited again. For example, removing index 2 of 5 moves the old index
                        // 3 to index 2.
                        i--;
                    }
                }
            }
            // This is raised even when no view point data is present.
            this.OnDialogPageChanged(sender, e);
        }
    }
}
