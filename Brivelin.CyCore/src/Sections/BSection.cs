/*
 * Models a section marker on a foil. Its SectionData holds section boxes, and the first box gives
 * the section line and the view direction. In 2D views it draws that line with two filled
 * arrowheads and serves as IChildTextProvider for the BSectionText labels. Insert2DRep works out
 * the label positions and angle that the IChildTextProvider methods later return, so the labels
 * follow the most recent drawing. The object is tied to a section view: GetLinkedView finds it by
 * comparing total section lines, CreateLinkedView opens it, and removal, undo and the custom task
 * close, recreate or activate it.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.V2D;

namespace Brivelin.CyCore.Sections
{
	#region BSection

	/// <summary>
	/// Special section object
	/// </summary>
	[Serializable()]	
	[ClassVersion( 1 )]
	public class BSection : BaseObject, IChildTextProvider, ICustomTaskProvider
	{
		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		/// <param name="doc">Owner document of the object</param>
		/// <param name="sectionData">Section data</param>
		/// <param name="sectionProps">Section properties</param>
		/// <param name="foil">The object's owner foil</param>
		public BSection
		(
			Document				doc,
			SectionData				sectionData,
			SectionProperties		sectionProps,
			BFoil					foil
		)
			:
			base( doc )
		{
			ObjectVersion = 1;

			// The owner foil is kept by guid, not by reference. OnAppliedData resolves it again
			// through the document when the name has to be recomputed. A null foil throws here,
			// before the sectionData check.
			bFoilGuid	= foil.ObjectGuid;

			drawingPriority		= (int) DefaultViewFoilDrawPriority.Section;
			objectViewSpecific	= true;

			if( sectionData == null )
				throw new BaseArgumentNullException( "sectionData" );
			else
				this.sectionData = sectionData;

			// Given properties are cloned only when they were made for BSection. Properties for
			// another type are dropped and default SectionProperties are added in their place.
			if( sectionProps != null )
			{
				// Properties built for another object type are not reused. Only properties whose
				// BaseObjectType is BSection are cloned; anything else is replaced by fresh
				// defaults.
				if( sectionProps.BaseObjectType == typeof( BSection ) )
				{
					objectProps.Add( sectionProps.Clone() as SectionProperties );
				}
				else
					objectProps.Add( new SectionProperties( typeof( BSection ) ) );
			}
			else
				objectProps.Add( new SectionProperties( typeof( BSection ) ) );
			
			// Slot 0 holds the label position at the first arrowhead and slot 1 the position at
			// the reverse arrowhead. Both stay as freshly constructed vectors until Insert2DRep
			// fills them.
			childTextPos	= new Vector3[2];
			childTextPos[1]	= new Vector3();
			childTextPos[0]	= new Vector3();

			// UniqueObjectName reads Props.DisplayFormat, so it must run after the properties
			// above have been added.
			Props.ObjectName = UniqueObjectName( foil );
		}
		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="source">source</param>
		public BSection( BSection source )
			:
			base( source )
		{
			// The section data is cloned, so the copy can be changed without touching the source's
			// boxes.
			sectionData			= source.sectionData.Clone() as SectionData;
			objectViewSpecific	= true;

			childTextAngle		= source.childTextAngle;
			bFoilGuid			= source.bFoilGuid;

			childTextPos		= new Vector3[2];
			childTextPos[0]		= new Vector3( source.childTextPos[0] );
			childTextPos[1]		= new Vector3( source.childTextPos[1] );
		}
		/// <summary>
		/// Special constructor for serialization
		/// </summary>
		/// <param name="info">serialization info</param>
		/// <param name="context">streaming context</param>
		protected BSection( SerializationInfo info, StreamingContext context )
			:
			base( info, context )
		{
			sectionData		= info.GetValue( "SectionData",		typeof( SectionData ) ) as SectionData;

			objectViewSpecific = true;
		
			// Streams written before version 1 carry no FoilGuid, so bFoilGuid keeps its default
			// value for them.
			if( ObjectVersion >= 1 )
			{
				bFoilGuid		= (Guid) info.GetValue( "FoilGuid", typeof( System.Guid ) );
			}

			// Label positions and angle are not part of the stream. They stay fresh vectors and 0
			// until the next Insert2DRep.
			childTextPos		= new Vector3[2];
			childTextPos[1]		= new Vector3();
			childTextPos[0]		= new Vector3();
		}
		#endregion

		#region IBaseObject Members
		/// <summary>
		/// Determines whether the object is mutable. 
		/// </summary>
		/// <param name="modification">the modification type</param>
		/// <returns>
		/// Modifcation "Delete" only is allowed.
		/// </returns>
		public override bool IsMutableBy( Modifications modification )
		{
			if( modification == Modifications.Delete )
				return true;
			else
				return false;
		}
		/// <summary>
		/// Updates modified status
		/// </summary>
		/// <param name="eventArgs">Modified event arguments</param>
		public override void UpdateModified( BaseObjectEventArgs eventArgs )
		{
			// Removal from the document, directly or through undo, closes the matching section
			// view. Undoing the removal reopens one through CreateLinkedView.
			if( eventArgs.Description == BaseObjectEventDescription.ObjectDocRemoved ||
					eventArgs.Description == BaseObjectEventDescription.ObjectUndoRemoved )
			{
				IView	view	= GetLinkedView();
				
				DocumentManager	docManager	= Application.DocManager as DocumentManager;
				
				if( view != null && docManager != null )
				{
					docManager.CloseView( view );
				}
			}
			else if( eventArgs.Description == BaseObjectEventDescription.ObjectUndoInserted )
			{
				CreateLinkedView();
			}
		}
		#endregion

		#region Graphical Representatation
		/// <summary>
		/// Inserts the 2D representation of the object into the view manager.
		/// </summary>
		/// <param name="viewMan">The viewManager</param>
		public override void Insert2DRep( ViewMan2D viewMan )
		{
			// Don't get representation in section view itself.
			if( viewMan is ViewManSection )
				return;

			// Drawing is skipped in section views. Elsewhere only SectionBoxes[0] is drawn, even
			// if the data holds more boxes.
			if( sectionData == null )
				throw new BaseNullReferenceException( "SectionData" );

			// If the first properties entry is not SectionProperties, default properties supply
			// the symbol colour for the arrowheads.
			SectionProperties sectionProps	= objectProps[0] as SectionProperties;
			
			if( sectionProps == null )
				sectionProps	= new SectionProperties( typeof( BSection ) );

			SectionBox sBox	= sectionData.SectionBoxes[0];
			
			Vector3 sectionLineStart	= sBox.LineStart;
			Vector3 sectionLineEnd		= sectionLineStart + sBox.LineDirection;
			
			Vector3 viewDirLineStart	= sectionLineStart + sBox.ViewDirection;
			Vector3 viewDirLineEnd		= sectionLineEnd + sBox.ViewDirection;


			// The section line itself is the only line that is both visible and selectable.
			Line2 l0	= new Line2( new Vector2( viewMan.WCtoViewManC( sectionLineStart ) ), new Vector2( viewMan.WCtoViewManC( sectionLineEnd ) ) );

			V2DLine	sectionLineV2DL	= new V2DLine( l0, Props.Line2DProps.LineProps, 
										V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable );

			viewMan.InsertV2DObject( this, sectionLineV2DL );
			
			// The view-direction line and the two connecting lines close the rectangle of the
			// section box. They carry DrawSelectedOnly, so they appear only while the section is
			// selected.
			Line2 l1	= new Line2( new Vector2( viewMan.WCtoViewManC( viewDirLineStart ) ), new Vector2( viewMan.WCtoViewManC( viewDirLineEnd ) ) );

			V2DLine	viewDirLineV2DL	= new V2DLine( l1, Props.Line2DProps.LineProps, 
										V2DObjectBehaviorFlags.Selectable	| V2DObjectBehaviorFlags.DrawSelectedOnly );

			viewMan.InsertV2DObject( this, viewDirLineV2DL );

			Line2 l2	= new Line2( new Vector2( viewMan.WCtoViewManC( sectionLineStart ) ), new Vector2( viewMan.WCtoViewManC( viewDirLineStart ) ) );

			V2DLine	line2V2DL	= new V2DLine( l2, Props.Line2DProps.LineProps, 
										V2DObjectBehaviorFlags.Selectable	| V2DObjectBehaviorFlags.DrawSelectedOnly );

			viewMan.InsertV2DObject( this, line2V2DL );

			Line2 l3	= new Line2( new Vector2( viewMan.WCtoViewManC( sectionLineEnd ) ), new Vector2( viewMan.WCtoViewManC( viewDirLineEnd ) ) );

			V2DLine	line3V2DL	= new V2DLine( l3, Props.Line2DProps.LineProps, 
										V2DObjectBehaviorFlags.Selectable	| V2DObjectBehaviorFlags.DrawSelectedOnly );

			viewMan.InsertV2DObject( this, line3V2DL );

			// Arrow
			LineProperties arrowLineProp	= new LineProperties();

			arrowLineProp.LineColor			= sectionProps.SymbolColor;

			FillProperties arrowFillProp	= new FillProperties();

			arrowFillProp.FillStyle			= FillStyle.Color_Fill;
			arrowFillProp.FillColor			= sectionProps.SymbolColor;

			// The arrow is built in view-manager coordinates. arrowLine and viewDirLine are unit
			// directions along the projected section line and view direction, rescaled step by
			// step with the Arrow_ constants.
			Vector2 c0	= new Vector2( viewMan.WCtoViewManC( sectionLineStart ) );
			Vector2 p0	= new Vector2( viewMan.WCtoViewManC( sectionLineStart + sBox.LineDirection ) );

			Vector2 arrowLine	= p0 - c0;

			// Rescaling is skipped for a near-zero projected vector (for example, a direction that
			// collapses in this view), because such a vector has no direction to scale.
			if( !Util.NearZero( arrowLine.LengthSquared ) )
				arrowLine.Length	= Arrow_VerticalPosition;

			p0	= new Vector2( viewMan.WCtoViewManC( sectionLineStart + sBox.ViewDirection ) );

			Vector2 viewDirLine	= p0 - c0;

			if( !Util.NearZero( viewDirLine.LengthSquared ) )
				viewDirLine.Length	= Arrow_VerticalPosition;
			
			//Define the vertices of the poly-line:
			c0.Add( arrowLine );
			// c0 is the base corner: the line start shifted 0.05 along the line and 0.05 along the
			// view direction.
			c0.Add( viewDirLine );

			if( !Util.NearZero( arrowLine.LengthSquared ) )
				arrowLine.Length = Arrow_Width;
			
			// c1 is the other base corner, 0.2 further along the line. c2 is the tip: back 0.1 to
			// the base midpoint, then 0.2 along the view direction.
			Vector2 c1	= c0 + arrowLine;

			if( !Util.NearZero( arrowLine.LengthSquared ) )
				arrowLine.Length = Arrow_Width / 2d;

			if( !Util.NearZero( viewDirLine.LengthSquared ) )
				viewDirLine.Length = Arrow_Length;

			Vector2 c2	= c1 - arrowLine;
			c2.Add( viewDirLine );

			Poly2Ex	arrowPoly2D	= new Poly2Ex();

			Poly2	contour		= new Poly2();

			contour.Points.Add( c0 );
			contour.Points.Add( c1 );
			contour.Points.Add( c2 );

			contour.Closed		= true;

			arrowPoly2D.AddContour( contour );

			V2DPolygon	arrowHeadV2DPoly = new V2DPolygon( arrowPoly2D, arrowFillProp, arrowLineProp, 
												V2DObjectBehaviorFlags.Visible	| V2DObjectBehaviorFlags.Selectable );

			viewMan.InsertV2DObject( this, arrowHeadV2DPoly );

			// Store arrowhead position vectors as children text positions. No textalignment required as text is vertical
			childTextPos[0].x	= c2.x;
			// The first label sits at the tip of the first arrowhead.
			childTextPos[0].y	= c2.y;

			double length		= sBox.LineDirection.Length;

			// The shift for the reverse arrowhead is the world length of LineDirection minus half
			// the arrow width and the arrow length. For a length of 5 this gives 5 - 0.1 - 0.2 =
			// 4.7.
			length	= length - Arrow_Width / 2d - Arrow_Length;

			if( !Util.NearZero( arrowLine.LengthSquared ) )
				arrowLine.Length = length;

			Poly2Ex	reverseArrowPoly2D	= new Poly2Ex();

			Poly2	reverseContour		= new Poly2();

			reverseContour.CopyValuesFrom( contour );

			// The three corners are moved along the line by that shift. With a near-zero projected
			// line they stay where the copied contour put them.
			if( !Util.NearZero( arrowLine.LengthSquared ) )
			{
				reverseContour.Points[0].Add( arrowLine );
				reverseContour.Points[1].Add( arrowLine );
				reverseContour.Points[2].Add( arrowLine );
			}

			reverseContour.Closed = true;

			reverseArrowPoly2D.AddContour( reverseContour );

			childTextPos[1].x	= reverseContour.Points[2].x;
			childTextPos[1].y	= reverseContour.Points[2].y;

			V2DPolygon	reverseArrowHeadV2DPoly = new V2DPolygon( reverseArrowPoly2D, arrowFillProp, arrowLineProp, 
																V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable );

			viewMan.InsertV2DObject( this, reverseArrowHeadV2DPoly );

			// Rotating the view-direction angle back by a quarter turn gives the text angle,
			// measured along the section line. GetAutoAngle and GetAutoVAlign correct it later.
			childTextAngle	= sBox.ViewDirection.Angle - (Math.PI / 2d);
		}
		/// <summary>
		/// Gets the 3D poly which represents the object in space.
		/// </summary>
		/// <param name="viewMan">viewManager to which the manipulation will be submitted to</param>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}
		/// <summary>
		/// Gets the polygon which represents the object in view context.
		/// </summary>
		/// <param name="viewMan">viewManager</param>
		/// <returns></returns>
		public override Poly2 GetPoly2D( ViewMan2D viewMan )
		{
			// Only the top view gets a two-point outline along the first box's section line. Other
			// views use the base outline.
			if( viewMan is ViewManTopView)
			{
				SectionBox	sBox	= sectionData.SectionBoxes[0];

				Vector3 lineStart	= sBox.LineStart;
				Vector3 lineEnd		= lineStart + sBox.LineDirection;
				
				Poly2 modelPoly2D	= new Poly2();

				modelPoly2D.Points.Add( new Vector2( viewMan.WCtoViewManC( lineStart ) ) );
				modelPoly2D.Points.Add( new Vector2( viewMan.WCtoViewManC( lineEnd ) ) );
				
				return modelPoly2D;
			}
			else
				return base.GetPoly2D (viewMan);
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Clone 
		/// </summary>
		/// <returns>Section with new guid</returns>
		public override object Clone()
		{
			BSection sec	= new BSection( this );

			// Clone gives the copy a fresh guid, whereas CloneUndo returns the copy constructor's
			// result unchanged.
			sec.objectGuid	= Guid.NewGuid();

			return sec;
		}

		public override object CloneUndo()
		{
			return new BSection( this );
		}
		#endregion


		#region IBaseObject Members

		public override string GetTypeName( TypeNameCase nameCase )
		{
			if( nameCase == TypeNameCase.SingularName )
				return( ResourceHelper.GetString( "strSectionSingular" ) );
			else
				return( base.GetTypeName( nameCase ) );
		}

		#endregion

		#region EventHandlers
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData (eventArgs);

			// The name is recomputed against the owner foil found by guid. If the lookup yields no
			// BFoil, UniqueObjectName returns the starting value unchecked.
			Props.ObjectName = UniqueObjectName( this.Document.FindBaseObjectByGuid( bFoilGuid ) as BFoil );
		}
		#endregion

		#region ICustomTaskProvider Members
		/// <summary>
		/// Adds custom tasks in the way as the client wants to.
		/// </summary>
		/// <param name="customTasks">The list, custom tasks should be added to.</param>
		/// <returns>True if tasks were added to the list, other way false.</returns>
		public virtual bool AddCustomTasks( CustomTaskList customTasks )
		{
			if( customTasks == null )
				throw new BaseArgumentNullException( "customTasks" );

			ViewMan viewMan = Application.ActiveViewMan;
			// A task is offered only while a 2D view manager is active. Its label depends on
			// whether a matching section view exists yet.
			if( viewMan != null && viewMan is ViewMan2D )
			{
				IView view = GetLinkedView();

				string taskName = view != null ? ResourceHelper.GetString( "strSectionViewActivate" ) : ResourceHelper.GetString( "strSectionViewCreate" );

				customTasks.Add( new CustomTask( taskName, new EventHandler( OnCustomTask ), Shortcut.None ) );

				return true;
			}

			return false;
		}
		#endregion

		#region ISerializable Members
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Version 1 is written so that the deserializing constructor reads FoilGuid.
			ObjectVersion	= 1;

			base.GetObjectData( info, context );

			info.AddValue( "SectionData",	sectionData );
			info.AddValue( "FoilGuid",		bFoilGuid );
		}
		#endregion

		#region Properties
		/// <summary>
		/// Access to the properties
		/// </summary>
		public SectionProperties Props
		{
			get
			{
				// The properties are looked up by type, not by position, unlike the objectProps[0]
				// access in Insert2DRep.
				return Properties.GetTypedObject( typeof( SectionProperties ) ) as SectionProperties;
			}
		}
		#endregion

		#region IChildTextProvider Members

		public string GetAutoText( int childTextIndex )
		{
			// Both labels get the same text, because the index is ignored.
			return Props.ObjectName;
		}

		public Vector3 GetAutoPosition( int childTextIndex )
		{
			// Only indexes 0 and 1 exist. Any other index throws IndexOutOfRangeException.
			return childTextPos[ childTextIndex ];
		}

		public double GetAutoAngle( int childTextIndex )
		{
			double	angle	= childTextAngle;

			// The angle is turned by half a turn when it lies below -π/2, or is near π/2, or lies
			// above π/2. For example, -2.0 becomes -2.0 + 3.1416 = 1.1416.
			if( angle < -Util.PI_DIV_2 || Util.NearEqual( angle, Util.PI_DIV_2 ) )
				angle += Math.PI;
			else if( angle > Util.PI_DIV_2 )
				angle -= Math.PI;

			return angle;
		}

		public HAlignment GetAutoHAlign( int childTextIndex )
		{
			return HAlignment.Center;
		}

		public VAlignment GetAutoVAlign( int childTextIndex )
		{
			double			angle	= -childTextAngle;

			// The check uses the negated angle. For a childTextAngle of 0 the negated angle is 0,
			// which lies inside (-π/2, π/2), so the result is Bottom. Outside that range, or near
			// -π/2, the result is Top.
			if( angle < -Util.PI_DIV_2 || Util.NearEqual( angle, -Util.PI_DIV_2 ) || angle > Util.PI_DIV_2 )
				return VAlignment.Top;
			else
				return VAlignment.Bottom;
		}
		#endregion
		#region Private Overrideable Methods
		/// <summary>
		/// Activates the linked section view or creates it if it doesn't exist.
		/// </summary>
		/// <param name="sender">Sender of event.</param>
		/// <param name="e">Event arguments.</param>
		private void OnCustomTask(object sender, EventArgs e)
		{
			IView view = GetLinkedView();
			if( view != null )
			{
				// An existing view is brought to the front if it is visible, or shown again if it
				// is hidden. A new one is created only when no match exists.
				if( view.ViewMap.ViewForm.Visible )
					view.ViewMap.ViewForm.BringToFront();
				else
					view.ViewMap.ViewForm.Show();
			}
			else
				CreateLinkedView();
		}
		#endregion

		#region (Non-Overrideable) Private Methods
		/// <summary>
		/// In numeric mode the counter starts as the character with code 1 and is written as the
		/// integer "1". In letter mode it starts at 'A' and is written as the character.
		/// </summary>
		private string UniqueObjectName( BFoil foil )
		{
			char number				= (char) 1;

			if( Props.DisplayFormat == SectionDisplayFormat.Letter )
				number	= 'A';

			if( foil != null )
			{
				// The candidate is raised and all other sections are checked again until no
				// other section uses it. The upper bound of 92 caps the counter.
				bool used = true;
				// Each match raises the candidate and restarts the scan of the foil. With sections
				// named "A" and "B", the scans give B, then C, then no match, so the result is
				// "C". At 92 the loop stops and returns that value without a further check.
				while( used && number < 92 )
				{
					used = false;
					foreach( BaseObject obj in foil.BaseObjectList )
					{
						BSection aSection = obj as BSection;
						
						if( aSection != null && aSection != this )
						{
							// The candidate is formatted in this section's display format,
							// whatever format the other section uses.
							string candidate = Props.DisplayFormat == SectionDisplayFormat.Letter ? number.ToString() : ((int) number).ToString();

							if( aSection.Props.ObjectName == candidate )
							{
								used = true;
								number++;
								break;
							}
						}
					}
				}
			}
			
			if( Props.DisplayFormat == SectionDisplayFormat.Letter )
				return number.ToString();
			else
				return ((int) number).ToString();
		}
		/// <summary>
		/// The match is made by geometry: the first section view manager whose total section line
		/// NearEquals this one wins, so another section with the same line finds the same view.
		/// </summary>
		private IView GetLinkedView()
		{
			if( sectionData == null || sectionData.TotalSectionLine == null )
				return null;
			
			ViewManSection	viewMan	= null;

			foreach( ViewMan vM in objectDocument.ViewManContainer )
			{
				viewMan	= vM as ViewManSection;

				if( viewMan != null )
				{
					// View managers without usable section data are skipped. viewMan is reset so
					// that a failed last candidate does not count as a match.
					if( viewMan.SectionData == null || viewMan.SectionData.TotalSectionLine == null )
						viewMan	= null;
					else if( sectionData.TotalSectionLine.NearEqual( viewMan.SectionData.TotalSectionLine ) )
						break;
					else
						viewMan	= null;
				}
			}
			if( viewMan != null )
				return viewMan.View;
			else
				return null;
		}
		/// <summary>
		/// Nothing is created if the section data yields no transformation.
		/// </summary>
		private void CreateLinkedView()
		{
			Matrix4 mat = sectionData.CreateViewTranformation();
			
			if( mat == null )
				return;

			ViewMan2D viewMan	= new ViewManSection( objectDocument, mat, sectionData );
			
			IView view			= Application.CreateView( objectDocument, viewMan, objectFoil, false );

			if( view != null )
			{
				BView2D bView	= view.ViewMap.ViewFoil as BView2D;
				
				if( bView != null )
				{
					StringBuilder nameBuilder = new StringBuilder( ResourceHelper.GetString( "strSectionSingular" ) );
					nameBuilder.Append( " " );

					// The view title is the singular type name followed by both label texts. Since
					// GetAutoText ignores the index, an object named "A" gives the type name plus
					// " A-A".
					nameBuilder.Append( ((IChildTextProvider) this).GetAutoText( 0 ) );
					nameBuilder.Append( "-" );
					nameBuilder.Append( ((IChildTextProvider) this).GetAutoText( 1 ) );
					
					bView.ViewProps.ObjectName = nameBuilder.ToString();
					// FireAppliedData is called after the rename so that listeners see the new
					// view name.
					bView.FireAppliedData( null );
				}

				ViewMapGeo viewMapGeo	= view.ViewMap as ViewMapGeo;

				if( viewMapGeo != null )
					viewMapGeo.ShowAll();
			}
		}
		#endregion

		#region Private constants/Enums
        private enum SectionText
        {
            DefaultLeft,
            DefaultRight
        }

        /// <summary>
        /// Arrow sizes and offsets are in view-manager coordinates, because they scale vectors that
        /// come from WCtoViewManC.
        /// </summary>
        private const double Arrow_Width = 0.2;
        private const double Arrow_Length = 0.2;
        private const double Arrow_VerticalPosition = 0.05;
		#endregion

		#region User/Persistent Data
		protected SectionData		sectionData;
		/// <summary>
		/// Guid to the owner foil
		/// </summary>
		private Guid				bFoilGuid;
		private Vector3[]			childTextPos;
		/// <summary>
		/// Set by Insert2DRep as the view-direction angle minus π/2.
		/// </summary>
		private double				childTextAngle;
		#endregion
	}
	#endregion

	#region BSectionText
	/// <summary>
	/// Text for sections. Used to model the indizies of sections.
	/// </summary>
	[Serializable()]	
	public class BSectionText : BChildText
	{
		public BSectionText
		(
			Document								doc,
			BaseObject								parentObject,
			IView									view,
			TextProperties							properties,
			int										childTextIndex
		)
			:
			base( doc, parentObject, view, properties, true, typeof( BSectionText ), 0, childTextIndex )
		{
			// Labels share the section's drawing priority and, like the section, are
			// view-specific.
			drawingPriority		= (int) DefaultViewFoilDrawPriority.Section;
			IsViewSpecific		= true;
		}
		public BSectionText( BSectionText source )
			:
			base( source )
		{
		}
		protected BSectionText
		( 
			SerializationInfo						info,
			StreamingContext						context
		)
			:
			base( info, context )
		{
		}
		public override object Clone()
		{
			BSectionText clone	= new BSectionText( this );
			// As with BSection, Clone assigns a fresh guid and CloneUndo keeps the copy as built.
			clone.objectGuid	= Guid.NewGuid();

			return clone;
		}
		public override object CloneUndo()
		{
			return new BSectionText( this );
		}

		public override string GetTypeName( TypeNameCase nameCase )
		{
			switch( nameCase )
			{
				case TypeNameCase.SingularName:
					return( ResourceHelper.GetString( "strSectionTextSingular" ) );
				case TypeNameCase.PluralName:
					return( ResourceHelper.GetString( "strSectionTextPlural" ) );
				case TypeNameCase.Genitive:
					return( ResourceHelper.GetString( "strSectionTextGenitive" ) );
				default:
                    return base.GetTypeName(nameCase);
			}
		}
	}
	#endregion
}
