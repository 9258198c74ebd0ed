/*
 * Edits a Transform3D through editors for width, height, rotation and U/V position. The
 * TextureTransform setter splits the matrix into editor values while blockRecursion is set. Each
 * user edit goes through one handler, which rebuilds the same Transform3D from Reset, Scale,
 * Rotate and Move and then raises TextureTransformed. The first transform assigned becomes the
 * target of the Reset button, which stays enabled only while the rebuilt matrix differs from it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// Used to edit the <see cref="Brivelin.CyCore.Graphics3D.Material3D.TextureTransform"/>
	/// of a <see cref="Brivelin.CyCore.Graphics3D.Material3D"/>.
	/// </summary>
	/// <seealso cref="TextureTransformSelector"/>
	/// <seealso cref="Brivelin.CyCore.Graphics3D.Material3D.TextureTransform"/>
	[ToolboxItem( true ),]
	public class TextureEditor : UserControl
	{
		private GroupBox grpTextureRotationPosition;
		private NumericEditor numTextureVPosition;
		private NumericEditor numTextureUPosition;
		private Label lblTextureVPosition;
		private Label lblTextureUPosition;
		private Label lblTextureRotation;
		private NumericEditor numTextureRotation;
		private Infragistics.Win.Misc.UltraGroupBox grpTextureSize;
		private CheckBox chkProportion;
		private CheckBox chkOriginalSize;
		private Label lblTextureHeight;
		private Label lblTextureWidth;
		private NumericEditor numTextureHeight;
		private NumericEditor numTextureWidth;
		private Button btnReset;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The instance passed to the setter, not a copy: the handler rebuilds it in place, so the
		/// caller's object changes with each edit.
		/// </summary>
		private Transform3D textureTransform;
		private Transform3D textureSourceTransform;
		private readonly Border3DStyle border3DStyle = Border3DStyle.Etched;
		private bool blockRecursion;

		/// <summary>
		/// Occurs when the user changed the transformation of the property <see cref="TextureTransform"/>.
		/// </summary>
		public event EventHandler TextureTransformed;

		/// <summary>
		/// Until TextureTransform is assigned, textureTransform is null and the handler ignores
		/// every edit.
		/// </summary>
		public TextureEditor()
		{
			this.InitializeComponent();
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
		/// Shared handler for the size, rotation and position editors, both check boxes and the
		/// reset button. It rebuilds the transform from the editor values, then raises
		/// TextureTransformed.
		/// </summary>
		private void TextureTransform_ValueChanging( object sender, EventArgs e )
		{
			// The property setter sets blockRecursion while it fills the editors, so those writes
			// neither rebuild the transform nor raise the event.
			if( (this.textureTransform == null) || this.blockRecursion )
				return;

			// Proportion here means equal values: with the box checked, width 3 sets height to 3,
			// not a scaled height.
			if( ReferenceEquals( sender, this.numTextureWidth ) && this.chkProportion.Checked )
				this.numTextureHeight.Value = this.numTextureWidth.Value;

			if( ReferenceEquals( sender, this.numTextureHeight ) && this.chkProportion.Checked )
				this.numTextureWidth.Value = this.numTextureHeight.Value;

			if( ReferenceEquals( sender, this.btnReset ) )
			{
				// Reassigning the property shows the restored values in the editors, and the
				// rebuild below then works from them.
				this.textureTransform.CopyValuesFrom( this.textureSourceTransform );
				this.TextureTransform = this.textureTransform;
			}

			// Positions are limited to one texture size either way: for width 2, U runs from -2 to
			// 2.
			this.numTextureUPosition.MaxValue = this.numTextureWidth.Value;
			this.numTextureVPosition.MaxValue = this.numTextureHeight.Value;
			this.numTextureUPosition.MinValue = -this.numTextureWidth.Value;
			this.numTextureVPosition.MinValue = -this.numTextureHeight.Value;

			// Starting from Reset keeps edits from adding up. Positions become fractions of the
			// size: width 2 and U 1 give a scale of 0.5 and a shift of 0.5.
			this.textureTransform.Reset();
			this.textureTransform.Scale( 1 / this.numTextureWidth.Value, 1 / this.numTextureHeight.Value );
			// The value is in radians; InitializeComponent caps this editor at 2π.
			this.textureTransform.Rotate( this.numTextureRotation.Value );
			this.textureTransform.Move( this.numTextureUPosition.Value / this.numTextureWidth.Value, this.numTextureVPosition.Value / this.numTextureHeight.Value );
			// Reset is enabled only while the rebuilt matrix differs from the stored reset target.
			this.btnReset.Enabled = this.textureTransform.Matrix != this.textureSourceTransform.Matrix;

			// The event is raised with null EventArgs, so subscribers must read the new state from
			// TextureTransform.
			if( this.TextureTransformed != null )
				this.TextureTransformed( this, null );
		}

		protected override void OnPaint( PaintEventArgs e )
		{
			base.OnPaint( e );
			Rectangle rect = new Rectangle( 0, 0, this.Size.Width, this.Size.Height );
			// Draws an etched border over the whole control after the base painting.
			ControlPaint.DrawBorder3D( e.Graphics, rect, this.border3DStyle );
		}

		/// <summary>
		/// The <see cref="Brivelin.CyCore.Graphics3D.Material3D.TextureTransform"/> to edit.
		/// </summary>
		[ Browsable( false ), ]
		public Brivelin.CyMath.Transform3D TextureTransform
		{
			get { return this.textureTransform; }
			set
			{
				// The field is stored before the null check, so assigning null stops editing while
				// the editors keep their old values.
				this.textureTransform = value;
				if( value == null )
					return;

				this.blockRecursion = true;
				Vector3 scale = new Vector3();
				Vector3 translate = new Vector3();
				Vector3 rotate = new Vector3();
				Vector3 shear = new Vector3();
				// Afterwards only x and y of scale and translate and z of rotate are read.
				Matrix4.Decompose( this.textureTransform.Matrix, scale, translate, rotate, shear );

				// Inverts Scale(1 / width): a scale of 0.25 shows width 4. A zero scale shows 1.
				this.numTextureWidth.Value = ( scale.x == 0 ? 1 : 1 / scale.x );
				this.numTextureHeight.Value = ( scale.y == 0 ? 1 : 1 / scale.y );

				// Konvertiert den Winkel in den Bereich zwischen 0 Grad und 360 Grad, da die
				// Implementierung der Matrizenzerlegung keine eindeutigen Winkelwerte garantiert.
				this.numTextureRotation.Value = ( rotate.z < Util.DegreesToRadians( 360 ) ? rotate.z : rotate.z - Util.DegreesToRadians( 360 ) );
				// The limits follow the new size before the positions are assigned.
				this.numTextureUPosition.MaxValue = this.numTextureWidth.Value;
				this.numTextureVPosition.MaxValue = this.numTextureHeight.Value;
				this.numTextureUPosition.MinValue = -this.numTextureWidth.Value;
				this.numTextureVPosition.MinValue = -this.numTextureHeight.Value;
				// Inverts Move(U / width): translate 0.5 with width 4 shows U 2.
				this.numTextureUPosition.Value = translate.x * this.numTextureWidth.Value;
				this.numTextureVPosition.Value = translate.y * this.numTextureHeight.Value;
				// Checked only for equal x and y scales; because blockRecursion is set, the
				// CheckedChanged this may raise does not rebuild the transform.
				this.chkProportion.Checked = ( scale.x == scale.y );

				// Only the first transform assigned becomes the reset target; later assignments
				// leave it alone.
				if( this.textureSourceTransform == null )
					this.textureSourceTransform = new Transform3D( this.textureTransform );

				// Edits reach the handler again only from here on.
				this.blockRecursion = false;
			}
		}

		/// <summary>
		/// Every editor's ValueChanging, both check boxes' CheckedChanged and the Reset button's
		/// Click all go to the one shared handler. Each editor starts at 1, width and height are
		/// capped at 10000, and texts and layout come from the resources.
		/// </summary>
		private void InitializeComponent()
		{
			// Referenz zur lokalisierten Ressourcen holen.
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( TextureEditor ) );

			this.grpTextureRotationPosition = new GroupBox();
			this.numTextureVPosition = new NumericEditor();
			this.numTextureUPosition = new NumericEditor();
			this.lblTextureVPosition = new Label();
			this.lblTextureUPosition = new Label();
			this.lblTextureRotation = new Label();
			this.numTextureRotation = new NumericEditor();
			this.grpTextureSize = new Infragistics.Win.Misc.UltraGroupBox();
			this.btnReset = new Button();
			this.chkProportion = new CheckBox();
			this.chkOriginalSize = new CheckBox();
			this.lblTextureHeight = new Label();
			this.lblTextureWidth = new Label();
			this.numTextureHeight = new NumericEditor();
			this.numTextureWidth = new NumericEditor();

			this.grpTextureRotationPosition.SuspendLayout();
			( ( ISupportInitialize ) this.numTextureVPosition ).BeginInit();
			( ( ISupportInitialize ) this.numTextureUPosition ).BeginInit();
			( ( ISupportInitialize ) this.numTextureRotation ).BeginInit();
			( ( ISupportInitialize ) this.grpTextureSize ).BeginInit();
			this.grpTextureSize.SuspendLayout();
			( ( ISupportInitialize ) this.numTextureHeight ).BeginInit();
			( ( ISupportInitialize ) this.numTextureWidth ).BeginInit();
			this.SuspendLayout();
			// 
			// grpTextureRotationPosition
			// 
			this.grpTextureRotationPosition.Controls.Add( this.numTextureVPosition );
			this.grpTextureRotationPosition.Controls.Add( this.numTextureUPosition );
			this.grpTextureRotationPosition.Controls.Add( this.lblTextureVPosition );
			this.grpTextureRotationPosition.Controls.Add( this.lblTextureUPosition );
			this.grpTextureRotationPosition.Controls.Add( this.lblTextureRotation );
			this.grpTextureRotationPosition.Controls.Add( this.numTextureRotation );
			resources.ApplyResources( this.grpTextureRotationPosition, "grpTextureRotationPosition" );
			this.grpTextureRotationPosition.Name = "grpTextureRotationPosition";
			// 
			// numTextureVPosition
			// 
			this.numTextureVPosition.BackColor = Color.Transparent;
			resources.ApplyResources( this.numTextureVPosition, "numTextureVPosition" );
			this.numTextureVPosition.Name = "numTextureVPosition";
			this.numTextureVPosition.Value = 1D;
			this.numTextureVPosition.ValueType = NumericValueType.Length;
			this.numTextureVPosition.ValueChanging += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// numTextureUPosition
			// 
			this.numTextureUPosition.BackColor = Color.Transparent;
			resources.ApplyResources( this.numTextureUPosition, "numTextureUPosition" );
			this.numTextureUPosition.Name = "numTextureUPosition";
			this.numTextureUPosition.Value = 1D;
			this.numTextureUPosition.ValueType = NumericValueType.Length;
			this.numTextureUPosition.ValueChanging += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// lblTextureVPosition
			// 
			resources.ApplyResources( this.lblTextureVPosition, "lblTextureVPosition" );
			this.lblTextureVPosition.Name = "lblTextureVPosition";
			// 
			// lblTextureUPosition
			// 
			resources.ApplyResources( this.lblTextureUPosition, "lblTextureUPosition" );
			this.lblTextureUPosition.Name = "lblTextureUPosition";
			// 
			// lblTextureRotation
			// 
			resources.ApplyResources( this.lblTextureRotation, "lblTextureRotation" );
			this.lblTextureRotation.Name = "lblTextureRotation";
			// 
			// numTextureRotation
			// 
			this.numTextureRotation.BackColor = Color.Transparent;
			resources.ApplyResources( this.numTextureRotation, "numTextureRotation" );
			this.numTextureRotation.MaxValue = 2D * Math.PI;
			this.numTextureRotation.Name = "numTextureRotation";
			this.numTextureRotation.Value = 1D;
			this.numTextureRotation.ValueType = NumericValueType.Angle;
			this.numTextureRotation.ValueChanging += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// grpTextureSize
			// 
			this.grpTextureSize.Controls.Add( this.btnReset );
			this.grpTextureSize.Controls.Add( this.chkProportion );
			this.grpTextureSize.Controls.Add( this.chkOriginalSize );
			this.grpTextureSize.Controls.Add( this.lblTextureHeight );
			this.grpTextureSize.Controls.Add( this.lblTextureWidth );
			this.grpTextureSize.Controls.Add( this.numTextureHeight );
			this.grpTextureSize.Controls.Add( this.numTextureWidth );
			resources.ApplyResources( this.grpTextureSize, "grpTextureSize" );
			this.grpTextureSize.Name = "grpTextureSize";
			// 
			// btnReset
			// 
			this.btnReset.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources( this.btnReset, "btnReset" );
			this.btnReset.Name = "btnReset";
			this.btnReset.Click += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// chkProportion
			// 
			resources.ApplyResources( this.chkProportion, "chkProportion" );
			this.chkProportion.Name = "chkProportion";
			this.chkProportion.CheckedChanged += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// chkOriginalSize
			// 
			resources.ApplyResources( this.chkOriginalSize, "chkOriginalSize" );
			this.chkOriginalSize.Name = "chkOriginalSize";
			this.chkOriginalSize.CheckedChanged += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// lblTextureHeight
			// 
			resources.ApplyResources( this.lblTextureHeight, "lblTextureHeight" );
			this.lblTextureHeight.Name = "lblTextureHeight";
			// 
			// lblTextureWidth
			// 
			resources.ApplyResources( this.lblTextureWidth, "lblTextureWidth" );
			this.lblTextureWidth.Name = "lblTextureWidth";
			// 
			// numTextureHeight
			// 
			this.numTextureHeight.BackColor = Color.Transparent;
			resources.ApplyResources( this.numTextureHeight, "numTextureHeight" );
			this.numTextureHeight.MaxValue = 10000D;
			this.numTextureHeight.Name = "numTextureHeight";
			this.numTextureHeight.Value = 1D;
			this.numTextureHeight.ValueType = NumericValueType.Length;
			this.numTextureHeight.ValueChanging += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// numTextureWidth
			// 
			this.numTextureWidth.BackColor = Color.Transparent;
			resources.ApplyResources( this.numTextureWidth, "numTextureWidth" );
			this.numTextureWidth.MaxValue = 10000D;
			this.numTextureWidth.Name = "numTextureWidth";
			this.numTextureWidth.Value = 1D;
			this.numTextureWidth.ValueType = NumericValueType.Length;
			this.numTextureWidth.ValueChanging += new EventHandler( this.TextureTransform_ValueChanging );
			// 
			// TextureEditor
			// 
			this.Controls.Add( this.grpTextureRotationPosition );
			this.Controls.Add( this.grpTextureSize );
			this.Name = "TextureEditor";
			resources.ApplyResources( this, "$this" );
			this.grpTextureRotationPosition.ResumeLayout( false );
			( ( ISupportInitialize ) this.numTextureVPosition ).EndInit();
			( ( ISupportInitialize ) this.numTextureUPosition ).EndInit();
			( ( ISupportInitialize ) this.numTextureRotation ).EndInit();
			( ( ISupportInitialize ) this.grpTextureSize ).EndInit();
			this.grpTextureSize.ResumeLayout( false );
			( ( ISupportInitialize ) this.numTextureHeight ).EndInit();
			( ( ISupportInitialize ) this.numTextureWidth ).EndInit();
			this.ResumeLayout( false );
		}
	}
}
