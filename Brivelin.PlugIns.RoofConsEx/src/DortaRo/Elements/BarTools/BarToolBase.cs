/*
 * Base for interactive tools that turn clicked points into a bar element. The axis P1–P2 is
 * converted by GetBarMatrix into a placement matrix, and InsertBar then shows a property dialog
 * and inserts a cloned element. Placement options (lateral anchor at begin and end, height anchor,
 * canting about the long axis) are static. They are therefore shared by every instance and kept
 * between tool runs; the keys Q, E, W, U and Z cycle them once a point exists. Derived tools must
 * override NewBarElement. SetPlumbDirection and SetPlumbPoints use refEdge and clickStep to keep
 * points perpendicular to a reference edge.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;


using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PlugIns.RoofConsEx;
using Brivelin.CyGUI.Base;
using DortaRo.Common.Tools;
using DortaRo.Elements.BarElements;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct;

namespace DortaRo.Elements.BarTools
{
    /// <summary>
    /// Bar tools.
    /// </summary>
	public class BarToolBase : CadTool3dUniversal
    {
        /// <summary>
        /// Static, so a height anchor chosen in one tool carries over to the next tool created.
        /// </summary>
        protected static  ePlacePosHeightTyp mPlacePosHeight = ePlacePosHeightTyp.bottom;
		protected static ePlacePosTyp mPlacePosBegin = ePlacePosTyp.center;
		protected static ePlacePosTyp mPlacePosEnd = ePlacePosTyp.center;
		protected static double mRotationX = 0;
        /// <summary>
        /// Unit-length perpendicular to the reference edge in world space, set by SetPlumbDirection
        /// and used to push snapped points off the edge.
        /// </summary>
        private Brivelin.CyMath.Vector3 plumbDirection;
        /// <param name="foil">
        /// BFoil.
        /// </param>
        public BarToolBase(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode exclusiveMode, BarBaseProperties barProps) :
        base(doc, foil, undoText, cursor, exclusiveMode, default(Brivelin.CyCore.Tools.ToolPolygon.PolyType)) 
		{
			mProperties = barProps;

			// Properties of any other type give null here, and the default below replaces them.
			this.mBarProps = mProperties as BarBaseProperties;

			if ( mBarProps==null ) 
			{
				// Fallback properties are created so the cross-section reads below never see null.
				mBarProps = new BarBaseProperties(typeof(BarBaseElement), 0, true);
			}

			this.CrossSectionWidth  = mBarProps.Width;
			this.CrossSectionHeight = mBarProps.Height;
		}		
		protected override bool SetReferencePlane(Vector3 point)
		{
			bool b = base.SetReferencePlane(point);

			if ( b ) 
			{
				// The parent is looked up only when the base accepted the plane, so a failed
				// attempt keeps the previous parent.
				mAecParent = FindParent();
			}

			return b;
		}			
		/// <summary>
		/// Computes plumbDirection, a unit vector perpendicular to the reference edge in the plane's
		/// XY, transformed back to world space. On any failure the edge is dropped and the click
		/// sequence restarts at step 1.
		/// </summary>
		protected void SetPlumbDirection()
		{
            try
            {
                // Get PlumbDir
                // ------------ 
                Brivelin.CyMath.Vector3 localP1 = ReferenceplaneMatrixInvers.MultPoint(refEdge.p1);
                Brivelin.CyMath.Vector3 localP2 = ReferenceplaneMatrixInvers.MultPoint(refEdge.p2);
                Brivelin.CyMath.Vector3 localDir = localP2 - localP1;
                System.Diagnostics.Trace.WriteLine("LocalDir: " + localDir.ToString());
                // Rotating (x, y) to (-y, x) turns the local edge direction 90° within the plane.
                // For example, (1, 0) becomes (0, 1).
                Brivelin.CyMath.Vector3 locDir = Vector3.Normalize(new Brivelin.CyMath.Vector3(-localDir.y, localDir.x, 0));
                plumbDirection = ReferenceplaneMatrix.MultNormalNotNormalize(locDir);
            }
            catch
            {
                refEdge = null;
                clickStep = 1;
                return;
            }
        }
        protected virtual bool SetPlumbPoints()
        {
            try
            {
                if (refEdge != null)
                {
                    // Das zweite Mal geklickt!
                    if (clickStep == 2)
                    {
                        // At step 2, P1 becomes the foot of the perpendicular from the cursor onto
                        // the edge, and P3 the cursor itself.
                        Brivelin.CyMath.Vector3 p = CadTool3dUniversal.PerpendicularPoint(refEdge.p1, refEdge.p2, targetPoint);
                        if (p != null)
                        {
                            // A target closer than plumbSnapDistance to the edge is pushed out by
                            // plumbSnapDistance along plumbDirection, so the perpendicular never has
                            // zero length; with plumbSnapDistance = 0.01 the point
                            // ends 0.01 off the edge.
                            if ( p.GetDistanceTo(targetPoint) < plumbSnapDistance ) {
                                targetPoint.CopyValuesFrom(p + plumbDirection*plumbSnapDistance);
                            }
                            // Nochmal für den 2D-Pfad
                            P1 = new Vector3(p);
                            P3 = new Vector3(targetPoint);
                        }
                        else
                        {
                            // If no foot is found, the edge start stands in for the foot.
                            P1 = new Vector3(refEdge.p1);
                            P3 = new Vector3(targetPoint);
                        }

                    }
                    else
                    {
                        if (clickStep == 3)
                        {
                            Brivelin.CyMath.Vector3 pn1 = CadTool3dUniversal.PerpendicularPoint(refEdge.p1, refEdge.p2, targetPoint);
                            Brivelin.CyMath.Vector3 pn2 = CadTool3dUniversal.PerpendicularPoint(refEdge.p1, refEdge.p2, P3);
                            if (pn1 != null && pn2 != null)
                            {
                                // dif is how far the step-2 point lies off the edge. Sliding the
                                // cursor's foot by dif keeps that distance: for an edge on the x
                                // axis with P3 = (2,3,0) and cursor (5,1,0), target becomes
                                // (5,3,0).
                                Brivelin.CyMath.Vector3 dif = P3 - pn2;
                                P1 = pn1;
                                targetPoint = pn1 + dif;
                            }
                            else
                            {
                                P3 = new Vector3(refEdge.p1);
                            }
                        }
                        else
                        {
                            if (clickStep > 3)
                            {
                                // From step 4 on, the point is taken as the free end with no edge
                                // constraint.
                                P2 = new Vector3(targetPoint);
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(this, ex.StackTrace, Brivelin.PrilaZo.LoggingType.eError);
                // false tells the caller the plumb points are not valid for this move.
                return false;
            }
        }

		/// <summary>
		/// Each call advances the height anchor one step, bottom → center → top → bottom; any other
		/// value returns to bottom.
		/// </summary>
		protected bool MoveZ()
		{
			switch ( mPlacePosHeight ) 
			{
				case ePlacePosHeightTyp.bottom:				
					mPlacePosHeight = ePlacePosHeightTyp.center;
					break;
				case ePlacePosHeightTyp.center:
					mPlacePosHeight = ePlacePosHeightTyp.top;
					break;
				case ePlacePosHeightTyp.top:				
				default:
					mPlacePosHeight = ePlacePosHeightTyp.bottom;
					break;
			}

			return true;
		}
		/// <summary>
		/// Advances the anchor to the next enum value by integer order, wrapping from right back to
		/// left.
		/// </summary>
		protected bool ChangePlacePoint( ref ePlacePosTyp placePoint ) 
		{
			if (placePoint==ePlacePosTyp.right) {
				placePoint = ePlacePosTyp.left;
			} else {
				int i = (int)placePoint;
				i++;
				placePoint = (ePlacePosTyp)i;
			}
			return true;

		}		
		/// <summary>
		/// Adds the angle in degrees to the static cant, in radians. With 90° steps the value runs
		/// 0, 1.571, 3.142, 4.712, 6.283; the last exceeds 6.28004, so the fourth press returns it
		/// to 0.
		/// </summary>
		protected bool Canting( double dAngleGRAD ) 
		{
			mRotationX += dAngleGRAD*System.Math.PI/180.0;
			if (mRotationX>6.280043714525997) {
				mRotationX = 0.0;
			}
			return true;
		}
		protected virtual AECElement InsertBar(bool lenXEditable, BasePropertiesCollList propsExList)
		{
			// The matrix is built before the dialog so the element can be created at its preview
			// position.
			Line3 axis = new Line3( P1, P2 );
			Matrix34 m  = GetBarMatrix( axis );

			// The tool's properties are copied so the dialog edits this bar's copy, not the shared
			// defaults.
			BarBaseProperties currProps = new BarBaseProperties( this.mBarProps );
			currProps.lenXEditable = lenXEditable;

			currProps.AxisPosture = eAxisPosture.alignment;
			// Derived tools supply the element; a null result skips the dialog, and the method
			// returns null.
			BarBaseElement lastele = NewBarElement( m, currProps );
			if ( lastele != null ) 
            {               
                if (propsExList != null && propsExList.Count > 0)
                {
                    for (int i = 0; i < propsExList.Count; i++)
                    {
                        // Each extra property set is cloned so the element does not share
                        // instances with the caller's list.
                        lastele.Properties.Add(propsExList[i].Clone() as Brivelin.CyCore.BaseProperties);
                    }
                }
                // Links the element back to this tool while the dialog is open.
                lastele.universalTool3D = this;

				if ( lastele.ShowDialog( Brivelin.CyCore.Application.MDIParent as IWin32Window) == DialogResult.OK )
				{
					// Axis and matrix are rebuilt from P1 and P2 after the dialog, so any change
					// made to them while it was open is used.
					axis = new Line3(P1, P2);
					m = GetBarMatrix( axis );

					//---------------------------------------------
					// Clone 
					//---------------------------------------------

					NcAttributeCollection attribute = currProps.Bough.Attributes.Clone();

					lastele = lastele.Clone() as BarBaseElement;


					lastele.Bough.Attributes.CopyValuesFrom( attribute );

					// The bar's geometry is moved from local coordinates into placement space
					// before its solid is built.
					lastele.Bough.TransformCoordinates( true, m );

					lastele.ConstructSolidGeometry();
					OnBeforeInsertToDocument(lastele);
					document.Insert(lastele, foil, this.UndoTextRef);
					OnAfterInsertToDocument(lastele);

					this.ResetElementEdgeBuffer();
					// The inserted element's settings become the tool's defaults, so the next bar
					// starts with the same dimensions.
					mBarProps.CopyValuesFrom( lastele.BarProperties );
					return lastele;
				}
			}
			return null;
		}
        protected virtual BarBaseElement NewBarElement(Brivelin.CyMath.Matrix34 barEleMat, BarBaseProperties currProps)
        {
            // The base throws, so every derived tool that calls InsertBar must override this
            // method.
            throw new Exception("Code is not implement."); 
        }
		public bool DistanceToPlane( double distance )
		{
			// The offset is the plane normal scaled by distance; P1 and the target move together,
			// keeping the axis direction.
			Vector3 v = Referenceplane.Normal*distance;
			P1.Translate( v );
			TargetPoint.Translate( v );
			return true;
		}			
        public static Line3 GetRefEdgeFromRoofSurface(BaseRoofSurface rSurface)
        {
            try
            {
                // The crease is the enclosing parent; a surface without one gives null.
                BaseRoofCrease crease = rSurface.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
                if (crease != null)
                {
                    RoofCreaseProperties creaseProps = crease.BaseProps as RoofCreaseProperties;
                    if (creaseProps == null)
                    {
                        return null;
                    }
                    if (((Brivelin.CyAEC.Elements.Roof.RoofCrease)creaseProps.Data).CreaseReference is CyDormerCreaseTrapezoidal)
                    {
                        // This is a Trapez-Dormer, so we have to take the ReferenceLine 
                        // from CrossPart1 and cut above Surfaces
                        BaseRoofShape shape = crease.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        double zBase = shape.GetLevelZ();
                        // Edge 4 of the surface is the line used here.
                        CyRoofEdge ed = rSurface.RoofSurface.FindEdge(4);

                        Matrix34 mGlobal = crease.GetGlobalMatrix();
                        Matrix34 mGlobalInv = Matrix34.Invert(mGlobal);

                        Line3 refEdge = new Line3(ed, ed.P2);
                        // The points are ordered so that p1 is the lower end of the edge.
                        if (ed.P2.z < ed.z)
                        {
                            refEdge = new Line3(ed.P2, ed);
                        }
                        refEdge.Translate(0, 0, zBase);
                        RayXYZ ax = new RayXYZ(true, refEdge.p1, refEdge.p2);
                        ax = RayXYZ.TransCoordinates(ax, mGlobalInv);
                        // Inside the crease frame, a ray starting at the edge origin is built with
                        // its XY direction turned 90°, then mapped back to world coordinates.
                        RayXYZ sy = new RayXYZ(false, ax.Org, new Vector3(-ax.Dir.y, ax.Dir.x, 0));
                        sy = RayXYZ.TransCoordinates(sy, mGlobal);

                        return new Line3(sy.Org, sy.End);
                    }
                    else
                    {
                        Matrix34 mGlobal = crease.GetGlobalMatrix();
                        // The line length falls back to 1.0 when no section parent gives a
                        // reference-edge length.
                        double l = 1.0;
                        BaseRoofSection section = crease.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;

                        if (section != null)
                        {
                            l = ((Brivelin.CyAEC.Elements.Roof.RoofSection)section.SectionProperties.Data).ReferenceEdge.Length;
                        }
                        // The edge runs from the crease origin along its local X axis for length
                        // l.
                        return new Line3(mGlobal.Origin, mGlobal.MultPointX(l));
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logging.Log( null, ex.StackTrace, Brivelin.PrilaZo.LoggingType.eError); 
                return null;
            }
        }
		public override Matrix34 GetBarMatrix( Line3 axis )
		{
			Matrix34 _ret = null;
			
			if (referencePlane==null) {
				// Without a reference plane, the frame is built from the axis itself, so the local
				// axis lies along that frame.
				ReferenceplaneMatrix = Matrix34.FromTwoPoints( axis.p1, axis.p2);
				ReferenceplaneMatrixInvers = Matrix34.Invert(ReferenceplaneMatrix);
			}

			// Center, and any value other than left or right, gives zero offset; left and right
			// give ∓ half the cross-section width.
			double lenWidthBegin=0;
			double lenWidthEnd=0;
			// Anstellung erkennen!


			switch(mPlacePosBegin) {
				case ePlacePosTyp.left:
					lenWidthBegin = -CrossSectionWidth/2;
					break;
				case ePlacePosTyp.right:
					lenWidthBegin = CrossSectionWidth/2;
					break;
										
			}


			switch(mPlacePosEnd) {
				case ePlacePosTyp.left:
					lenWidthEnd = -CrossSectionWidth/2;
					break;
				case ePlacePosTyp.right:
					lenWidthEnd = CrossSectionWidth/2;
					break;
										
			}
			


			Matrix34 pointMatrix=null; // matrix at point p1
			Vector3 localP1 =ReferenceplaneMatrixInvers.MultPoint( axis.p1);
			Vector3 localP2 =ReferenceplaneMatrixInvers.MultPoint( axis.p2);
			Vector3 localDir = localP2-localP1;

			// Only the horizontal length within the plane counts; an axis along the plane normal
			// skips the lateral adjustment.
			double localLen = Util.Sqrt(localDir.x*localDir.x+localDir.y*localDir.y);


			//---------------------------------------------
			//  Wenn Anstellung
			//---------------------------------------------

			if (localLen>1e-8/*try with points, not with Axislenght*/) {
				// z is dropped so the lateral shift is worked out in the plane and the shifted
				// axis lies in it.
				localP1.z = 0;
				localP2.z = 0;

				double dPhi = 0;

				double widthDiff=0;
				double widthDiffDivAxis = 0;

				// For anchors that differ, the axis is turned by asin((end − begin) / length).
				// Width 0.2, left to right, length 4 gives asin(0.05) ≈ 0.05 rad; ratios of 1 or
				// more are held at ±90°.
				if (mPlacePosBegin!=mPlacePosEnd) {

					widthDiff = lenWidthEnd-lenWidthBegin;


					widthDiffDivAxis = widthDiff/localLen;

					if (Util.Abs(widthDiffDivAxis)<1) {
						dPhi = Util.ASin(widthDiffDivAxis);
					} else {
						dPhi = (widthDiffDivAxis < 0 ? -0.5 : 0.5)*Util.PI; // 90 Grad
					}




				} else {
					widthDiff = lenWidthEnd;
					dPhi = 0;
				}			

				double phiLoc = Util.Atan2(localDir.y, localDir.x);
				Matrix34 mToZeroDir = Matrix34.RotationZ(System.Math.Cos(-phiLoc), System.Math.Sin(-phiLoc));

				double cosPhi = Util.Cos(dPhi);
				double sinPhi = Util.Sin(dPhi);

				// delta moves the start by its offset, and delta2 holds the negated end offset, so
				// subtracting it moves the end. Both left with width 0.2: delta = (0,-0.1,0) and
				// −delta2 = (0,-0.1,0), so the axis shifts parallel.
				Vector3 delta = new Vector3(lenWidthBegin *(-sinPhi), lenWidthBegin *(+cosPhi),0);				
				Vector3 delta2 = new Vector3(-lenWidthEnd*(-sinPhi),-lenWidthEnd *(+cosPhi),0);

				delta  = mToZeroDir.MultNormalNotNormalize(delta);
				delta2 = mToZeroDir.MultNormalNotNormalize(delta2);		


				Line3 adaptedAxis = new Line3( localP1+delta, localP2-delta2);


				 pointMatrix = Matrix34.FromTwoPoints( adaptedAxis.p1, adaptedAxis.p2);		
				// axisLenght holds the adjusted length when there is a lateral shift, otherwise
				// the original axis length.
				axisLenght = adaptedAxis.Length;
			} else {
				pointMatrix = Matrix34.FromTwoPoints( localP1, localP2);		
				axisLenght = axis.Length;
			}
				



			// This step runs only when there is a cant or the height anchor is not bottom.
			if ((Util.Abs(mRotationX)>1e-8) || (mPlacePosHeight!=ePlacePosHeightTyp.bottom))
			{
				// The height shift is half the cross-section height times the anchor's integer
				// enum value.
				double lenWidthHeight = 0.5*CrossSectionHeight*((int)mPlacePosHeight);
			

				Matrix34 TmpDirMatrix = Matrix34.FromTwoPoints( localP1, localP2); // Matrix auf der Längsachse des Trägers!
				Matrix34 TmpDirMatrixInv = Matrix34.Invert(TmpDirMatrix);

				// The axis frame is undone before and reapplied after the shift and the X
				// rotation, so both act about the bar's long axis.
				pointMatrix = pointMatrix*TmpDirMatrixInv;

				pointMatrix = pointMatrix * Matrix34.Translation(0, 0, lenWidthHeight);
				pointMatrix = pointMatrix * Matrix34.RotationX(-mRotationX); // Drehung auf der Längsachse des Trägers!

				pointMatrix = pointMatrix * TmpDirMatrix;
			}

			// The support height is added along local Z, and the reference-plane matrix then
			// carries the result into world space.
			_ret = pointMatrix * Matrix34.Translation( 0, 0, mSuppHeight) * ReferenceplaneMatrix;
            return _ret;
		}
		public override bool ChangeCursorStyle(Keys keyCode) 
		{
			// The return value tells the caller whether the cursor must be redrawn; unlisted keys
			// and V return false.
			bool bUpdateCursor = false;

			Trace.WriteLine("Crtl - " + keyCode.ToString());
			switch(keyCode) 
			{
				case Keys.Q:
					bUpdateCursor = ChangePlacePoint(ref mPlacePosBegin);
					break;	
				case Keys.E:
					bUpdateCursor = ChangePlacePoint(ref mPlacePosEnd);
					break;				
				case Keys.W:
					bUpdateCursor = ChangePlacePoint(ref mPlacePosBegin);
					// W advances the start anchor and copies it to the end, so both ends stay
					// aligned.
					mPlacePosEnd = mPlacePosBegin;
					break;	
				case Keys.U:// Längsachse rotieren 
					bUpdateCursor = Canting(90);
					break;										
				case Keys.Z: // Z
					bUpdateCursor = MoveZ();
					break;			
				case Keys.V: // V
					break;										
			}				


			return bUpdateCursor;			
		}		
		public override void Menu_CancelClick(object sender, EventArgs e)
		{
			UpdateAllViews(ViewUpdateReason.Default);
			document.ToolStack.Pop(Brivelin.CyCore.Tools.Tool.Result.Cancel);
		}
		public override Brivelin.CyCore.Tools.Tool.Result OnKeyDown( object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			// The base result is kept unless Escape was pressed.
			Brivelin.CyCore.Tools.Tool.Result r = base.OnKeyDown( sender, e, viewMap);

			// Escape finishes the tool at once; the placement keys act only once at least one
			// point is placed.
			if ( e.KeyCode == Keys.Escape)
				return Brivelin.CyCore.Tools.Tool.Result.Finish;
			else if ( Count > 0 &&  Count >= 1 &&  ChangeCursorStyle(e.KeyCode))
				ShowCursorInAllViews();

			return r;
		}
        public ePlacePosTyp PlacePosBegin
        {
            // The setter writes the static field, so the change applies to every instance of the
            // tool.
            set { mPlacePosBegin = value; }
            get { return mPlacePosBegin; }
        }
        public ePlacePosTyp PlacePosEnd
        {
            set { mPlacePosEnd = value; }
            get { return mPlacePosEnd; }
        }
        public ePlacePosHeightTyp PlacePosHeight
        {
            set { mPlacePosHeight = value; }
            get { return mPlacePosHeight; }
        }
        public double SuppHeight
        {
            set { mSuppHeight = value; }
            get { return mSuppHeight; }
        }
        /// <summary>
        /// Minimum distance a plumb-constrained target is kept off the reference edge.
        /// </summary>
        private double plumbSnapDistance=0.01; // Snapping distance during perpendicular measurements
        /// <summary>
        /// Lift along the local Z axis, added by GetBarMatrix.
        /// </summary>
        protected double mSuppHeight=0.0;

		protected AECProperties mProperties = null;

		protected BarBaseProperties mBarProps = null;
       
		protected AECElement mAecParent = null;

        /// <summary>
        /// SetPlumbPoints reads this step: 2 = first point off the edge, 3 = point at the same
        /// offset, &gt;3 = free end. SetPlumbDirection sets it back to 1 on failure.
        /// </summary>
        protected int clickStep = 0;
		

	}
}
