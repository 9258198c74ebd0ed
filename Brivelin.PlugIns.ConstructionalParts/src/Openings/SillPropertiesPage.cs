/*
 * Edits the inside and outside sill data of a SillProperties object through one shared set of
 * controls. m_Data points at whichever side the combo box selects. UpdateDialogData moves values
 * between controls and data in either direction, guarded by updatingDialogData against reentry,
 * and always ends in SetControlStates. SetControlStates redraws the profile sketch via DrawSketch
 * and SketchSillThickness, then enables or shows control groups. Controls are built either in the
 * constructor or, when preinitialized, later in PostInitialize, both through InnerConstruct.
 * Choosing the other side in the combo repoints m_Data and reloads the controls.
 */
using System;
using System.Diagnostics;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using static Brivelin.CyMath.Util;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Sketches;
using Infragistics.Win;
using System.Drawing;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
	public partial class SillPropertiesPage : CyUserDialogPage
	{
		#region Properties

		// ===========================================================================
		private SillData m_Data;        // Cache the proper sill property object. Since we're sharing a set of controls between the inside and outside
		// sills, we need to know which one we're currently editing.

        #endregion

        #region Life Cycle

        // ===========================================================================
        public SillPropertiesPage()
			: this( false )
		{
		}

		// ---------------------------------------------------------------------------
		// If preInitialize is true, only the size and caption are read from the resources;
		// the controls are built later in PostInitialize().
		public SillPropertiesPage( bool preInitialize )
		{
			if ( preInitialize )
			{
				this.preInitialized = true;

				System.Resources.ResourceManager resources = new System.Resources.ResourceManager( typeof( SillPropertiesPage ) );
				this.preInitSize = ( Size )resources.GetObject( "$this.Size" );
				this.preInitText = resources.GetString( "$this.Text" );
			}
			else
			{
				// InnerConstruct creates the controls and attaches the change handlers in one go.
				this.InnerConstruct();
			}
		}

		#endregion

		// ---------------------------------------------------------------------------
		protected override void Dispose( bool disposing )
		{
			// components is only disposed on an explicit Dispose call, not from a finalizer, and
			// the null check covers it staying at its null initializer.
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		#region Initialization

		// ---------------------------------------------------------------------------
		public override void PostInitialize()
		{
			base.PostInitialize();
			// Only valid after the preInitialize constructor, since InnerConstruct creates
			// controls and attaches handlers every time it runs.
			this.InnerConstruct();
		}

		// ===========================================================================
		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Loading sets cboSelectSill.SelectedIndex, which fires OnComboBoxSelectionChanged and
			// calls back in here; this flag makes that nested call return Unknown instead of
			// recursing.
			if ( this.updatingDialogData )
			{
				return UpdateDialogDataResult.Unknown;
			}

			// Returns before the flag is set, so a page without SillProperties data leaves the
			// guard untouched.
			SillProperties props = this.Data as SillProperties;
			if ( props == null )
			{
				return UpdateDialogDataResult.Nothing;
			}

			this.updatingDialogData = true;
			UpdateDialogDataResult result;

			if ( updateDialogData )
			{
				// Save the control values into the data object. Note that since this page is used for both the inside and outside sills,
				// we save whichever data object is referenced in m_Data.
				m_Data = ( cboSelectSill.SelectedIndex == 0 ) ? props.Outside : props.Inside;
				// m_Data is re-read from the combo first, so values land on the side currently
				// shown; for example, index 1 writes into props.Inside.
				m_Data.Type = ( SillType )optSillType.CheckedIndex;
				m_Data.Thickness = edtThickness.Value;
				m_Data.ExtendDepth = edtExtendDepth.Value;
				m_Data.ExtendLeft = edtExtendLeft.Value;
				m_Data.ExtendRight = edtExtendRight.Value;
				m_Data.Type = ( SillType )optSillType.CheckedIndex;
				m_Data.Angle = edtAngle.Value;
				m_Data.BottomUsesAngle = chkBottomUsesAngle.Checked;
				m_Data.FrontOrthogonalToTop = chkFrontOrthogonalToTop.Checked;
				result = UpdateDialogDataResult.Applied;
			}
			else
			{
				// Update the controls from the data values.
				if ( m_Data == null )
				{
					// On the first load no side is chosen yet, so the outside sill is shown,
					// matching combo index 0.
					m_Data = props.Outside;
				}

				// Setting this raises the selection event, but the guard makes its nested reload a
				// no-op, and the handler resolves the same side that m_Data already holds.
				cboSelectSill.SelectedIndex = ( m_Data == props.Outside ) ? 0 : 1;
				optSillType.CheckedIndex = ( int )m_Data.Type;
				edtThickness.Value = m_Data.Thickness;
				edtExtendDepth.Value = m_Data.ExtendDepth;
				edtExtendLeft.Value = m_Data.ExtendLeft;
				edtExtendRight.Value = m_Data.ExtendRight;
				edtAngle.Value = m_Data.Angle;
				chkBottomUsesAngle.Checked = m_Data.BottomUsesAngle;
				chkFrontOrthogonalToTop.Checked = m_Data.FrontOrthogonalToTop;
				result = UpdateDialogDataResult.Loaded;
			}

			// Runs in both directions while the guard is still set, so the sketch and enabled
			// states always reflect the values just saved or loaded.
			this.SetControlStates( props );
			this.updatingDialogData = false;
			return result;
		}

		// ===========================================================================
		protected override void OnInitDialogPage( object sender, CyInitDialogEventArgs e )
		{
			SillProperties props = this.Data as SillProperties;
			if ( props == null )
			{
				return;
			}

			// Set up the material selection
			if ( props.Materials.Count >= 2 )
			{
				// The material selectors are only filled when at least two materials exist;
				// otherwise they keep their designer state.
				this.aecMaterialSelectorInside.InitializeSelection( props.Materials, props.InsideMaterial );
				this.aecMaterialSelectorOutside.InitializeSelection( props.Materials, props.OutsideMaterial );
			}

			// The outside group is stacked on the inside group; SetControlStates makes only the
			// group of the selected side visible, so they never overlap on screen.
			this.grpMaterialOutside.Location = this.grpMaterialInside.Location;

			// Transformations
			if ( props.Inside != null )
			{
				this.textureTransformSelectorInside.TextureTransform = props.Inside.TextureTransform;
			}

			if ( props.Outside != null )
			{
				this.textureTransformSelectorOutside.TextureTransform = props.Outside.TextureTransform;
			}

			// The base handler runs last, after selectors and texture transforms are set.
			base.OnInitDialogPage( sender, e );
		}

		// ---------------------------------------------------------------------------
		// Build the controls and hook up the change handlers.
		private void InnerConstruct()
		{
			// Must precede the subscriptions below, because they attach to controls this call
			// creates.
			InitializeComponent();

			// Every shape-affecting control reports to one handler; the numeric editors use
			// ValueChanging, so changes reach it while the value is still being edited.
			this.optSillType.ValueChanged += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.chkBottomUsesAngle.CheckedChanged += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.chkFrontOrthogonalToTop.CheckedChanged += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.edtAngle.ValueChanging += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.edtExtendDepth.ValueChanging += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.edtExtendRight.ValueChanging += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.edtExtendLeft.ValueChanging += new EventHandler( this.OnVisualMediumSubParamChanged );
			this.edtThickness.ValueChanging += new EventHandler( this.OnVisualMediumSubParamChanged );

			// Inside and outside selectors share the same material and texture handlers.
			this.aecMaterialSelectorInside.MaterialChanged += new EventHandler( OnMaterialChanged );
			this.textureTransformSelectorInside.TextureTransformed += new EventHandler( this.OnTextureTransformed );
			this.aecMaterialSelectorOutside.MaterialChanged += new EventHandler( OnMaterialChanged );
			this.textureTransformSelectorOutside.TextureTransformed += new EventHandler( this.OnTextureTransformed );
		}

		#endregion

		// ===========================================================================
		// Set the enabled states of various controls depending on the current control values.
		private void SetControlStates( SillProperties props )
		{
			// The sketch is redrawn first, even when m_Data is still null.
			this.DrawSketch( props );

			if ( m_Data != null )
			{
				// A sill of type None has no angle or dimensions to edit, so both areas are
				// disabled.
				this.pnlAngle.Enabled = ( m_Data.Type != SillType.None );
				this.grpDimensions.Enabled = this.pnlAngle.Enabled;

				// LintelBelow disables both angle checkboxes, as the two are tied together.
				this.chkFrontOrthogonalToTop.Enabled = ( m_Data.Type != SillType.LintelBelow );
				this.chkBottomUsesAngle.Enabled = this.chkFrontOrthogonalToTop.Enabled;
			}

			if ( props != null )
			{
				// Each material group is enabled by its own side's type, independent of which side
				// is selected; both sides are dereferenced here without a null check.
				this.grpMaterialOutside.Enabled = ( props.Outside.Type != SillType.None );
				this.grpMaterialInside.Enabled = ( props.Inside.Type != SillType.None );

				if ( m_Data != null )
				{
					// Exactly one material group is visible, the one whose data m_Data references.
					this.grpMaterialOutside.Visible = ( m_Data == props.Outside );
					this.grpMaterialInside.Visible = ( m_Data == props.Inside );
				}
			}
		}

		// ---------------------------------------------------------------------------
		// Draw the profile of the sill.
		private void DrawSketch( SillProperties props )
		{
			// Make sure to clear the previous content before drawing - otherwise the controls change continuously and pile up drawings.
			sketchSill.Clear( true );

			// Stop when we don't know what to draw.
			if ( props == null )
			{
				// With no data, the sketch stays empty after the clear above.
				return;
			}

			// Wall thickness
			double wallWidth = 0.365;

			// Inside and outside protrusions.
			double othicknes = wallWidth;

			// World size is the wall plus each active side's ExtendDepth, then a tenth of that
			// added on each side as margin; e.g. 0.365 + 0.05 outside = 0.415, margin 0.0415,
			// world 0.498.
			if ( props.Outside.Type != SillType.None )
			{
				othicknes += props.Outside.ExtendDepth;
			}

			if ( props.Inside.Type != SillType.None )
			{
				othicknes += props.Inside.ExtendDepth;
			}

			// Max size of the sill.
			double otemp = othicknes / 10.0;
			othicknes += 2 * otemp;

			// Setting the world rect and the ratio through the
			// world width and height.
			sketchSill.WorldWidth = othicknes;
			// World width and height are equal, giving a square world area.
			sketchSill.WorldHeight = othicknes;

			// Create the wall profile polygon
			Vector2List opoints = new Vector2List();
			// The wall's left x is the margin plus the inside depth when that sill is active,
			// leaving room for the inside protrusion; its bottom y is 1 minus the control's
			// height-to-width ratio.
			opoints.Add( new Vector2( otemp + ( ( props.Inside.Type != SillType.None ) ? props.Inside.ExtendDepth : 0 ), 1.0 - ( double )sketchSill.Height / ( double )sketchSill.Width ) );
			opoints.Add( new Vector2( opoints[0].x + wallWidth, opoints[0].y ) );
			// The wall's top edge is fixed at 0.25, which is also where the window and the sills
			// sit.
			opoints.Add( new Vector2( opoints[1].x, 0.25 ) );
			opoints.Add( new Vector2( opoints[0].x, 0.25 ) );

			Poly2 ohpoly2 = new Poly2( opoints );
			SketchPolygon ohsketch = new SketchPolygon( sketchSill, ohpoly2 );
			ohsketch.Filling.FillStyle = FillStyle.HatchPattern;
			ohsketch.Filling.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightDownwardDiagonal;
			sketchSill.AddPrimitive( ohsketch );

			// Create the window rectangle
			Vector2List owpoly2 = new Vector2List();
			// The window is 0.1 wide and centred in the wall: x0 + 0.1825 - 0.05 = x0 + 0.1325.
			double ovWinWidth = 0.1;
			double oWinX = opoints[0].x + wallWidth / 2.0 - ovWinWidth / 2.0;
			owpoly2.Add( new Vector2( oWinX, opoints[2].y ) );
			owpoly2.Add( new Vector2( oWinX + ovWinWidth, owpoly2[0].y ) );
			// The window rises from the wall top to WorldWidth scaled by the control's
			// height-to-width ratio.
			owpoly2.Add( new Vector2( owpoly2[1].x, sketchSill.WorldWidth * sketchSill.Height / sketchSill.Width ) );
			owpoly2.Add( new Vector2( owpoly2[0].x, sketchSill.WorldWidth * sketchSill.Height / sketchSill.Width ) );

			ohpoly2 = new Poly2( owpoly2 );
			SketchPolygon owsketch = new SketchPolygon( sketchSill, ohpoly2 );
			owsketch.Filling.FillStyle = FillStyle.Solid;
			owsketch.Filling.FillColor = Color.Gray;
			owsketch.ImageTiled = true;
			sketchSill.AddPrimitive( owsketch );

			// Outside is drawn before inside; each call skips a side of type None.
			SketchSillThickness( owpoly2, opoints, true, props.Outside );
			SketchSillThickness( owpoly2, opoints, false, props.Inside );
		}

		// ---------------------------------------------------------------------------
		private void SketchSillThickness( Vector2List poly, Vector2List opoints, bool isoutside, SillData data )
		{
			if ( data.Type == SillType.None ) return;

			// This old thickness is the profile thickness.
			double othickness;

			if ( isoutside )
			{
				// Outside profile thickness runs from the window's right edge to the wall's outer
				// face, inside from the wall's inner face to the window's left edge; both come to
				// 0.1325 with the fixed sizes above.
				othickness = opoints[1].x - poly[1].x;
			}
			else
			{
				othickness = poly[0].x - opoints[0].x;
			}

			// CreateProfile builds the sill's 3D cross-section from this thickness.
			Poly3 oprofile3 = data.CreateProfile( othickness );

			if ( isoutside )
			{
				// Only the outside profile is turned by PI about the X axis before it is
				// flattened, mirroring it relative to the inside one.
				oprofile3.Rotate( Vector3.zeroVector, Vector3.unitX, Math.PI );
			}
			Poly2 opoly2 = new Poly2( oprofile3 );
			if ( !isoutside )
			{
				opoly2.Rotate(Math.PI / 2.0);
			}
			else
			{
				opoly2.Rotate(Math.PI / 2.0);
			}

			// Anchored at the window's right edge for outside or its left edge for inside, at the
			// wall-top height.
			opoly2.Translate( poly[( isoutside == true ) ? 1 : 0].x, poly[1].y );

			Poly2 ohpoly2 = new Poly2( opoly2 );
			SketchPolygon sillProfileTickness = new SketchPolygon( sketchSill, ohpoly2 );
			sillProfileTickness.Filling.FillStyle = FillStyle.Solid;
			// The side being edited is filled red, the other light blue.
			sillProfileTickness.Filling.FillColor = ( m_Data == data ) ? Color.Red : Color.LightBlue;
			sillProfileTickness.ImageTiled = true;

			if ( data.Type == SillType.LintelBelow )
			{
				// LintelBelow profiles get a 2-pixel outline, red when selected.
				sillProfileTickness.LineProps.Width = 2f;
				if ( m_Data == data )
					sillProfileTickness.LineProps.LineColor = Color.Red;
			}

			// Passes the combo box and this side's index (0 outside, 1 inside), matching the
			// combo's item order.
			sketchSill.AddPrimitive( sillProfileTickness, cboSelectSill, ( isoutside == true ) ? 0 : 1 );

			// Show angle measurement upon request.
			if ( m_Data == data )
			{
				// Angle marker height is the profile's Y extent, minus Thickness for LintelBelow;
				// it is drawn only for the selected side.
				double y = opoly2.GetPointMax( AxisType.Y ).y - opoly2.GetPointMin( AxisType.Y ).y;

				if ( data.Type == SillType.LintelBelow )
				{
					y -= data.Thickness;
				}

				Vector2 opoint = ( isoutside == true ) ? new Vector2( poly[1].x, poly[0].y + y ) : new Vector2( poly[0].x, poly[0].y + y );
				// The angle is negated and the offset and direction mirrored so the marker opens
				// toward the sill's own side.
				SketchMeasureAngle osangle = new SketchMeasureAngle( sketchSill, opoint, -data.Angle );
				osangle.Offset = ( isoutside == true ) ? new Vector2( 5, -5 ) : new Vector2( -5, -5 );
				osangle.Alignment = AngleAlignment.BottomLeft;
				osangle.Direction = ( isoutside == true ) ? MoveDirection.Left : MoveDirection.Right;
				// The marker is passed edtAngle alongside it.
				sketchSill.AddPrimitive( osangle, edtAngle );
			}
		}

		// ===========================================================================
		private void OnComboBoxSelectionChanged( object sender, EventArgs e )
		{
			// Switch the visible sill data between inside and outside.
			SillProperties props = this.Data as SillProperties;
			if ( props == null )
			{
				return;
			}

			// Repoints the edited side and reloads; if a load is already running, the guard makes
			// the reload return Unknown, but m_Data has still changed.
			m_Data = ( cboSelectSill.SelectedIndex == 0 ) ? props.Outside : props.Inside;
			UpdateDialogData( false ); // load whichever data object is now referenced by m_Data
		}
	}
}
