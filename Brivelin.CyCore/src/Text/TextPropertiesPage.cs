using System;
using System.Windows.Forms;
using System.ComponentModel;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyCore.Text
{
	#region TextPropertiesPage class

	public class TextPropertiesPage : CyUserDialogPage
	{
		#region Constructors

		/// <summary>
		/// empty constructor.
		/// </summary>
		public TextPropertiesPage()
		{
			this.InitializeComponent();	// required for Windows Form Designer support
		}

		#endregion Constructors

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if ( this.components != null )
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Dispose

		#region Data Management

		/// <summary>
		/// Copies data from a dialog source to a "real" data destination and vice versa depending on updateDialogData value.
		/// If updateDialogData is true, copies data from dialog to the "real" data, otherwise copies data from the "real"
		/// data source to the dialog.
		/// </summary>
		/// <param name="updateDialogData">A bool indicating the direction the data is to be transferred, i.e. dialog -> data object if true or data object -> dialog if false.</param>
		/// <returns>UpdateDialogDataResult.Changed or UpdateDialogDataResult.Valid on success, UpdateDialogDataResult.Error if the data is not a TextProperties object, UpdateDialogDataResult.Nop if already active.</returns>
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// ignore call if already active
			if (this.updatingDialogData == true)
				return UpdateDialogDataResult.Nop;

			// Data must be of type TextProperties
			TextProperties textProperties = this.Data as TextProperties;
			if (textProperties == null)
				return UpdateDialogDataResult.Error;

			// The flag set here makes any re-entrant call return Nop until the transfer below
			// finishes, so editor events raised by SetText cannot start a second transfer.
			this.updatingDialogData = true;
			if (updateDialogData == true)
			{
				// data retrieval from main model
				textProperties.Text = this.editor.TextBox.Text;
				// LineCount comes from the text box's Lines array, so an empty text box gives zero
				// lines.
				textProperties.LineCount = this.editor.TextBox.Lines.Length;

				// rotation
				textProperties.Angle = this.editor.TextAngle;
				// label property related actions
				this.UpdateItemStatus();
			}
			else
			{
				// data reinsert from model to the dialog
				// data reinsert
				this.editor.SetText(textProperties.Text, textProperties.TextData);

				// rotation
				this.editor.TextAngle = textProperties.Angle;
			}
			this.updatingDialogData = false;

			// Only the dialog-to-data direction reports Changed; reloading the dialog reports
			// Valid.
			return updateDialogData == true ? UpdateDialogDataResult.Changed : UpdateDialogDataResult.Valid;
		}

		/// <summary> Executed when the dialog page is first initialized. </summary>
		/// <remarks> Initializes attribute pointers and event handlers. </remarks>
		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			// initializes pointers to the child properties
			this.textProperties = this.GetTextProperties();
			// The child properties are optional; without them the editor keeps its default
			// read-only and position state.
			if (this.textProperties != null)
			{
				// These handlers are removed again in OnFinishedDialogPage, which relies on the
				// same field still holding this object.
				this.textProperties.AutoPlaceChanged += this.OnAutoPlaceChanged;
				this.textProperties.AutoTextChanged += this.OnAutoTextChanged;
				this.UpdateAutoStatus();
			}
			// Set after the auto status so that, when both objects exist, the FreeItemText rule
			// decides TextBoxReadOnly last.
			this.textLabelProperties = this.GetChildTextLabelProperties();
			if (this.textLabelProperties != null)
			{
				this.textLabelProperties.FreeItemTextChanged += this.OnItemChanged;
				this.UpdateItemStatus();
			}
			// The base call comes after the handlers are attached, so changes raised while the
			// base initializes are already seen.
			base.OnInitDialogPage( sender, e );
		}

		protected override void OnFinishingDialogPage( object sender, CyFinishDialogEventArgs e )
		{
			if (e.Result == DialogResult.OK)
			{
				// On OK the page change is raised before the base finishing step, so the last
				// edits are in the data before the dialog closes.
				this.OnDialogPageChanged(sender, null);
			}

			base.OnFinishingDialogPage(sender, e);
		}

		protected override void OnFinishedDialogPage(object sender, CyFinishDialogEventArgs e)
		{
			// The base runs first; the handlers are detached afterwards, so they stay attached
			// during the base finishing step.
			base.OnFinishedDialogPage(sender, e);
			if (this.textProperties != null)
			{
				this.textProperties.AutoPlaceChanged -= this.OnAutoPlaceChanged;
				this.textProperties.AutoTextChanged -= this.OnAutoTextChanged;
			}
			if (this.textLabelProperties != null)
			{
				this.textLabelProperties.FreeItemTextChanged -= this.OnItemChanged;
			}
		}

		#endregion Data Management

		#region Event Handling

		private void OnAutoPlaceChanged( object sender, EventArgs e )
		{
			this.UpdateAutoStatus();
		}

		private void OnAutoTextChanged( object sender, EventArgs e )
		{
			this.UpdateAutoStatus();
		}

		private void OnItemChanged( object sender, EventArgs e )
		{
			this.UpdateItemStatus();
		}

		/// <summary>
		/// Returns the first ChildTextProperties in DialogDataObjects, or null when the data is not
		/// TextProperties or holds none.
		/// </summary>
		private ChildTextProperties GetTextProperties()
		{
			TextProperties textProperties = this.Data as TextProperties;
			if ( textProperties != null )
				if ( textProperties.DialogDataObjects != null )
					foreach( object obj in textProperties.DialogDataObjects )
						if ( obj is ChildTextProperties )
							return obj as ChildTextProperties;
			return null;
		}

		/// <summary> Updates the container status control. </summary>
		private void UpdateAutoStatus()
		{
			// With no child text properties, auto text and auto place leave the editor unchanged.
			if (this.textProperties == null)
				return;

			// disable text editor if on AutoText
			this.editor.TextBoxReadOnly = this.textProperties.AutoText;
			// Position controls are off while the text is placed automatically.
			this.editor.TextPositionControlsEnabled = !this.textProperties.AutoPlace;

			// setting a new text while on AutoText
			if (this.textProperties.AutoText == true)
			{
				TextProperties textProperties = this.Data as TextProperties;
				BChildText text = this.textProperties.Parent as BChildText;
				if (text != null && textProperties != null)
				{
					// The text is rebuilt first so that SetText shows the regenerated text, not
					// the previous one.
					text.RebuildText();
					this.editor.SetText(textProperties.Text, textProperties.TextData);
				}
			}
		}

		/// <summary>
		/// Returns the first ChildTextLabelProperties in DialogDataObjects, or null when none is
		/// there.
		/// </summary>
		private ChildTextLabelProperties GetChildTextLabelProperties()
		{
			TextProperties textProperties = this.Data as TextProperties;
			if ( textProperties != null )
				if ( textProperties.DialogDataObjects != null )
					foreach( object obj in textProperties.DialogDataObjects )
						if ( obj is ChildTextLabelProperties )
							return obj as ChildTextLabelProperties;
			return null;
		}

		/// <summary> Updates the container status control. </summary>
		private void UpdateItemStatus()
		{
			if (this.textLabelProperties == null)
				return;

			// disable text editor if not on FreeItem
			this.editor.TextBoxReadOnly = !this.textLabelProperties.FreeItemText;

			// With free item text on, the label's ItemText follows the current text, so both show
			// the same string.
			if (this.textLabelProperties.FreeItemText == true)
			{
				TextProperties textProperties = this.Data as TextProperties;
				if (textProperties != null)
				{
					this.textLabelProperties.ItemText = textProperties.Text;
				}
			}
		}

		#endregion Event Handling

		#region Component Designer generated code
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextPropertiesPage));
			this.editor = new Brivelin.CyGUI.Controls.RichTextEdit();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// editor
			// 
            resources.ApplyResources(this.editor, "editor");
            this.editor.Name = "editor";
            editor.TextAngle = 0.017453292519943295;
			this.Controls.Add(this.editor);
			this.Name = "TextPropertiesPage";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Data members

		/// <summary> The rich text editor control. </summary>
		private RichTextEdit editor;
		/// <summary> Required member for the designer. </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Both are null when the data holds no such objects, and every use checks for that.
		/// </summary>
		private ChildTextProperties textProperties;
		private ChildTextLabelProperties textLabelProperties;

		#endregion Data members
	}

	#endregion TextPropertiesPage class
}
