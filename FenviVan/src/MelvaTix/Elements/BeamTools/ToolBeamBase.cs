/*
 * Lets the user place timber beams and roof rafters in a 3D view with a multi-click tool. Clicks
 * along a reference edge set P1, P3, P2 and TargetPoint through SetPlumbPoints, and keys change
 * the static placement settings. GetBeamMatrix turns an axis and those settings into a beam matrix
 * and sets axisLenght. InsertBeam and InsertRafter show a preview element's dialog and, on OK,
 * rebuild the element from the final points and insert it. The placement settings are static, so
 * every instance of the tool shares them and they persist from one use to the next.
 */
using System;

using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using Brivelin.CyAEC;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.PrilaZo;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.Elements.Beams;
using Application = Brivelin.CyCore.Application;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
	public class ToolBeamBase : ToolMulti3D
	{
		#region Variables
		//	orientation infos
		protected static ePlacePosHeightTyp mPlacePosHeight=
			ePlacePosHeightTyp.bottom;
		/// <summary>
		/// Lateral anchor at the axis start; together with mPlacePosEnd it decides the side offsets
		/// in GetBeamMatrix.
		/// </summary>
		protected static ePlacePosTyp mPlacePosBegin =
			ePlacePosTyp.center;
		protected static ePlacePosTyp mPlacePosEnd =
			ePlacePosTyp.center;
		/// <summary>
		/// In radians
		/// </summary>
		protected static double mRotationX = 0.0;

		//	plumb
		private Vector3 dirOrthogonal;
		
		protected AECProperties  mProperties = null;
		/// <summary>
		/// Template properties for every new beam; after each successful insert they receive the
		/// inserted element's values, so the next beam starts from them.
		/// </summary>
		private BaseNcBeamProperties mBeamProperties = null;

		protected double mSuppHeight = 0.0;

		protected AECElement mAecParent = null;

		/// <summary>
		/// Minimum distance the second click must keep from the reference edge; a click closer than
		/// this is pushed out to exactly this distance.
		/// </summary>
		private double mElementClickArea = 0.01;

		/// <summary>
		/// Click phase read by SetPlumbPoints: 2 picks the offset point, 3 slides along the edge,
		/// anything above 3 sets the end point.
		/// </summary>
		protected int clickStep;
		#endregion Variables

		#region Constructors

		// **************************************************** Constructors
		public ToolBeamBase( Document  doc,
									 BFoil     foil,
									 string       undoText,
									 Cursor       cursor,
									 ExclusiveMode   exclusiveMode
									 ) : base (doc,
									 foil,
									 undoText,
									 cursor,
									 exclusiveMode,
                                     ToolPolygon.PolyType.normal)
		{
			// Looks up the registered BaseNcBeam properties; if they are not a
			// BaseNcBeamProperties, a default FreeTimber set is created so mBeamProperties is
			// never null.
			mProperties =( AECProperties) 
			Application.BaseProps.FindBaseProperties(
			typeof(BaseNcBeam), (int)eSTyp.all, 
			typeof(BaseNcBeamProperties));
			this.mBeamProperties = 
				this.mProperties as BaseNcBeamProperties;
			if(this.mBeamProperties == null)
			{
				this.mBeamProperties = new BaseNcBeamProperties(
				typeof(BaseNcBeam), eNcBeamTypes.FreeTimber, true);
			}
			
			// The cross-section size feeds the side offsets and height shift in GetBeamMatrix.
			this.CrossSectionWidth = this.mBeamProperties.Width;
			this.CrossSectionHeight = this.mBeamProperties.Height;
			

			CreateElementEdgeBuffer( );
		}

		#endregion Constructors


		#region OnMethods Visual Query

		protected override bool SetReferencePlane(Vector3 point)
		{
			bool ret = base.SetReferencePlane(point);
			if(ret == true)
			{
				// The parent element is cached only when the base class accepted the plane, so a
				// failed pick keeps the previous parent.
				this.mAecParent = this.FindParent();
			}

			return ret;
		}

		/// <summary>
		/// Works in the plane's local frame: (-y, x, 0) is the edge direction turned a quarter in
		/// the plane, and the result is mapped back as a direction, not a point. On any exception
		/// the edge is cleared and clickStep goes back to 1, so picking the edge starts again.
		/// </summary>
		protected void SetPlumbDirection()
		{
			try
			{
				Vector3 p1 = 
					this.referencePlaneMatrixInvers.MultPoint(this.refEdge.p1);
				Vector3 p2 = 
				this.referencePlaneMatrixInvers.MultPoint(this.refEdge.p2);
				Vector3 dirP = p2-p1;
				Trace.WriteLine("LocalDir: " + dirP.ToString());

				Vector3 normalP = 
					Vector3.Normalize(new Vector3(-dirP.y, dirP.x,0.0));
				this.dirOrthogonal = 
					referencePlaneMatrix.MultNormalNotNormalize(normalP);
 
			}
			catch 
			{
				this.refEdge = null;
				this.clickStep = 1;
			}
		}

		protected virtual bool SetPlumbPoints( )
		{
			try
			{
				if(this.refEdge!= null)
				{
					if(this.clickStep == 2)
					{
						// q1 is the foot of the perpendicular from the cursor onto the edge.
						// Example: if the cursor lies 0.004 from the edge, it is moved to q1 plus
						// dirOrthogonal times 0.01.
						Vector3 q1 = PerpendicularPoint(
							this.refEdge.p1, 
							this.refEdge.p2, 
							this.targetPoint
							);

						if(q1 != null)
						{
							if(q1.GetDistanceTo(this.targetPoint) < this.mElementClickArea)
							{
								this.targetPoint.CopyValuesFrom(
								q1 + this.dirOrthogonal * this.mElementClickArea);
							}
							P1 = new Vector3(q1);
							P3 = new Vector3(this.targetPoint);
						}
						else
							{
							// With no perpendicular foot, the edge start stands in for P1.
							P1 = new Vector3(this.refEdge.p1);
							P3 = new Vector3(this.targetPoint);
						}
					}
					else if(this.clickStep == 3)
					{
						Vector3 q1 = PerpendicularPoint(
							this.refEdge.p1, 
							this.refEdge.p2, 
							this.targetPoint
							);	
						// p3 is the foot of P3 on the edge, so P3 - p3 is P3's perpendicular
						// offset. Adding that offset to the cursor's foot q1 keeps the target at
						// the same distance from the edge while it slides along it.
						Vector3 p3 = PerpendicularPoint(
							this.refEdge.p1, 
							this.refEdge.p2, 
							this.P3
							);

						if((q1 != null)&&(p3 != null))
						{
							Vector3 p3OnLine = this.P3 - p3;
							P1 = q1;
							this.targetPoint = q1 + p3OnLine;
						}
						else
						{
							// Without both projections, P3 falls back to the edge start.
							this.P3 = new Vector3(this.refEdge.p1);
						}
					}
					else if(this.clickStep > 3)
					{
						this.P2 = new Vector3(this.targetPoint);
					}
				}
				// Returns true even when refEdge is null; false only after an exception, which is
				// logged.
				return true;
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Fatal );
				return false;
			}
		}

		/// <summary>
		/// Cycles bottom to center to top; top or any other value wraps to bottom. It always
		/// returns true, so ChangeCursorStyle redraws.
		/// </summary>
		protected bool MoveZ()
		{
			switch(mPlacePosHeight)
			{
				case ePlacePosHeightTyp.bottom:
					mPlacePosHeight=
						ePlacePosHeightTyp.center;
					break;
				case ePlacePosHeightTyp.center:
					mPlacePosHeight=
						ePlacePosHeightTyp.top;
					break;
				default:
					mPlacePosHeight=
						ePlacePosHeightTyp.bottom;
					break;
			}
			
			return true;
		}
	
		/// <summary>
		/// Right wraps to left; any other value steps to the next enum integer, so the cycle order
		/// follows the enum's numeric order.
		/// </summary>
		protected bool ChangePlacePoint(ref ePlacePosTyp placePoint)
		{
			if(placePoint == ePlacePosTyp.right)
			{
				placePoint = ePlacePosTyp.left;
			}
			else
			{
				int size_ = (int)placePoint;
				size_++;
				placePoint = (ePlacePosTyp)size_;
			}
			return true;
		}

		/// <summary>
		/// Converts degrees to radians and adds them to the shared cant. With the U key's 90
		/// degrees, four presses reach about 6.2832, which passes the threshold, and the cant
		/// resets to 0.
		/// </summary>
		protected bool Canting(double dAngleGRAD)
		{
			mRotationX += dAngleGRAD * Math.PI / 180.0;
			if(mRotationX > 6.280043714525997)
			{
				mRotationX = 0.0;
			}

			return true;
		}

		/// <summary>
		/// The first beam is only a preview that carries the dialog. On OK the axis is rebuilt from
		/// P1 and the current TargetPoint, a fresh beam with the same beamProps and cloned
		/// attributes is built, constructed and inserted with the undo text. On cancel nothing is
		/// inserted and false is returned.
		/// </summary>
		protected bool InsertBeam(bool lenXEditable)
		{	
			Line3 lineAxis = new Line3(P1, P2);
			Matrix34 matrix = GetBeamMatrix(lineAxis);
			BaseNcBeamProperties beamProps =
				new BaseNcBeamProperties(this.mBeamProperties);
			// Copying the template keeps the dialog's edits out of mBeamProperties until an insert
			// succeeds.
			beamProps.lenXEditable = lenXEditable;

			beamProps.AxisPosture = eAxisPosture.MidOfBase;
			BaseNcBeam beam = new BaseNcBeam(this.Document,
				matrix, 
				AxisLength,
				beamProps);
			
			if(beam != null)
			{
				beam.multiTool3D = this;
				if(beam.ShowDialog(Application.MDIParent) == DialogResult.OK)
				{
					this.P2 = TargetPoint;
				
					lineAxis = new Line3(P1, P2);
					matrix = GetBeamMatrix(lineAxis);
					
					// The attributes are cloned before the second constructor runs and copied onto
					// the new beam afterward.
					NcAttributeCollection atts = 
						beamProps.Bough.Attributes.Clone();
					
					beam = new BaseNcBeam(this.Document,
						matrix, 
						AxisLength,
						beamProps);
					beam.Bough.Attributes.CopyValuesFrom( atts );
					beam.ConstructSolidGeometry();
					this.Document.Insert(beam, this.foil, UndoTextRef);
					
					//	copy props for next time
					this.mBeamProperties.CopyValuesFrom(beam.BeamProperties);
					return true;
				}
			}
			return false;
		}

		protected bool InsertRafter()
		{	
			bool bok = false;
			BaseRoofCrease removedCrease = null;
			try
			{
				// Remembers whether view managers were really disabled, so the finally block
				// re-enables them only in that case.
				bok = this.Document.DisableAllViewMans(
					ViewManEnableToggleFlags.SetCursorStyle0);

				Line3 lineAxis = new Line3(P1, P2);
				Matrix34 matrix = GetBeamMatrix(lineAxis);
				BaseNcBeamProperties beamProps =
					new BaseNcBeamProperties(this.mBeamProperties);
				beamProps.AxisPosture = eAxisPosture.MidOfBase;


				// A rafter crease is found only through the current roof surface's parent chain.
				// Without one, the rafter is a plain BeamRafter using the template's
				// cross-section.
				BaseRoofCrease rafterCrease = null;
				//	RoofSurface found
				BaseRoofSurface surfaceAec = 
					CurrRoofSurface.Tag as BaseRoofSurface;
				if(surfaceAec != null)
				{
					rafterCrease = 
						surfaceAec.FindParent(typeof(BaseRoofCrease)) 
						as BaseRoofCrease;
				}

				if(rafterCrease != null)
				{
					beamProps.Bough.Name = 
						ResourceHelper.GetString("strRafter");
					RoofCreaseProperties creaseProps =
						rafterCrease.BaseProps as RoofCreaseProperties;
					if(creaseProps != null)
					{
						// Inside a crease, the crease's rafter size replaces the template's width
						// and height.
						beamProps.Height = creaseProps.Data.Rafter.Height;
						beamProps.Width = creaseProps.Data.Rafter.Width;
					}
				}
				
				BeamRafter beam;
				if(rafterCrease == null)
				{
					beam = new BeamRafter(this.Document,
						matrix, 
						AxisLength,
						beamProps);
				}
				else
				{
					beam = rafterCrease.CreateRafter(this.Document,
						matrix, 
						AxisLength,
						beamProps);
				}
				if(beam != null)
				{
					beam.multiTool3D = this;
					if(beam.ShowDialog(Application.MDIParent) == DialogResult.OK)
					{
						this.P2 = TargetPoint;
				
						lineAxis = new Line3(P1, P2);
						matrix = GetBeamMatrix(lineAxis);
					
						if(rafterCrease == null)
						{
							beam = new BeamRafter(this.Document,
								matrix, 
								AxisLength,
								beamProps);
							beam.ConstructSolidGeometry();

							// Outside a crease, the rafter gets its own undo entry and is inserted
							// as a tree on the tool's foil.
							beam.AddUndoEntry(Document.UndoMode.Enable,
								default(UndoManager.UndoType));
							beam.InsertTreeToDocument(
								TreeArgs.defaultTreeArgs,
								foil,
								true);
						}
						else
						{
							BeamRafter beamNew = 
								rafterCrease.CreateRafter(this.Document,
								matrix, 
								AxisLength,
								beamProps);

							// The undo entry records the crease before it is removed, so undo
							// restores its old state with all its children.
							TreeUndoEntry undoEntry = 
								new TreeUndoEntry(document,
								UndoManager.UndoType.Row,
								this.undoText);
							undoEntry.AddUndoElement(rafterCrease);
							undoEntry.CloseEntry();
							rafterCrease.RemoveTreeFromDocument(
								TreeArgs.defaultTreeArgs);
							// Stays set while the crease is out of the document, so the catch
							// block can reinsert it if regeneration throws.
							removedCrease = rafterCrease;

							// Existing rafters of the crease plus the new one go into the statics
							// computation. Each ray's tag gives the parent beam and node for one
							// rafter to build.
							BaseObjectCollList oldBeams =
								ComponentBaseUtils.FindChildrenOnlyNotGeometricManuel(
								rafterCrease,
								typeof(BeamRafter),
								true
								);
							
							RoofStaticalStructure rs = 
								new RoofStaticalStructure(
								rafterCrease.FindParent(
								typeof(BaseRoofShape)) 
								as AECRoofElement);
							BaseObjectCollList newBeams =
								new BaseObjectCollList();
							newBeams.Add(beamNew);
							RayXYZArray intersections = new RayXYZArray();
							// ComputeRafterRays receives the existing rafters of the crease and the new one.
							// Every returned ray carries a rafter to create, and every
							// intersection carries a trimmer joint.
							RayXYZArray beamRays = 
								rs.ComputeRafterRays(rafterCrease, oldBeams, newBeams, 
								intersections);

							foreach(RayXYZ ray in beamRays.Rays)
							{
								RoofStatics.RafterCutInfo s = 
									ray.Tag as RoofStatics.RafterCutInfo;
								BaseNcBeamProperties props = 
									new BaseNcBeamProperties(
									s.parentBeam.BeamProperties, s.ncNode);
								BeamRafter b = 
									rafterCrease.CreateRafter(
									this.document, props);
								b.Document = this.Document;
								((BConstructionalElement)b).ConstructSolidGeometry();
								surfaceAec.AddChildElement(b, false);
							}
							// Each intersection tag yields a trimmer joint built from properties
							// read for its parent element and location, then added to the same
							// surface.
							if(intersections.Count > 0)
							{
								foreach(RayXYZ ray in intersections.Rays)
								{
									RoofStatics.TrimmerCutInfo i = 
										ray.Tag as RoofStatics.TrimmerCutInfo;
										BaseNcBeamProperties props =
											BeamTrimmerJoint.getProp(
										i.ParentAECElement, i.location);
										BaseNcBeamProperties trimmerProps =
											new BaseNcBeamProperties(props, i.ncNode);
										BeamTrimmerJoint b = 
											new BeamTrimmerJoint(
											this.document, trimmerProps);
										b.Document = this.Document;
										((BConstructionalElement)b).ConstructSolidGeometry();
										surfaceAec.AddChildElement(b, false);
								}
							}
							((BConstructionalElement)rafterCrease).ConstructSolidGeometry();
							rafterCrease.InsertTreeToDocument(
								TreeArgs.defaultTreeArgs,
								foil,
								true);
							removedCrease = null;
						}
						//	copy props for next time
						mBeamProperties.CopyValuesFrom(beam.BeamProperties);
						return true;
					}
				}
				return false;
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Fatal );
				if(removedCrease != null)
				{
					removedCrease.InsertTreeToDocument(
						TreeArgs.defaultTreeArgs,
						foil,
						true);
				}
				return false;
			}
			finally
			{
				if(bok)
				{
					this.Document.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// Moves P1 and the target along the reference plane normal scaled by distance; P3 and P2
		/// are not moved.
		/// </summary>
		public bool DistanceToPlane(double distance)
		{
			Vector3 dirZ = this.Referenceplane.Normal*distance;
			
			P1.Translate(dirZ);
			this.TargetPoint.Translate(dirZ);

			return true;
		}

		#endregion OnMethods Visual Query

		#region OnMethods Beam stuff

		/// <summary>
		/// Returns null when the surface has no crease, the crease has no RoofCreaseProperties, or
		/// any step throws.
		/// </summary>
		public static Line3 GetRefEdgeFromRoofSurface(BaseRoofSurface rSurface)
		{
			try
			{
				BaseRoofCrease rafterCrease = rSurface.FindParent(
					typeof(BaseRoofCrease)) as BaseRoofCrease;
				if(rafterCrease != null)
				{
					RoofCreaseProperties creaseProps =
						rafterCrease.BaseProps as RoofCreaseProperties;
					if(creaseProps == null)
					{
						return null;
					}
					if(creaseProps.Data.CreaseReference
						is CyDormerCreaseTrapezoidal)
					{
						// For a trapezoidal dormer crease, surface edge 4 is ordered so p1 is its
						// lower end, raised by the shape's level and mapped into crease-local
						// space. The horizontal perpendicular (-y, x, 0) from its origin is then
						// mapped back to global space.
						BaseRoofShape rShape = rafterCrease.FindParent(
							typeof(BaseRoofShape)) as BaseRoofShape;

						double dLevel = rShape.GetLevelZ();
						CyRoofEdge planeEdge = 
							rSurface.RoofSurface.FindEdge(4);
						Matrix34 matrix = rafterCrease.GetGlobalMatrix();
						Matrix34 matrixInv = Matrix34.Invert(matrix);

						Line3 refEdge = new Line3(
							(Vector3)planeEdge, planeEdge.P2);
						if(planeEdge.P2.z < ((Vector3)planeEdge).z)
						{
							refEdge = new Line3(
								planeEdge.P2, (Vector3)planeEdge);
						}

						refEdge.Translate(0.0, 0.0, dLevel);
						RayXYZ jackRayLocal = new RayXYZ(true,
							refEdge.p1, refEdge.p2);
						jackRayLocal = RayXYZ.TransCoordinates(
							jackRayLocal,
							matrixInv);

						RayXYZ normalRay =
							new RayXYZ(false, 
								jackRayLocal.Org, 
								new Vector3(-jackRayLocal.Dir.y, 
								jackRayLocal.Dir.x,
								0.0)
								);

						normalRay = RayXYZ.TransCoordinates(
							normalRay, 
							matrix);
						return new Line3(normalRay.Org, normalRay.End);
					}
					else
					{
						// Otherwise the edge runs along the crease's local X from its origin; its
						// length is the parent section's reference edge length, or 1.0 without a
						// section.
						Matrix34 matrix = rafterCrease.GetGlobalMatrix();

						double dLen = 1.0;
						//	dormer base section
						BaseRoofSection bSection = 
							rafterCrease.FindParent(
							typeof(BaseRoofSection)) as BaseRoofSection;
						if(bSection != null)
						{
							dLen = bSection.SectionProperties.Data.ReferenceEdge.Length;
						}
						
						return new Line3(matrix.Origin, matrix.MultPointX(dLen));
					}
				}
				return null;
			}
			catch( Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Fatal );
				return null;
			}
		}

		#endregion OnMethods Beam stuff

		#region OnMethods Construct stuff
		
		public override Matrix34 GetBeamMatrix(Line3 axis)
		{
			// Without a reference plane, the plane matrices are built from the axis itself, so
			// later calls reuse them as the reference frame.
			Matrix34 matrix = null;
			
			// no referenceMatrix, therefore synthesizing matrix from axis
			if(referencePlane == null)
			{
				referencePlaneMatrix = 
					Matrix34.FromTwoPoints(axis.p1, axis.p2);
				referencePlaneMatrixInvers = 
					Matrix34.Invert(referencePlaneMatrix);
			}

			double dBegin = 0;
			double dEnd = 0;
			// Left and right shift the axis end by half the width; center and any other value
			// leave it at 0.
			switch(mPlacePosBegin)
			{
				case ePlacePosTyp.left:dBegin= -(this.CrossSectionWidth/2);break;
				case ePlacePosTyp.right:dBegin= (this.CrossSectionWidth/2);break;
			}
			switch(mPlacePosEnd)
			{
				case ePlacePosTyp.left:dEnd= -(this.CrossSectionWidth/2);break;
				case ePlacePosTyp.right:dEnd= (this.CrossSectionWidth/2);break;
			}

			Line3 result = null;

			Line3 lineSource = new Line3(
				this.referencePlaneMatrixInvers.MultPoint(axis.p1),
				this.referencePlaneMatrixInvers.MultPoint(axis.p2));
			Vector3 dir = lineSource.p2 - lineSource.p1;
			// Only the in-plane length counts; a near-vertical axis skips the side offsets and
			// keeps its full 3D length.
			double len = Util.Sqrt(dir.x*dir.x + dir.y*dir.y);

			if(len > 1e-08)
			{
				lineSource.p1.z = 0.0;
				lineSource.p2.z = 0.0;

				double angle1 = 0.0;
				double angle2 = 0.0;

				// Different anchors make the axis cross the section diagonally. Example: left
				// start, right end, width 0.1, len 2 gives dBegin -0.05, dEnd 0.05, sine 0.05, so
				// the ends shift by opposite amounts tilted by asin(0.05). The arcsine is capped
				// at a right angle when the offset exceeds len.
				if(mPlacePosBegin != mPlacePosEnd) // begin!= end
				{
					angle2 = dEnd - dBegin;
					double x = angle2/len;
					if(Util.Abs(x) < 1.0)
					{
						angle1 = Util.ASin(x);
					}
					else
					{
						angle1 = (Math.PI/2);
					}
				}
				else
				{
					// Equal anchors give angle 0, so both ends shift sideways by the same dEnd.
					angle2 = dEnd;
					angle1 = 0;
				}

				double angle3 = Util.Atan2(dir.y, dir.x);
				Matrix34 matXYZ = Matrix34.RotationZ(
					Math.Cos(-angle3), Math.Sin(-angle3));

				double cos = Util.Cos(angle1);
				double sin = Util.Sin(angle1);
				Vector3 p1 = new Vector3(dBegin*-sin, dBegin*cos, 0.0);
				Vector3 p2 = new Vector3(-dEnd*-sin,  -dEnd*cos, 0.0);

				// The local offsets are turned into the axis direction by matXYZ before being
				// applied to the ends.
				p1 = matXYZ.MultNormalNotNormalize(p1);
				p2 = matXYZ.MultNormalNotNormalize(p2);
				result = new Line3(lineSource.p1 + p1, lineSource.p2 - p2);

				matrix = Matrix34.FromTwoPoints(
					result.p1, result.p2);
				//	axis length
				axisLenght = result.Length;
			}
			else
			{
				matrix = Matrix34.FromTwoPoints(
					lineSource.p1, lineSource.p2);
				//	axis length
				axisLenght = axis.Length;
			}

			// Height shift and cant are applied in the axis frame: move into it, lift by dHeight,
			// rotate by -mRotationX about X, move back. Example: enum value 1 and height 0.2 give
			// a lift of 0.1.
			if((Util.Abs(mRotationX) > 1e-08)|| 
				(mPlacePosHeight != ePlacePosHeightTyp.bottom))
			{
				double dHeight = 0.5 * this.CrossSectionHeight * 
					(int)mPlacePosHeight;
				Matrix34 matGlobal = Matrix34.FromTwoPoints(
					lineSource.p1, lineSource.p2);
				Matrix34 matGlobalInv = Matrix34.Invert(matGlobal);
				matrix *= matGlobalInv;
				matrix *= Matrix34.Translation(0,0, dHeight);
				matrix *= Matrix34.RotationX(-mRotationX);

				matrix *= matGlobal;
			}
			// The extra support height is a plain Z shift added after placement and cant.
			if(mSuppHeight != 0.0f)
			{
				matrix *= Matrix34.Translation(0.0, 0.0, this.mSuppHeight);
			}

			// The result is in plane-local coordinates until referencePlaneMatrix maps it to
			// global space.
			return matrix * this.referencePlaneMatrix;
		}
		#endregion OnMethods Construct stuff

		#region HandleEvent Methods
		/// <summary>
		/// E cycles the end anchor, Q the start anchor, W cycles the start and copies it to the
		/// end, U cants by 90 degrees, Z cycles the height. Other keys return false, so the caller
		/// skips redrawing.
		/// </summary>
		public override bool ChangeCursorStyle(Keys keyCode)
		{
			bool bok = false;
			Trace.WriteLine("Crtl - " + keyCode.ToString());
			switch(keyCode)
			{
				case Keys.E:
					bok = ChangePlacePoint(ref mPlacePosEnd);
					break;
				case Keys.Q:
					bok = ChangePlacePoint(ref mPlacePosBegin);
					break;
				case Keys.W:
					bok = ChangePlacePoint(ref mPlacePosBegin);
					mPlacePosEnd = mPlacePosBegin;
					break;
				case Keys.U:
					bok = Canting(90.0);
					break;
				case Keys.Z:
					bok = MoveZ();
					break;
				default:
					break;
			}

			return bok;
		}

		public override void Menu_CancelClick(
			object sender, System.EventArgs e)
		{
			UpdateAllViews(ViewUpdateReason.None);
			// Views are refreshed before the tool leaves the stack with an Aborted result.
			document.ToolStack.Pop( Tool.Result.Aborted );
		}


		public override	Tool.Result OnKeyDown(
			object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			Tool.Result retResult = base.OnKeyDown(sender, e, viewMap);

			// Escape replaces whatever result the base handler returned.
			if(e.KeyCode == Keys.Escape)
			{
				retResult = Tool.Result.Cancelled;
			}
			else if((this.Count > 0)&&(this.Count >= 1))
			{
				// Placement keys are handled only after at least one point exists, and views
				// redraw only when a setting changed.
				if(ChangeCursorStyle(e.KeyCode))
				{
					ShowCursorInAllViews();
				}
			}
			return retResult;
		}
		
		#endregion HandleEvent Methods

		#region Properties
		/// <summary>
		/// Setters write the static fields, so a change through one instance affects every
		/// instance.
		/// </summary>
		public ePlacePosTyp PlacePosBegin
		{
			get { return mPlacePosBegin; }
			set { mPlacePosBegin = value; }
		}

		public ePlacePosTyp PlacePosEnd
		{
			get { return mPlacePosEnd; }
			set { mPlacePosEnd = value; }
		}

		public ePlacePosHeightTyp PlacePosHeight
		{
			get { return mPlacePosHeight; }
			set { mPlacePosHeight = value; }
		}

		/// <summary>
		/// Per-instance extra Z offset used by GetBeamMatrix; 0 means no shift.
		/// </summary>
		public double SuppHeight
		{
			get { return mSuppHeight; }
			set { mSuppHeight = value; }
		}
		#endregion Properties
	}
}
