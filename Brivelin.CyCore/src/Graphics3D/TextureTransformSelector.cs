/*
 * Hosts a drop-down button whose popup shows a texture editor for the transform held in
 * TextureTransform. The editor is created on the first popup opening and reused on later openings,
 * and it receives the current transform each time. Events from the editor and the popup container
 * are re-raised as this control's TextureTransformed, PopupOpening and PopupClosed, with this
 * control as sender. The button stays disabled until a non-null transform is assigned.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Represents a WinForms-UserControl that can be used by the user to set the texture transformation.
	/// </summary>
	[ToolboxItem( true ), ]
	public class TextureTransformSelector : UserControl
	{
		/// <summary>
		/// Handed to the popup editor each time the popup opens; null means nothing to edit.
		/// </summary>
		private Transform3D textureTransform;
		private UltraDropDownButton dropDownButtonTexEdit;
		private UltraPopupControlContainer ultraPopupControlContainer1;
		private ImageList imageList1;
		private System.Windows.Forms.ToolTip tooltip;
		private System.ComponentModel.IContainer components;

		public TextureTransformSelector()
		{
			this.InitializeComponent();
			// Attaching the container makes the button's drop-down show it. Opening is hooked in
			// InitializeComponent and Closed here, so both container events reach this control.
			this.dropDownButtonTexEdit.PopupItem = this.ultraPopupControlContainer1;
			this.ultraPopupControlContainer1.Closed += new EventHandler( ultraPopupControlContainer1_Closed );
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && this.components != null )
			{
				this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Occurs when the user changed the transformation of the property <see cref="TextureTransform"/>.
		/// </summary>
		[Description( "Occurs when the user changed the transformation of the property 'TextureTransform." ),]
		public event EventHandler TextureTransformed;

		/// <summary>
		/// Occurs after the popup control has been closed.
		/// </summary>
		[Description( "Occurs after the popup control has been closed." ),]
		public event EventHandler PopupClosed;

		/// <summary>
		/// Occurs while the popup control is opening.
		/// </summary>
		[Description( "Occurs while the popup control is opening." )]
		public event EventHandler PopupOpening;

		/// <summary>
		/// The <see cref="Brivelin.CyCore.Graphics3D.Material3D.TextureTransform"/> to edit.
		/// </summary>
		/// <remarks>Until set to a non-null value the UI-clients can't be used by the user to alter the values.</remarks>
		public Brivelin.CyMath.Transform3D TextureTransform
		{
			set
			{
				this.textureTransform = value;
				// Keeps the button usable only while there is a transform, which overrides the
				// Enabled value loaded from resources.
				this.dropDownButtonTexEdit.Enabled = ( this.textureTransform != null );
			}
			get { return this.textureTransform; }
		}

		private void InitializeComponent()
		{
			// Referenz zur lokalisierten Ressourcen holen.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( TextureTransformSelector ) );

			this.components = new System.ComponentModel.Container();
			this.dropDownButtonTexEdit = new UltraDropDownButton();
			this.tooltip = new System.Windows.Forms.ToolTip( this.components );
			this.imageList1 = new ImageList( this.components );
			this.ultraPopupControlContainer1 = new UltraPopupControlContainer( this.components );

			this.SuspendLayout();
			// 
			// dropDownButtonTexEdit
			// 
			this.dropDownButtonTexEdit.AccessibleDescription = resources.GetString( "dropDownButtonTexEdit.AccessibleDescription" );
			this.dropDownButtonTexEdit.AccessibleName = resources.GetString( "dropDownButtonTexEdit.AccessibleName" );
			this.dropDownButtonTexEdit.Anchor = ( ( AnchorStyles ) ( resources.GetObject( "dropDownButtonTexEdit.Anchor" ) ) );
			this.dropDownButtonTexEdit.Appearance.Image = 0;
			this.dropDownButtonTexEdit.AutoSize = ( ( bool ) ( resources.GetObject( "dropDownButtonTexEdit.AutoSize" ) ) );
			this.dropDownButtonTexEdit.BackgroundImage = ( ( System.Drawing.Image ) ( resources.GetObject( "dropDownButtonTexEdit.BackgroundImage" ) ) );
			this.dropDownButtonTexEdit.Dock = ( ( DockStyle ) ( resources.GetObject( "dropDownButtonTexEdit.Dock" ) ) );
			this.dropDownButtonTexEdit.Enabled = ( ( bool ) ( resources.GetObject( "dropDownButtonTexEdit.Enabled" ) ) );
			this.dropDownButtonTexEdit.Font = ( ( System.Drawing.Font ) ( resources.GetObject( "dropDownButtonTexEdit.Font" ) ) );
			this.dropDownButtonTexEdit.ImageList = this.imageList1;
			this.dropDownButtonTexEdit.ImeMode = ( ( ImeMode ) ( resources.GetObject( "dropDownButtonTexEdit.ImeMode" ) ) );
			this.dropDownButtonTexEdit.Location = ( ( System.Drawing.Point ) ( resources.GetObject( "dropDownButtonTexEdit.Location" ) ) );
			this.dropDownButtonTexEdit.Name = "dropDownButtonTexEdit";
			this.dropDownButtonTexEdit.RightToLeft = ( ( RightToLeft ) ( resources.GetObject( "dropDownButtonTexEdit.RightToLeft" ) ) );
			this.dropDownButtonTexEdit.Size = ( ( System.Drawing.Size ) ( resources.GetObject( "dropDownButtonTexEdit.Size" ) ) );
			this.dropDownButtonTexEdit.Style = Infragistics.Win.Misc.SplitButtonDisplayStyle.DropDownButtonOnly;
			this.dropDownButtonTexEdit.TabIndex = ( ( int ) ( resources.GetObject( "dropDownButtonTexEdit.TabIndex" ) ) );
			this.dropDownButtonTexEdit.Text = resources.GetString( "dropDownButtonTexEdit.Text" );
			this.tooltip.SetToolTip( this.dropDownButtonTexEdit, resources.GetString( "dropDownButtonTexEdit.ToolTip" ) );
			this.dropDownButtonTexEdit.Visible = ( ( bool ) ( resources.GetObject( "dropDownButtonTexEdit.Visible" ) ) );
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ( ( System.Drawing.Size ) ( resources.GetObject( "imageList1.ImageSize" ) ) );
			this.imageList1.ImageStream = ( ( ImageListStreamer ) ( resources.GetObject( "imageList1.ImageStream" ) ) );
			this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// ultraPopupControlContainer1
			// 
			this.ultraPopupControlContainer1.Opening += new System.ComponentModel.CancelEventHandler( this.ultraPopupControlContainer1_Opening );
			// 
			// TextureTransformSelector
			// 
			this.AccessibleDescription = resources.GetString( "$this.AccessibleDescription" );
			this.AccessibleName = resources.GetString( "$this.AccessibleName" );
			this.AutoScroll = ( ( bool ) ( resources.GetObject( "$this.AutoScroll" ) ) );
			this.AutoScrollMargin = ( ( System.Drawing.Size ) ( resources.GetObject( "$this.AutoScrollMargin" ) ) );
			this.AutoScrollMinSize = ( ( System.Drawing.Size ) ( resources.GetObject( "$this.AutoScrollMinSize" ) ) );
			this.BackgroundImage = ( ( System.Drawing.Image ) ( resources.GetObject( "$this.BackgroundImage" ) ) );
			this.Controls.Add( this.dropDownButtonTexEdit );
			this.Enabled = ( ( bool ) ( resources.GetObject( "$this.Enabled" ) ) );
			this.Font = ( ( System.Drawing.Font ) ( resources.GetObject( "$this.Font" ) ) );
			this.ImeMode = ( ( ImeMode ) ( resources.GetObject( "$this.ImeMode" ) ) );
			this.Location = ( ( System.Drawing.Point ) ( resources.GetObject( "$this.Location" ) ) );
			this.Name = "TextureTransformSelector";
			this.RightToLeft = ( ( RightToLeft ) ( resources.GetObject( "$this.RightToLeft" ) ) );
			this.Size = ( ( System.Drawing.Size ) ( resources.GetObject( "$this.Size" ) ) );
			this.tooltip.SetToolTip( this, resources.GetString( "$this.ToolTip" ) );
			this.ResumeLayout( false );
		}

		/// <summary>
		/// Relays the editor's change notification, replacing the sender with this control so
		/// subscribers see the selector rather than the internal editor.
		/// </summary>
		private void OnTextureTransformed( object sender, EventArgs e )
		{
			if( this.TextureTransformed != null )
				this.TextureTransformed( this, null );
		}

		/// <summary>
		/// Attached to the editor's KeyDown, so Escape pressed inside the popup closes it, which in
		/// turn raises PopupClosed.
		/// </summary>
		private void ultraPopupControlContainer1_KeyDown( object sender, KeyEventArgs e )
		{
			// Message 27 ist die "ESC"-Taste.
			if( e.KeyCode == Keys.Escape )
				this.ultraPopupControlContainer1.Close();
		}

		private void ultraPopupControlContainer1_Opening( object sender, CancelEventArgs e )
		{
			// The editor is built lazily once, and its handlers are attached only here, so they
			// are never added twice.
			if( this.textureTransformEditor == null )
			{
				this.textureTransformEditor = new TextureEditor();
				this.textureTransformEditor.KeyDown += new KeyEventHandler( ultraPopupControlContainer1_KeyDown );
				this.textureTransformEditor.TextureTransformed += new EventHandler( OnTextureTransformed );
				this.ultraPopupControlContainer1.PopupControl = this.textureTransformEditor;
			}

			// Reassigned on every opening so the editor shows the current value even after
			// TextureTransform was replaced while the popup was closed.
			this.textureTransformEditor.TextureTransform = this.textureTransform;

			if( this.PopupOpening != null )
				this.PopupOpening( this, null );
		}

		private void ultraPopupControlContainer1_Closed( object sender, EventArgs e )
		{
			if( this.PopupClosed != null )
				this.PopupClosed( this, null );
		}

		private TextureEditor textureTransformEditor;
	}
}
