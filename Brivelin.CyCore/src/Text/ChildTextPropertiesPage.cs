/*
 * Dialog page whose two check boxes mirror the AutoPlace and AutoText flags of the
 * ChildTextProperties object it is bound to, copying values in either direction in
 * UpdateDialogData.
 */
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Text
{
    public class ChildTextPropertiesPage : CyUserDialogPage
	{
        public ChildTextPropertiesPage()
        {
            InitializeComponent();
        }

		private System.Windows.Forms.CheckBox chkAutoPlace;
		private System.Windows.Forms.CheckBox chkAutoText;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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

        #region TransferDialogPageData Implementation

        /// <summary>
        /// With updateDialogData true the check boxes are written into the data object; otherwise
        /// the data is shown in the check boxes. Data of another type yields IncorrectDataType and
        /// touches neither side.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
            {
                return UpdateDialogDataResult.None;
            }

            ChildTextProperties
                childTextProperties = Data as ChildTextProperties;
            if (childTextProperties == null)
            {
                return UpdateDialogDataResult.IncorrectDataType;
            }

            // The flag stays set while the check boxes and properties change, so a nested call
            // made during the transfer returns None instead of copying again.
            updatingDialogData = true;

            UpdateDialogDataResult
                result;

            if (updateDialogData)
            {
                // Writing through the properties means AutoPlaceChanged and AutoTextChanged fire
                // for each flag the user actually changed.
                childTextProperties.AutoPlace = chkAutoPlace.Checked;
                childTextProperties.AutoText = chkAutoText.Checked;
                result = UpdateDialogDataResult.AccepedPageChanges;
            }
            else
            {
                chkAutoPlace.Checked = childTextProperties.AutoPlace;
                chkAutoText.Checked = childTextProperties.AutoText;
                result = UpdateDialogDataResult.PageUpdated;
            }

            updatingDialogData = false;

            return result;
        }

        #endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChildTextPropertiesPage));
			this.chkAutoPlace = new System.Windows.Forms.CheckBox();
			this.chkAutoText = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// chkAutoPlace
			// 
			resources.ApplyResources(this.chkAutoPlace, "chkAutoPlace");
			this.chkAutoPlace.Name = "chkAutoPlace";
			this.chkAutoPlace.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkAutoPlace.UseVisualStyleBackColor = true;
			// 
			// chkAutoText
			// 
			resources.ApplyResources(this.chkAutoText, "chkAutoText");
			this.chkAutoText.Name = "chkAutoText";
			this.chkAutoText.CheckedChanged += new System.EventHandler(this.OnDialogPageChanged);
			this.chkAutoText.UseVisualStyleBackColor = true;
			// 
			// ChildTextPropertiesPage
			// 
			this.Controls.Add(this.chkAutoText);
			this.Controls.Add(this.chkAutoPlace);
			this.Name = "ChildTextPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

}
