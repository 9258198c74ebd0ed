/*
 * Places a beam along a roof edge where two roof surfaces meet and turns it into a machining node.
 * ComputePlacingParameter reads a CyRoofEdge and fills EdgeCoords, plane1, plane2, the two
 * thicknesses and the bough type. AVGetBeamRay then works in a local frame whose x axis is the
 * edge: it derives the beam's offset and writes MinThickness back to the properties. AVGetBeamNode
 * uses that ray to build an NcNode with saw cuts, so ComputePlacingParameter must run first.
 * CreateAndInsert runs a dialog and adds one such element per selected edge to the owning roof
 * section.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Brivelin.PrilaZo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix.Elements.Common;
using FenviVan.MelvaTix.GeoTools;
using Brivelin.CyRoof;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Tools;

namespace FenviVan.MelvaTix.Elements.Beams
{
	/// <summary>
	/// The extra geometry fields are stored under the keys edge, plane1, plane2, t1 and t2, so the
	/// serialization constructor and GetObjectData must use the same keys.
	/// </summary>
	[Serializable()]
	public class BeamAngleValley : AECNcNodeElement, IBarNcBaseElement, ICloneable
	{

		#region public

		/// <summary>
		/// Taken from the rafter height of the parent surface's crease and paired with plane1. It
		/// sets the bevel depth in AVGetBeamRay and the groove offset in AVGetBeamNode. thickness2
		/// does the same for the neighbour surface and plane2.
		/// </summary>
		public double thickness1;
		public double thickness2;

		public object roofEdgeReference;
	
		/// <summary>
		/// Geometry fields keep their defaults until ComputePlacingParameter is called.
		/// </summary>
		public BeamAngleValley(Brivelin.CyCore.Document doc,
									BeamAngleValleyProperties properties)
			: base(doc, properties, true)
		{
		}


		/// <summary>
		/// Shared by Clone and CloneUndo. The edge is copied into the existing Line3 rather than by
		/// reference.
		/// </summary>
		public BeamAngleValley(BeamAngleValley src)
			: base(src)
		{
			// edge
			this.EdgeCoords.CopyValuesFrom(src.EdgeCoords);

			// plane 1
			//
			try
			{
				// A plane is copied only if it and its normal exist; otherwise the field keeps its
				// default PlanePN. An exception is logged and the thicknesses are still copied.
				if (src.plane1 != null && src.plane1.Normal != null)
				{
					this.plane1 = new PlanePN(src.plane1);
				}

				if (src.plane2 != null && src.plane2.Normal != null)
				{
					this.plane2 = new PlanePN(src.plane2);
				}
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);
			}

			// thicknesses
			this.thickness1 = src.thickness1;
			this.thickness2 = src.thickness2;
		}


		// overrides some methods for being able to store members variables in files
		public BeamAngleValley(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
			this.EdgeCoords = (Brivelin.CyMath.Geo3D.Line3)info.GetValue("edge", typeof(Brivelin.CyMath.Geo3D.Line3));
            this.plane1 = (Brivelin.CyMath.PlanePN)info.GetValue("plane1", typeof(Brivelin.CyMath.PlanePN));
            this.plane2 = (Brivelin.CyMath.PlanePN)info.GetValue("plane2", typeof(Brivelin.CyMath.PlanePN));
            this.thickness1 = (double)info.GetValue("t1", typeof(double));
            this.thickness2 = (double)info.GetValue("t2", typeof(double));
        }


        /// <summary>
        /// Base data is written first, then this element's fields under the keys the serialization
        /// constructor reads back.
        /// </summary>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("edge", this.EdgeCoords);
            info.AddValue("plane1", this.plane1);
            info.AddValue("plane2", this.plane2);
            info.AddValue("t1", this.thickness1);
            info.AddValue("t2", this.thickness2);
        }


		/// <summary>
		/// Unlike CloneUndo, the copy gets a fresh objectGuid so it can live beside the source as a
		/// separate element.
		/// </summary>
		public override object Clone()
		{
			BeamAngleValley clone = new BeamAngleValley(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}


		/// <summary>
		/// No new guid is assigned, so the undo copy keeps the identity the copy constructor gives
		/// it.
		/// </summary>
		public override object CloneUndo()
		{
			return new BeamAngleValley(this);
		}


		/// <summary>
		/// Starts from the generic resource names and replaces them with the angle or valley rafter
		/// names when properties exist, chosen by IsValley. The German case uses the same resource
		/// key as the normal name, and any other case falls back to the normal name.
		/// </summary>
		public override string GetTypeName(TypeNameCase nameCase)
		{
			string name = ResourceHelper.GetString("strBeamAngleValley");
			string names = ResourceHelper.GetString("strBeamAngleValleys");
			string nameGerman = ResourceHelper.GetString("strBeamAngleValley");

			if (BeamProperties != null)
			{
				if(BeamProperties.IsValley == false)
				{
					name = ResourceHelper.GetString("strAngleRafter");
					names = ResourceHelper.GetString("strAngleRafters");
					nameGerman = ResourceHelper.GetString("strAngleRafter");
				}
				else
				{
					name = ResourceHelper.GetString("strValleyRafter");
					names = ResourceHelper.GetString("strValleyRafters");
					nameGerman = ResourceHelper.GetString("strValleyRafter");
				}
			}

			switch (nameCase)
			{
				case TypeNameCase.Normal:
					return name;

				case TypeNameCase.Plural:
					return names;

				case TypeNameCase.German:
					return nameGerman;
			}
			return name;
		}


		/// <summary>
		/// Rebuilds the solid between removing the element from the view managers and inserting it
		/// again. If ConstructSolidGeometry throws, the exception is logged and the element stays
		/// removed.
		/// </summary>
		public void CreateBarNcBaseElementViewObject()
		{
			try
			{
				this.Document.ViewManRemove(this, true);
				this.ConstructSolidGeometry();
				this.Document.ViewManInsert(this, true);
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Exception);
			}
		}


		/// <summary>
		/// does the node contain structurees  (client/Handles/Drillings...)?
		/// </summary>
		/// <returns></returns>
		public bool HasEdits()
		{
			// Only this element's own bough is checked, not a bough passed to RemoveEdits.
			NcNode bough = this.Bough;

			// any clients?
			if (bough.Clients.Count > 0)
				return true;

			return false;
		}


		/// <summary>
		/// removes structures (clients, tenon, dovetails, drillings, millings, ...) from node 
		/// </summary>
		/// <param name="bough"></param>
		/// <returns></returns>
		public bool RemoveEdits(NcNode bough)
		{
			// The check runs on this.Bough, but the clients cleared are those of the argument. The
			// method returns true whenever the own bough had clients, even if the argument is
			// null.
			if (HasEdits() == false)
				return false;

			// remove structers..
			if (bough != null)
			{
				// remove clients
				if (bough.Clients.Count > 0)
					bough.Clients.Clear();
			}


			return true;
		}


		public Brivelin.CyCore.Tools.Tool Tool3D
		{
			get { return multiTool3D; }
		}


		/// <summary>
		/// Returns the first properties entry that is a BaseNcBeamProperties, or null.
		/// </summary>
		public IBarNcBaseProperties IBarNcBaseProperties
		{
			get
			{
				foreach (AECProperties prp in this.Properties)
				{
					BaseNcBeamProperties p = prp as BaseNcBeamProperties;

					if (p != null)
						return p;
				}
				return null;
			}
		}


		/// <summary>
		/// Inside a roof shape, for any reason except UpdateObjects, this element handles undo and
		/// update and supplies update data itself. Rebuilds go to the roof shape, and the
		/// transformed-tree delegate is cleared. Outside a roof, the base class sets everything up.
		/// </summary>
		public override void InitDelegates(TreeMutationReason reason)
		{
			BaseRoofShape roofShape = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

			if (roofShape != null)
			{
				switch (reason)
				{
					case TreeMutationReason.UpdateObjects:
						base.InitDelegates(reason);
						break;

					default:
						// handling delegates
						this.Tree.SetUndoEntryDelegate = this;
						this.Tree.SetUpdateDelegates = this;
						// insert or remove (aec-)reference to/from treemutation parent
						this.Tree.SetRebuildDelegates = roofShape;
						
						this.Tree.SetTransformedTreeDelegate = null;

						this.Tree.SetGetUpdateDataDelegate = this;
						break;
				}
			}
			else
				base.InitDelegates(reason);
		}


		public override void RebuildTree(AECElement sender, object data)
		{
			base.RebuildTree(sender, data);

		}


		/// <summary>
		/// Rebuild requests go to the enclosing roof shape when there is one, so the whole roof is
		/// rebuilt instead of this beam alone.
		/// </summary>
		public override object GetRebuildElement(object sender, TreeMutationReason reason)
		{
			object parent = this.FindParent(typeof(BaseRoofShape)) as AECElement;

			if (parent != null)
				return parent;

			return base.GetRebuildElement(sender, reason);

		}


		/// <summary>
		/// Builds the dimension line on the top face. If a TORS or TORS_ENC client references the
		/// TOP page, the first one found shifts the ray sideways by its origin's y. Inside a roof,
		/// that ray is then clipped to the span of the roof edge.
		/// </summary>
		public override RayXYZ GetMeasurementLineOnTop()
		{
			
			NcPage page = new NcPage(this.Bough, eRefPageTyp.NONE, true);

			NcNode junc = null;
			foreach (NcNode n in this.Bough.Clients)
			{
				if (n.Typ == NcBaseObj.NC_TORS || n.Typ == NcBaseObj.NC_TORS_ENC)
				{
					if (n.RefPageTyp == eRefPageTyp.TOP)
					{
						junc = n;
						break;
					}
				}
			}

			RayXYZ rayOnTop = null;

			if (junc != null)
			{
				double yPos = junc.Matrix.Origin.y;
				rayOnTop = page.GetRay(0.5 * page.sizeY + yPos, 0.5 * page.sizeZ);

				// try to find roof it belongs to
				BaseRoofShape roof = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

				if (roof != null)
				{
					// The stored edge is relative to the roof level, as CreateAndInsert translates
					// the node by GetLevelZ. It is cloned so lifting it does not change
					// EdgeCoords.
					Line3 ln = (this.EdgeCoords.Clone() as Line3);

					if (ln != null)
					{
						// paste line to roof level
						ln.p1.z += roof.GetLevelZ();
						ln.p2.z += roof.GetLevelZ();
						
						// compute lambda of two lines
						double l1 = RayXYZ.GetLambdaPlumb(rayOnTop, ln.p1);
						// Each endpoint is projected plumb onto the ray. Sorting the two
						// parameters keeps the new ray pointing the same way as the original: for
						// example, l1 = 3 and l2 = 1 become 1 and 3.
						double l2 = RayXYZ.GetLambdaPlumb(rayOnTop, ln.p2);

						// invert ?
						if (l1 > l2)
						{
							double tm = l1;
							l1 = l2;
							l2 = tm;
						}

						// redefine ray
						Vector3 dir = Vector3.Normalize(rayOnTop.Dir);
						rayOnTop = new RayXYZ(true, rayOnTop.Org + dir * l1, rayOnTop.Org + dir * l2);
					}
				}


			}
			else
			{
				// Without such a client, a DeepMove beam takes its line from the edge endpoints
				// projected onto the page's XY plane at half height. Otherwise the centre ray of
				// the page is used.
				if (this.BeamProperties.DeepMove)
				{
					rayOnTop = page.GetRay(0.5 * page.sizeY, 0.5 * page.sizeZ);

					// try to find roof it belongs to
					BaseRoofShape roof = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

					if (roof != null)
					{
						PlanePN plane = page.GetPlaneXY(0.5 * page.sizeZ);

						Line3 ln = (this.EdgeCoords.Clone() as Line3);

						if (ln != null)
						{
							// paste line to roof level
							ln.p1.z += roof.GetLevelZ();
							ln.p2.z += roof.GetLevelZ();

							Vector3 np1 = GeoMath.GetPlumbPointToPlane(plane, ln.p1);
							Vector3 np2 = GeoMath.GetPlumbPointToPlane(plane, ln.p2);

							rayOnTop = new RayXYZ(true, np1, np2);
						}
					}
				}
				else
					rayOnTop = page.GetRay(0.5 * page.sizeY, 0.5 * page.sizeZ);
			}

			return rayOnTop;
		}

		
		/// <summary>
		/// Backed by the field air; the setter replaces the reference rather than copying values.
		/// </summary>
		public override Line3 EdgeCoords
		{
			get { return air; }
			set { air = value; }
		}


		/// <summary>
		/// set location and orientation of this beam angle valley
		/// </summary>
		/// <param name="edge"></param>
		/// <returns></returns>
		public bool ComputePlacingParameter(CyRoofEdge edge)
		{
			try
			{
				
				Vector3 p1 = new Vector3(edge);
				Vector3 p2 = new Vector3(edge.P2);
				RayXYZ edgeRay = new RayXYZ(true, p1, p2);

				// The stored edge always rises from p1 to p2. A horizontal or descending edge is
				// stored reversed, so Dir.z = 0 also swaps the endpoints.
				if (edgeRay.Dir.z > 0.0)
				{
					this.EdgeCoords = new Line3(edgeRay.Org, edgeRay.End);
				}
				else
				{
					this.EdgeCoords = new Line3(edgeRay.End, edgeRay.Org);
				}

				// compute plane 1
				//
				// plane1: point on plane : edge point + 2m over the inner edge
				// normal on plane 1: plane normal of polygon
				Plane pln1 = ((Poly3)edge.Info.ParentSurface).GetPolygonPlane();

				// plane2: point on plane : edge point + 2m over the inner edge
				// normal on plane 2: plane normal of polygon
				Plane pln2 = ((Poly3)edge.Info.NeighbourSurface).GetPolygonPlane();

				// plane1: point on plane : edge point + 2m over the inner edge
				Vector3 edgeMiddle = edgeRay.Org + edgeRay.Dir * 0.5;
				// Rotates the edge direction by 90 degrees in the XY plane, giving a horizontal
				// sideways vector. For example, a direction of (1, 0, z) gives (0, 1, 0). The
				// opposite vector reaches the neighbour side.
				Vector3 fromInner = Vector3.Normalize(new Vector3(-edgeRay.Dir.y, edgeRay.Dir.x, 0.0));
				Vector3 fromOuter = fromInner * -1.0;
				
				Vector3 plc1 = edgeMiddle + fromInner * 2.0;
				Vector3 plc2 = edgeMiddle + fromOuter * 2.0;

				// Each sample point, 2.0 units sideways from the edge, is projected vertically
				// onto its surface plane. That projected point anchors the plane, and the polygon
				// normal gives its orientation.
				Vector3 point1 = Vector3.PiercingVertialWidthPlane(plc1, pln1.Normal * pln1.D, pln1.Normal);
				Vector3 point2 = Vector3.PiercingVertialWidthPlane(plc2, pln2.Normal * pln2.D, pln2.Normal);

				plane1 = new PlanePN(point1, pln1.Normal.Clone() as Vector3);
				plane2 = new PlanePN(point2, pln2.Normal.Clone() as Vector3);

				// cut/bevel thicknesses
				Crease c1 = edge.Info.ParentSurface.Crease.CreaseDataReference as Crease;
				// If either crease reference is not a Crease, the dereference below throws. The
				// method then logs and returns false, with the edge and planes already
				// overwritten.
				Crease c2 = edge.Info.NeighbourSurface.Crease.CreaseDataReference as Crease;

				this.thickness1 = c1.Rafter.Height;
				this.thickness2 = c2.Rafter.Height;

				// Edge types 8 and 9 set the bough type to NC_BALV; every other type sets NC_BAHR.
				switch (edge.Info.TypeID)
				{
					case 8:	// inner roof edge
					case 9: // inner roof edge
						this.Bough.Typ = NcBaseObj.NC_BALV;
						break;

					default:
						this.Bough.Typ = NcBaseObj.NC_BAHR;
						break;
				}

				return true;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);
			}

			return false;
		}


		/// <summary>
		/// Swaps the two plane fields together with the caller's local normals, so each normal
		/// stays paired with its plane.
		/// </summary>
		void AVImproveSide(ref Vector3 t1, ref Vector3 t2)
		{
			PlanePN t = this.plane1;
			this.plane1 = this.plane2;
			this.plane2 = t;

			Vector3 dt = t1;
			t1 = t2;
			t2 = dt;
		}

		/// <summary>
		/// computes the placing ray of Beam AngleValley
		/// </summary>
		/// <returns>RayXYZ</returns>
		internal RayXYZ AVGetBeamRay()
		{
			// Each side plane becomes a 2D trace in the beam's cross-section. A trace is a ray
			// given as origin then direction, perpendicular to the plane normal's (y, z) part. One
			// trace starts at the left edge of the section and the other at Width. Their
			// intersection decides side swapping and the offsets nys (across) and nzs (up). The
			// largest bevel depth found becomes MinThickness. The method returns null if the
			// traces are parallel or any step throws.
			try
			{
				BeamAngleValleyProperties prop = this.BeamProperties;

				// edge length
				double L = this.EdgeCoords.Length;
				Vector3 ha1 = Vector3.Normalize(this.EdgeCoords.p2 - this.EdgeCoords.p1);

				Matrix34 bough = null;
				// Keeps the local x axis pointing upward along the edge; ha1 is flipped to match
				// when the points are taken in reverse order.
				if (ha1.z > 0.00000001)	// remember superimposition of a/b and a/c beams
				{
					bough = Matrix34.FromTwoPoints(this.EdgeCoords.p1, this.EdgeCoords.p2);
				}
				else
				{
					bough = Matrix34.FromTwoPoints(this.EdgeCoords.p2, this.EdgeCoords.p1);
					ha1 *= -1.0;
				}


				Matrix34 trans = Matrix34.Invert(bough);

				// transform in local coordinate system of node (edge line as x-axis)
				Vector3 normal1 = trans.MultNormalNotNormalize(this.plane1.Normal);
				Vector3 normal2 = trans.MultNormalNotNormalize(this.plane2.Normal);



				// cutting/beveling thickness
				double h = 0.0;
				double h1 = 0.0;
				double h2 = 0.0;

				// pitches for below/above beveling
				double ap1 = 0.0;
				double ap2 = 0.0;

				// beveling dimensions
				double bv1 = 0.0;
				double bv2 = 0.0;

				double mt1 = thickness1;
				double mt2 = thickness2;

				// case of two planes
				RayXYZ ray11 = new RayXYZ(0.0, 0.0, normal1.z, -normal1.y);
				RayXYZ ray12 = new RayXYZ(prop.Width, 0.0, -normal2.z, normal2.y);
				
				Vector3 interSect = RayXYZ.InterSectionTwoRays(ray11, ray12);

				if (interSect == null)
				{
					return null;
				}

				// The elevation angle of the edge: for ha1 = (0.6, 0, 0.8), up = 0.6 and axp =
				// atan2(0.8, 0.6), about 53.13 degrees.
				double up = Util.Sqrt(ha1.x * ha1.x + ha1.y * ha1.y);
				double axp = Util.Atan2(ha1.z, up);

				double zs = interSect.y;

				double nzs = 0.0;
				double nys = 0.0;

				bool GroundMove = prop.GroundMove;
				bool DeepMove = prop.DeepMove;

				if (prop.IsValley == true)
				{
					// exchange side planes for valley beams if ness.
					if (zs > 0.0001)
					{
						ray11 = new RayXYZ(prop.Width, 0.0, normal1.z, -normal1.y);
						ray12 = new RayXYZ(0.0, 0.0, -normal2.z, normal2.y);
						interSect = RayXYZ.InterSectionTwoRays(ray11, ray12);
						this.AVImproveSide(ref normal1, ref normal2);
					}

					// only with cutting/beveling
					if (Util.Abs(mt1) > 0.001 && Util.Abs(mt2) > 0.001)
					{
						ap2 = PlanePN.Pitch(this.plane1.Normal);
						ap1 = PlanePN.Pitch(this.plane2.Normal);

						bv2 = mt1 / Util.Cos(ap2);
						bv1 = mt2 / Util.Cos(ap1);

						h1 = bv2 * Util.Cos(axp);
						h2 = bv1 * Util.Cos(axp);

						h = Util.Max(h1, h2);
					}

					// case of groundmove
					if (!GroundMove && !DeepMove)
					{
						ray11 = new RayXYZ(0.0, 0.0, normal1.z, -normal1.y);
						ray12 = new RayXYZ(0.0, 0.0, -normal2.z, normal2.y);

						RayXYZ rayU1 = new RayXYZ(-0.5 * prop.Width, 0.0, 0.0, 1.0);
						RayXYZ rayU2 = new RayXYZ(0.5 * prop.Width, 0.0, 0.0, 1.0);

						Vector3 s11 = RayXYZ.InterSectionTwoRays(ray11, rayU1);
						Vector3 s12 = RayXYZ.InterSectionTwoRays(ray12, rayU1);

						Vector3 s21 = RayXYZ.InterSectionTwoRays(ray11, rayU2);
						Vector3 s22 = RayXYZ.InterSectionTwoRays(ray12, rayU2);

						// stretch vertical
						nzs = 0.0;

						if (s11 != null)
							nzs = Util.Max(nzs, s11.y);

						if (s12 != null)
							nzs = Util.Max(nzs, s12.y);

						if (s21 != null)
							nzs = Util.Max(nzs, s21.y);

						if (s22 != null)
							nzs = Util.Max(nzs, s22.y);
					}
					else		// move to left/right-most edges
					{
						// Shifts sideways so the trace intersection sits at half width; for Width
						// = 0.12 and interSect.x = 0.06, nys = 0. DeepMove keeps the height and
						// adds the intersection height to h, while GroundMove alone moves the beam
						// down by it.
						nys = 0.5 * prop.Width - interSect.x;
						if (DeepMove == true)
						{
							nzs = 0.0;
							h += interSect.y;
						}
						else
							nzs = -interSect.y;
					}
				}
				else
				{
					// exchange side planes
					if (zs < -0.0001 || ( Util.NearZero(zs, 1.0e-6) && ray12.Dir.y < -0.0001)
                        || (Util.NearZero(zs, 1.0e-6) && ray11.Dir.y < -0.0001))
					{
						ray11 = new RayXYZ(prop.Width, 0.0, normal1.z, -normal1.y);
						ray12 = new RayXYZ(0.0, 0.0, -normal2.z, normal2.y);
						interSect = RayXYZ.InterSectionTwoRays(ray11, ray12);
						this.AVImproveSide(ref normal1, ref normal2);
					}


					if (GroundMove == true || DeepMove == true)
						nys = 0.5 * prop.Width - interSect.x;

					if (DeepMove == true)
					{
						nzs = -interSect.y;
					}

					// only with cutting/beveling
					if (Util.Abs(mt1) > 0.001 && Util.Abs(mt2) > 0.001)
					{
						ap2 = PlanePN.Pitch(this.plane1.Normal);
						ap1 = PlanePN.Pitch(this.plane2.Normal);

						bv2 = mt1 / Util.Cos(ap2);
						bv1 = mt2 / Util.Cos(ap1);

						h1 = bv2 * Util.Cos(axp);
						h2 = bv1 * Util.Cos(axp);

						h = Util.Max(h1, h2);
					}

					// case of groundmove
					if (GroundMove == false && DeepMove == false)
					{
						ray11 = new RayXYZ(0.0, 0.0, normal1.z, -normal1.y);
						ray12 = new RayXYZ(0.0, 0.0, -normal2.z, normal2.y);

						RayXYZ rayU1 = new RayXYZ(-0.5 * prop.Width + nys, 0.0, 0.0, 1.0);
						RayXYZ rayU2 = new RayXYZ(0.5 * prop.Width + nys, 0.0, 0.0, 1.0);

						Vector3 s11 = RayXYZ.InterSectionTwoRays(ray11, rayU1);
						Vector3 s12 = RayXYZ.InterSectionTwoRays(ray12, rayU2);

						h1 -= s11.y;
						h2 -= s12.y;

						h = Util.Max(h1, h2);
					}
					else if(DeepMove == false)
					{
						h += interSect.y;
					}
				}

				// Maps the offset start and end points back to world coordinates, so the ray
				// covers the full edge length shifted by nys and nzs.
				Vector3 resA1 = bough.MultPoint(new Vector3(0.0, nys, nzs));
				Vector3 resA2 = bough.MultPoint(new Vector3(L, nys, nzs));

				// Writing MinThickness is a side effect of every call, which ComputeMinCrossHeigth
				// relies on.
				prop.MinThickness = h;

				return new RayXYZ(true, resA1, resA2);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);
				return null;
			}
		}

		/// <summary>
		/// computes NcNode of Beam AngleValley
		/// </summary>
		/// <returns>NcNode</returns>
		internal NcNode AVGetBeamNode()
		{
			// The node is built in a fresh NcTree with the width and height from the properties.
			// Attributes and type come from the properties' bough. Any failure, including a null
			// ray, gives null.
			try
			{
				RayXYZ beamRay = this.AVGetBeamRay();

				if (beamRay != null)
				{
					BeamAngleValleyProperties prop = this.BeamProperties;

					NcTree tree = new NcTree();

					// base place node
					NcNode bal = tree.Root.CreateBeamNode(true, prop.Name, beamRay, eAxisPosture.AP_XLZ, prop.Width, prop.Height, 0.0, 0);

					if (bal != null)
					{
						bal.Attributes.CopyValuesFrom(prop.Bough.Attributes);
						bal.Typ = prop.Bough.Typ;

						// The main valley/hip cut at the ray origin uses both side planes and is
						// skipped for DeepMove beams.
						if (prop.DeepMove == false)
						{
							// -- main cutting --
							Vector3 fcp = beamRay.Org;

							// place saw cut valley/hip
							NcNode nd = CncSaws.CNC_PlaceSawValleyHipRidge(bal, fcp, plane1, plane2);
						}

						// -- groovings --
						if (prop.BotGroove == true)
						{
							NcPage page = new NcPage(bal, eRefPageTyp.BOTTOM);

							// For the bottom groove, both planes are displaced in parallel by the
							// negative thicknesses. The cut is placed from a point 0.2 along the
							// bottom page, at half its depth.
							Vector3 prp = page.matrix.MultPoint(new Vector3(0.2, 0, -0.5 * page.sizeZ));

							PlanePN pa1 = plane1.Clone() as PlanePN;
							PlanePN pa2 = plane2.Clone() as PlanePN;

							pa1.InParallelDisplace(-thickness1);
							pa2.InParallelDisplace(-thickness2);

							CncSaws.CNC_PlaceSawValleyHipRidge(bal, prp, pa1, pa2);
						}

						return bal;
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);
				return null;
			}
		}

		/// <summary>
		/// Returns null when placing fails, so AVGetBeamNode never runs on stale planes.
		/// </summary>
		public NcNode GetNcNode(CyRoofEdge edge)
		{
			if (this.ComputePlacingParameter(edge) == true)
			{
				// create node
				NcNode ncnode = this.AVGetBeamNode();

				return ncnode;
			}
			else
				return null;
		}

		/// <summary>
		/// Only recomputes MinThickness on the properties; the ray is discarded.
		/// </summary>
		public void ComputeMinCrossHeigth()
		{
			this.AVGetBeamRay();
		}

		/// <summary>
		/// The dialog element is placed on the first edge only. After OK, the whole roof is
		/// recorded for undo and taken out of the document while one new element per edge is added.
		/// The roof is then rebuilt and reinserted. An empty edgeList throws at edgeList[0]; that
		/// exception is caught and logged.
		/// </summary>
		public static void CreateAndInsert(ToolMulti3D theTool, BeamAngleValleyProperties properties, List<CyRoofEdge> edgeList)
		{
			Brivelin.CyCore.Document doc = theTool.Document;
			bool restore = false;
			try
			{
				BFoil foil = theTool.FoilRef;
				string undoText = theTool.UndoTextRef;

				// clone properties only, no child elements,  no tags (for global update of a/v-beams)
				BeamAngleValleyProperties properties2 = properties.Clone() as BeamAngleValleyProperties;
				if (properties2 == null)
					return;

				if (properties2.IsValley == false)
				{
					properties2.Bough.Name = ResourceHelper.GetString("strAngleRafter");
				}
				else
				{
					properties2.Bough.Name = ResourceHelper.GetString("strValleyRafter");
				}

				// determine parent roof "object"
				CyRoofEdge edgeRef = edgeList[0];
				// The parent roof is taken from the first edge's surface and assumed to own every
				// edge in the list.
				BaseRoofSurface brs = edgeRef.Info.ParentSurface.Tag as BaseRoofSurface;
				BaseRoofShape parentRoof = brs.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;

				if (parentRoof == null)
					throw new Exception("no parent roof was found");

				// element for the dialog
				BeamAngleValley dlg = new BeamAngleValley(doc, properties2);

				if (dlg != null)
				{
					// compute parameter for dialog display
					dlg.ComputePlacingParameter(edgeRef);

					if (System.Windows.Forms.DialogResult.OK == dlg.ShowDialog(Brivelin.CyCore.Application.MDIParent))
					{
						TreeUndoEntry undoEntry = new TreeUndoEntry(doc, Brivelin.CyCore.UndoRedo.UndoManager.UndoType.Modified, undoText);
						undoEntry.AddUndoElement(parentRoof);
						// The undo entry is closed before the roof tree is removed, so it captures
						// the roof as it was.
						undoEntry.CloseEntry();

						restore = RennotraUtils.GetDisableAllViewMans(doc);
						parentRoof.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);

						foreach (CyRoofEdge edge in edgeList)
						{
							try
							{
								// building selected roof edge
								properties2.Bough.Tag = null;
								// Each edge gets its own element and its own properties clone, so
								// edits to one beam's properties do not reach the others.
								dlg = new BeamAngleValley(doc, properties2.Clone() as BeamAngleValleyProperties);
								dlg.ComputePlacingParameter(edge);
								NcNode ncNode = dlg.GetNcNode(edge);

								// insert
								if (ncNode != null)
								{
									NcTree t = new NcTree();
									dlg.Bough = t.Root.AddClient(ncNode);
									// The node is built relative to the roof base, so it is lifted
									// by the roof level here.
									dlg.Bough.Movements.Add(new NcMovementTranslation(new Vector3(0.0, 0.0, parentRoof.GetLevelZ())));

									BaseRoofSurface bsrf = edge.Info.ParentSurface.Tag as BaseRoofSurface;
									BaseRoofCrease brc = bsrf.FindParent(typeof(BaseRoofCrease)) as BaseRoofCrease;
									// The element is attached to the roof section above the crease
									// that owns the edge's parent surface.
									BaseRoofSection brs3 = brc.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
									brs3.AddChildElement(dlg, false);								
								}
							}
							catch (Exception ex)
							{
								// A failing edge is logged and skipped; the remaining edges are
								// still built.
								Logging.Log(null, ex.StackTrace, LoggingType.Information);
							}
						}

						bool modify = RoofUtils.AskTimberDetailsRestrict(parentRoof);
						parentRoof.ConstructSolidGeometryEx(true, modify, true);
						parentRoof.InsertTreeToDocument(TreeArgs.defaultTreeArgs, foil, true);
						// The caller's properties receive those of the element built for the last
						// edge.
						properties.CopyValuesFrom(dlg.BeamProperties);
					}
				}
			}
			catch( Exception ex )
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);

			}
			finally
			{
				// View managers are re-enabled only if they were disabled here, including after an
				// exception.
				if( restore == true )
					doc.EnableAllViewMans(true);
			}
		}


        /// <summary>
        /// On Modify, a beam inside a roof has the whole roof replaced in the document; a
        /// standalone beam only rebuilds its own solid. The base handler runs in every case.
        /// </summary>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
            try
            {
                BaseRoofShape parentRoof = null;

				switch (eventArgs.Description)
                {
                    case BaseObjectEventDescription.Modify:
						parentRoof = this.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
                        if (parentRoof != null)
                        {
                            parentRoof.ReplaceRoofInDocument(false, null);
                        }
                        else
                        {
                            this.ConstructSolidGeometry();
                        }
                        break;
                }

                base.UpdateModified(eventArgs);
            }
            catch (Exception ex)
			{
				Logging.Log( null, ex.StackTrace, LoggingType.Exception);
			}
        }

		/// <summary>
		/// The base transform is applied first, then the same matrix moves the edge and both planes
		/// so the stored geometry follows the element. A failure after the base call is only
		/// logged.
		/// </summary>
		public override void TransformCoordinates(Brivelin.CyMath.Matrix4 relTrans)
		{
			base.TransformCoordinates(relTrans);
			try
			{
				// edge
				this.EdgeCoords.Transform(relTrans);

				// planes
				Matrix34 relTrans34 = relTrans.GetMatrix34();
				this.plane1.Trans(relTrans34);
				this.plane2.Trans(relTrans34);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex.StackTrace, LoggingType.Exception);
			}
		}

		/// <summary>
		/// Returns the first BeamAngleValleyProperties entry, or null. The cross-section properties
		/// below dereference it without a check.
		/// </summary>
		public BeamAngleValleyProperties BeamProperties
		{
			get
			{
				foreach (AECProperties prp in this.Properties)
				{
					BeamAngleValleyProperties p = prp as BeamAngleValleyProperties;

					if (p != null)
						return p;
				}
				return null;
			}
		}


		public override eBeamDrawingType BeamDrawingType
		{
			get
			{
				return eBeamDrawingType.eBeamAngleValley;
			}
		}

		public override double CrossSectionHeight
		{
			get
			{
				return this.BeamProperties.Height;
			}
		}

		public override double CrossSectionWidth
		{
			get
			{
				return this.BeamProperties.Width;
			}
		}

		public override Transform3D TextureTransform
		{
			get
			{
				return this.BeamProperties.TextureTransform;
			}
		}

		#endregion


		#region private

		/// <summary>
		/// Backing field of EdgeCoords.
		/// </summary>
		private Line3 air = new Line3();

		/// <summary>
		/// The two side planes, set by ComputePlacingParameter, swapped by AVGetBeamRay when needed
		/// and moved by TransformCoordinates.
		/// </summary>
		public Brivelin.CyMath.PlanePN plane1 = new Brivelin.CyMath.PlanePN();
		public Brivelin.CyMath.PlanePN plane2 = new Brivelin.CyMath.PlanePN();

		#endregion
	}
}
