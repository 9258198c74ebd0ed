using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Brivelin.CyMath;
using static Brivelin.CyMath.Util;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyPlugIn;
using Brivelin.CyGUI.Drawing;
using Brivelin.CySolid;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.Sections;
using Brivelin.CyMath.HiddenLine;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Section viewmanager, representation of a SectionData2D in a Drawing2D.
	/// </summary>
	[Serializable()]
	public class ViewManSection : ViewMan2D
	{
		/// <summary>
		/// Holds data about a triangle created during the compute of a cutted
		/// mesh object or solid.
		/// </summary>
		public class TriangleInfo
		{
			/// <summary>
			/// The base object that was represented by this triangle.
			/// </summary>
			public BaseObject baseObject;
			/// <summary>
			/// The mesh object that was represented by this triangle or null.
			/// </summary>
			public TriangledObject triangledObject;
			/// <summary>
			/// The orginal polygon of the solid face or null.
			/// </summary>
			public Poly3Ex poly;
			/// <summary>
			/// True if this triangle was created from a clipped mesh.
			/// </summary>
			public bool clipped;
		}
		/// <summary>
		/// Base class for a triangled object.
		/// </summary>
		public abstract class TriangledObject
		{
			/// <summary>
			/// A list of triangles for the hidden line removal algorithm.
			/// </summary>
			public Triangle3List faceTris;
			/// <summary>
			/// A list of triangles for the hidden line removal algorithm.
			/// These are triangles that are clipped by the section planes.
			/// </summary>
			public Triangle3List clippedFaceTris;

			/// <summary>
			/// The properties for unclipped drawing.
			/// </summary>
			public LineProperties lineProps;
			/// <summary>
			/// The properties for unclipped drawing.
			/// </summary>
			public FillProperties fillProps;
			/// <summary>
			/// The properties for clipped drawing.
			/// </summary>
			public LineProperties clippedLineProps;
			/// <summary>
			/// The properties for clipped drawing.
			/// </summary>
			public FillProperties clippedFillProps;

			/// <summary>
			/// The v2d object behavior flags.
			/// </summary>
			public V2DObjectBehaviorFlags objectBehaviorFlags;

			/// <summary>
			/// Class constructor
			/// </summary>
			public TriangledObject()
			{
				faceTris = new Triangle3List();
				clippedFaceTris = new Triangle3List();
			}
		}
		/// <summary>
		/// Represents a CyCore Solid.
		/// </summary>
		public class SolidInfo : TriangledObject
		{
			/// <summary>
			/// The solid object.
			/// </summary>
			public Solid solid;
			/// <summary>
			/// The faceted polymitive data.
			/// </summary>
			public Poly3ExList facePolys;
			/// <summary>
			/// The faceted polymitive, clipped data.
			/// </summary>
			public Poly3ExList clippedFacePolys;

			/// <summary>
			/// Class constructor
			/// </summary>
			public SolidInfo(Solid solid, Matrix4 viewTrans)
			{
				// The solid is transformed in place; the caller passes its own copy, so after this
				// call it lives in view coordinates and z points towards the viewer.
				this.solid = solid;
				this.solid.Transform(viewTrans);

				facePolys = new Poly3ExList();
				clippedFacePolys = new Poly3ExList();
				// Faces are split by material: faces with MaterialVoid are the cut surfaces
				// created by Split, all others are the original surface. Both lists must use the
				// same id that Split was called with.
				facePolys.AddRange(this.solid.GetFacesPolysMaterialSpecific(MaterialVoid, false));
				clippedFacePolys.AddRange(this.solid.GetFacesPolysMaterialSpecific(MaterialVoid, true));

				ComputeTris(facePolys, faceTris);
				ComputeTris(clippedFacePolys, clippedFaceTris);

				// The lists are kept for the lifetime of the view, so spare capacity is released.
				faceTris.TrimToSize();
				clippedFaceTris.TrimToSize();
			}

			/// <summary>
			/// Creates triangles for a polygon and adds them to specified triangle list.
			/// </summary>
			private void ComputeTris(Poly3ExList polys, Triangle3List tris)
			{
				Triangle3List triangles;
				foreach (Poly3Ex poly in polys)
				{
					Plane polyPlane = poly.GetPolygonPlane();
					if (polyPlane == null)
						continue;

					// skip holes and backfaces
					if (poly.ContourCount == 1)
					{
						if (polyPlane.Normal.z <= 0)
							continue;
					}
					else
					{
						if (polyPlane.Normal.z >= 0)
							continue;
					}

					triangles = Tesselator.Tesselate(poly);
					if (triangles != null && triangles.Count > 0)
					{
						// Neighbour flags must be set before the triangles go to the hidden-line
						// pass, which reads them to hide inner edges.
						TriangleNeighbours.FindNeighbours(triangles);

						foreach (Triangle3 tri in triangles)
						{
							// The tag lets the hidden-line result find the original face so a cut
							// face can be drawn as one polygon.
							tri.Tag = poly;
							// Degenerate triangles are left out; they add nothing visible and can
							// upset the hidden-line computation.
							if (!Util.NearZero(tri.Area))
								tris.Add(tri);
						}
					}
				}
			}
		}
		/// <summary>
		/// Represents a CyVisu Mesh.
		/// </summary>
		public class MeshInfo : TriangledObject
		{
			//---------------
			// Member vars
			//---------------
			ISceneNode meshObject;

			/// <summary>
			/// Class constructor
			/// </summary>
			public MeshInfo(ISceneNode meshObject, Matrix4 viewTrans,
				Representation2D reprFlags)
			{
				this.meshObject = meshObject;

				ComputeTris(meshObject, viewTrans, reprFlags);

				faceTris.TrimToSize();
				clippedFaceTris.TrimToSize();
			}

			/// <summary>
			/// Converts mesh face to triangles using specified view transformation.
			/// </summary>
			private void ComputeTris(ISceneNode node, Matrix4 viewTrans,
				Representation2D reprFlags)
			{
				if (node == null || viewTrans == null)
					return;

				IDisplayList displayList = node.DisplayList;
				if (displayList != null)
				{
					// Node transform first, then the view transform, so vertices end in view space
					// with the node's placement applied.
					Matrix4 transform = node.WorldTransform.Matrix * viewTrans;

					int[] indices = new int[3];
					Vector3 v1 = new Vector3();
					Vector3 v2 = new Vector3();
					Vector3 v3 = new Vector3();
					Triangle3List tempTris = new Triangle3List();

					for (int i = 0; i < displayList.FaceCount; i++)
					{
						displayList.GetFace(i, ref indices[0],
							ref indices[1], ref indices[2]);
						// Faces with a negative index are skipped.
						if (indices[0] < 0 || indices[1] < 0 || indices[2] < 0)
							continue;

						displayList.GetVertex(indices[0], v1);
						displayList.GetVertex(indices[1], v2);
						displayList.GetVertex(indices[2], v3);
						v1.Transform(transform);
						v2.Transform(transform);
						v3.Transform(transform);

						Triangle3 tri = new Triangle3(v1, v2, v3);
						// Only triangles facing the viewer (z > 0) are kept; mesh triangles are
						// never put into clippedFaceTris.
						if (tri.Normal.z > 0)
							tempTris.Add(tri);
					}

					// Test if triangles could change the hidden line rendering.
					// If not, skip these triangles
					//
					if ((reprFlags & Representation2D.MeshObjectsContour) == Representation2D.MeshObjectsContour)
						TriangleNeighbours.FindNeighbours(tempTris);

					faceTris.AddRange(tempTris);
				}

				// Children are processed recursively with the same view transform because each
				// child supplies its own world transform.
				for (int c = 0; c < node.ChildCount; c++)
				{
					ComputeTris(node.GetChild(c), viewTrans, reprFlags);
				}
			}
		}
		/// <summary>
		/// A list of styled triangles.
		/// </summary>
		public class TriangledObjectList : System.Collections.Generic.List<TriangledObject>
		{
		}

		/// <summary>
		/// A dictionary that maps BaseObject to a list of styled triangles.
		/// </summary>
		private class MapBaseToTriangledObjectLists :
			Dictionary<BaseObject, TriangledObjectList>
		{
		}

		#region Delayed Insert List
		/// <summary>
		/// A list that allows deferred insertion of a BaseObjects representation.
		/// </summary>
		private class DelayedInsertList : List<Entry>
		{
			//---------------
			// Member vars
			//---------------
			ViewMan viewMan;
			bool inserting;

			public DelayedInsertList(ViewMan viewMan)
			{
				this.viewMan = viewMan;
				inserting = false;
			}

			public bool Inserting
			{
				get { return inserting; }
			}

			/// <summary>
			/// Holds at most one pending entry per base object: a second request for the same
			/// object replaces the first. Entries without base object are ignored.
			/// </summary>
			public void AddEntry(Entry entry)
			{
				if (entry.BaseObject == null)
					return;

				int i;
				bool match = false;
				for (i = 0; i < Count; i++)
				{
					if (entry.BaseObject == this[i].BaseObject)
					{
						match = true;
						break;
					}
				}
				if (match)
					this[i] = entry;
				else
					Add(entry);
			}

			public void RemoveEntry(BaseObject baseObject)
			{
				for (int i = Count - 1; i >= 0; i--)
				{
					if (baseObject == this[i].BaseObject)
						RemoveAt(i);
				}
			}

			public void InsertAllEntries()
			{
				// While true, InsertMeshObject inserts immediately instead of queuing again; the
				// finally resets the flag even if an insert throws, and in that case the list is
				// not cleared.
				inserting = true;
				try
				{
					foreach (Entry entry in this)
					{
						entry.Insert(viewMan);
					}
					// Cleared only after all entries were inserted; entries must not be added
					// while the foreach runs.
					Clear();
				}
				finally
				{
					inserting = false;
				}
			}
		}

		/// <summary>
		/// Represents a insertion request.
		/// </summary>
		private abstract class Entry
		{
			//---------------
			// Member vars
			//---------------
			private BaseObject baseObject;
			private LineProperties lineProps;
			private FillProperties fillProps;
			private V2DObjectBehaviorFlags behaviorFlags;
			private int priority;

			public abstract void Insert(ViewMan viewMan);

			protected Entry(BaseObject baseObject,
				LineProperties lineProps, FillProperties fillProps,
				V2DObjectBehaviorFlags behaviorFlags, int priority)
			{
				this.baseObject = baseObject;
				this.lineProps = lineProps;
				this.fillProps = fillProps;
				this.behaviorFlags = behaviorFlags;
				this.priority = priority;
			}

			public BaseObject BaseObject
			{
				get { return baseObject; }
			}
			public LineProperties LineProps
			{
				get { return lineProps; }
			}
			public FillProperties FillProps
			{
				get { return fillProps; }
			}
			public V2DObjectBehaviorFlags BehaviorFlags
			{
				get { return behaviorFlags; }
			}
			public int Priority
			{
				get { return priority; }
			}
		}
		/// <summary>
		/// Represents a mesh object insertion request.
		/// </summary>
		private class MeshEntry : Entry
		{
			private ISceneNode meshObject;

			public MeshEntry(BaseObject baseObject, ISceneNode meshObject,
				LineProperties lineProps, FillProperties fillProps,
				V2DObjectBehaviorFlags behaviorFlags, int priority)
				: base(baseObject, lineProps, fillProps, behaviorFlags, priority)
			{
				this.meshObject = meshObject;
			}

			public override void Insert(ViewMan viewMan)
			{
				ViewManSection viewManSection = viewMan as ViewManSection;
				if (viewManSection != null)
				{
					viewManSection.InsertMeshObject(BaseObject, meshObject, LineProps,
						FillProps, BehaviorFlags, Priority);
				}
			}
		}
		#endregion

		//----------------
		// Member vars
		//----------------
		/// <summary>
		/// Material id of the faces created by a split.
		/// </summary>
		private const int MaterialVoid = -4711;

		protected SectionData sectionData;
		MapBaseToTriangledObjectLists baseTrisDict = new MapBaseToTriangledObjectLists();
		DelayedInsertList delInsertList;
		bool recalc;
		LineProperties m_ClipLineProps;
		FillProperties m_ClipDefaultFillProps;
		LineProperties m_NoClipLineProps;
		FillProperties m_NoClipFillProps;
		bool applyClipFillGenerally;

		#region Constructors, Clone
		/// <summary>
		/// Class constructor (default)
		/// </summary>
		public ViewManSection(Document doc, Matrix4 viewTrans, SectionData sectionData)
			: base(doc, viewTrans)
		{
			if (sectionData == null)
				throw new BaseArgumentNullException("sectionData");

			this.sectionData = sectionData;

			// Don't display invisible types in sections, except ceilings.
			foreach (Type type in Application.InvisibleTypes)
			{
				if (type.ToString() != "Brivelin.CyAEC.Elements.BaseCeiling")
					ViewVisibilities.ExcludedBaseObjectTypes.Add(type);
			}

			delInsertList = new DelayedInsertList(this);
			InitializePropertiesV5();
		}
		/// <summary>
		/// Class copy - constructor.
		/// </summary>
		public ViewManSection(ViewManSection source)
			: base(source)
		{
			sectionData = (SectionData)source.sectionData.Clone();
			// Properties are deep-copied so changing the clone's styles does not change the
			// source. The pending insert list and triangle cache are not copied; the clone starts
			// empty.
			m_ClipDefaultFillProps = new FillProperties(source.m_ClipDefaultFillProps);
			m_ClipLineProps = new LineProperties(source.m_ClipLineProps);
			m_NoClipFillProps = new FillProperties(source.m_NoClipFillProps);
			m_NoClipLineProps = new LineProperties(source.m_NoClipLineProps);

			delInsertList = new DelayedInsertList(this);
			applyClipFillGenerally = source.applyClipFillGenerally;
		}
		/// <summary>
		/// Class constructor for deserialization.
		/// </summary>
		protected ViewManSection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			sectionData = (SectionData)info.GetValue("SectionData", typeof(SectionData));

			// ApplyClipFill was only written from version 3; a missing value is logged and the
			// flag keeps false.
			if (ViewManVersion >= 3)
			{
				try
				{
					applyClipFillGenerally = (bool)info.GetValue("ApplyClipFill", typeof(bool));
				}
				catch (SerializationException ex)
				{
					Logging.Log(this, "Deserialization constructor", ex.Message,
						LoggingType.Puplication);
				}
			}

			if (ViewManVersion >= 1)
			{
				m_ClipLineProps = (LineProperties)info.GetValue("ClipLineProps", typeof(LineProperties));
				m_ClipDefaultFillProps = (FillProperties)info.GetValue("ClipDefaultFillProps", typeof(FillProperties));
				m_NoClipLineProps = (LineProperties)info.GetValue("NoClipLineProps", typeof(LineProperties));
				m_NoClipFillProps = (FillProperties)info.GetValue("NoClipFillProps", typeof(FillProperties));
			}

			// We don't serialize v5 data
			if (ViewManVersion == 0)
				InitializePropertiesV5();

			delInsertList = new DelayedInsertList(this);
		}

		/// <summary>
		/// Clone this object.
		/// </summary>
		public override object Clone()
		{
			ViewManSection viewManSection = new ViewManSection(this);
			// A clone must not share the identity of its source.
			viewManSection.viewManGuid = Guid.NewGuid();
			return viewManSection;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Getter, quick test to determine if a view manager is inserting
		/// representations in view specific mode.
		/// </summary>
		public override bool PrefersViewSpecific
		{
			get { return true; }
		}
		/// <summary>
		/// Access the SectionData object of this ViewManSection.
		/// </summary>
		public SectionData SectionData
		{
			get { return sectionData; }
		}
		/// <summary>
		/// Enables or disables hidden line removal.
		/// </summary>
		public bool HiddenLineRemoval
		{
			get { return (RepresentationFlags & Representation2D.HiddenLineSection) == Representation2D.HiddenLineSection; }
			set
			{
				if (value)
					RepresentationFlags |= Representation2D.HiddenLineSection;
				else
					RepresentationFlags &= ~Representation2D.HiddenLineSection;
			}
		}
		/// <summary>
		/// Line properties of clipped representations.
		/// </summary>
		public LineProperties ClipLineProps
		{
			set { m_ClipLineProps = value; }
			get { return m_ClipLineProps; }
		}
		/// <summary>
		/// FillProperties of clipped representations
		/// </summary>
		public FillProperties ClipDefaultFillProps
		{
			set { m_ClipDefaultFillProps = value; }
			get { return m_ClipDefaultFillProps; }
		}
		/// <summary>
		/// Determines if the clip fill properties are applied generally.
		/// </summary>
		public bool ApplyClipFillPropsGenerally
		{
			set { applyClipFillGenerally = value; }
			get { return applyClipFillGenerally; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// The six clipping planes of a 3D element
		/// </summary>
		/// <remarks>The Planes are ordered as depicted below, seen from the 
		/// right side (aka positive x-axis begins after):
		/// <pre>
		///   |  Z
		///   |  |
		///   |  | 
		///   | 2|
		/// X |  |  
		/// -----------
		///      \        0  Viewing axis
		///    1  \|/ 
		///   5    4   3
		/// </pre>
		/// The order can also be retrieved from the enumeration ViewClippingPlane,
		/// which is originally intended for the standard three-view orthogonal
		/// orientation of control.
		/// </remarks>
		/// <returns>An array of Planes depicting the planes bordering the 3D 
		/// element, or null if no element is assigned.</returns>
		public Plane[] GetClippingPlanes()
		{
			Plane[] Planes = null;
			if (sectionData != null)
				Planes = sectionData.GetClippingPlanes();
			return Planes;
		}
		/// <summary>
		/// Test, if a boundingbox inside the clipping planes.
		/// </summary>
		public bool InsideClippingPlanes(BBox3 bBox)
		{
			if (bBox == null)
				throw new BaseArgumentNullException("bBox");

			// Get clipping planes and test them
			Plane[] clippingPlanes = null;
			if (sectionData != null)
				clippingPlanes = sectionData.GetClippingPlanes();

			// Needed because the corner tests below would have nothing to test against.
			if (clippingPlanes == null)
				throw new BaseNullReferenceException("ViewManSection: " +
					"Clipping-Planes unexpectedly null");

			// The 8 vertices of the box
			Vector3 pMin = bBox.min;
			Vector3 pMax = bBox.max;
			Vector3 pTtl = new Vector3(pMin.x, pMin.y, pMin.z);
			Vector3 pBtl = new Vector3(pMin.x, pMax.y, pMin.z);
			Vector3 pBtr = new Vector3(pMax.x, pMax.y, pMin.z);
			Vector3 pTtr = new Vector3(pMax.x, pMin.y, pMin.z);
			Vector3 pTbl = new Vector3(pMin.x, pMin.y, pMax.z);
			Vector3 pBbl = new Vector3(pMin.x, pMax.y, pMax.z);
			Vector3 pBbr = new Vector3(pMax.x, pMax.y, pMax.z);
			Vector3 pTbr = new Vector3(pMax.x, pMin.y, pMax.z);

			PlaneSide planeSide; 
			foreach (Plane clippingPlane in clippingPlanes)
			{
				if (clippingPlane == null) continue;

				planeSide = clippingPlane.GetPlaneSide(pTtl);
				if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
				{
					planeSide = clippingPlane.GetPlaneSide(pBtl);
					if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
					{
						planeSide = clippingPlane.GetPlaneSide(pBtr);
						if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
						{
							planeSide = clippingPlane.GetPlaneSide(pTtr);
							if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
							{
								planeSide = clippingPlane.GetPlaneSide(pTbl);
								if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
								{
									planeSide = clippingPlane.GetPlaneSide(pBbl);
									if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
									{
										planeSide = clippingPlane.GetPlaneSide(pBbr);
										if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
										{
											planeSide = clippingPlane.GetPlaneSide(pTbr);
											if (planeSide != PlaneSide.Left && planeSide != PlaneSide.Inside)
												return false;
										}
									}
								}
							}
						}
					}
				}
			}

			return true;
		}
		/// <summary>
		/// Enables this ViewMan with specified immediateUpdate.
		/// </summary>
		public override void Enable(bool immediateUpdate)
		{
			// Pending inserts happen before the hidden-line rebuild so queued meshes are part of
			// it.
			if (!IsFrozen)
			{
				// Insert representations that where requested before
				// this view man was enabled
				delInsertList.InsertAllEntries();

				// When hidden line removal is enabled, recalculate V2D objects
				if (HiddenLineRemoval)
					RecalculateContent();
			}

			base.Enable(immediateUpdate);
		}
		/// <summary>
		/// Remove specified BaseObject and its v2dobjects.
		/// </summary>
		public override void RemoveBaseObject(BaseObject baseObject, bool updateOnly)
		{
			// Removing triangle data forces the next hidden-line pass to rebuild.
			if (baseTrisDict.ContainsKey(baseObject))
			{
				baseTrisDict.Remove(baseObject);
				recalc = true;
			}

			// Remove pending insert requests
			delInsertList.RemoveEntry(baseObject);

			base.RemoveBaseObject(baseObject, updateOnly);
		}
		/// <summary>
		/// Insert all objects (base objects) of active drawing into
		/// this view worlds, without deleting them before. Intended repainting
		/// on sucn changes as a modified viewmatrix.
		/// </summary>
		public override void InsertAllObjects()
		{
			bool disabled = false;
			// Not allowed to add representations to active viewman
			if (viewManagerEnabled)
			{
				Disable(false);
				disabled = true;
			}

			BGroup group = document.DocumentGroup;
			foreach (BaseObject bo in group.BaseObjectList)
			{
				InsertRepresentation(bo);
			}

			if (disabled)
				Enable(true);
		}
		/// <summary>
		/// Remove all objects (base objects) of active drawing.
		/// </summary>
		public override void RemoveAllObjects(bool updateOnly)
		{
			// Not allowed to remove representations to active viewman
			bool disabled = false;
			if (viewManagerEnabled)
			{
				Disable(false);
				disabled = true;
			}

			BGroup group = document.DocumentGroup;
			foreach (BaseObject baseObject in group.BaseObjectList)
			{
				baseObject.RemoveRepresentation(this, updateOnly);
			}

			if (disabled)
				Enable(true);
		}

		// Reinsert objects on change of frozen state
		protected override void FrozenStateChanged(bool toFrozen)
		{
			// Leaving frozen state with the view enabled runs a full disable/enable so queued
			// inserts and the hidden-line pass are done.
			if (!toFrozen && ViewManagerEnabled)
			{
				// Reset
				Disable(true);
				Enable(true);
			}

			base.FrozenStateChanged(toFrozen);
		}
		/// <summary>
		/// Reinserts all objects.
		/// </summary>
		protected override void AdjustToRepresentationFlags()
		{
			ReInsertAllObjects();
		}

		/// <summary>
		/// Returns a value indicating whether a point is inside or outside of the 
		/// array of Planes. The resulting PlaneSide is determined by the first
		/// negative PlaneSide found in an array element <see cref="Plane.Normal">
		/// Plane normal</see> dotted with the point.
		/// </summary>
		/// <param name="point">A Vector3 pointing at a position in space.</param>
		/// <param name="clippingPlanes">An array of Planes depicting the planes
		/// bordering the 3D element.</param>
		/// <remarks>For quick testing use <see cref="InsideClipPlanes"/></remarks>
		/// <returns>A PlaneSide value indicating the located halfspace.</returns>
		protected virtual PlaneSide GetClipPlanesSide(Vector3 point, Plane[] clippingPlanes)
		{
			if (point == null)
				throw new BaseArgumentNullException("point");
			if (clippingPlanes == null)
				throw new BaseArgumentNullException("clippingPlanes");

			// Right of any plane means outside and wins at once. Otherwise, lying on at least one
			// plane gives Inside, else Left.
			bool inside5Plane = false;
			foreach (Plane plane in clippingPlanes)
			{
				if (plane == null)
					continue;
		
				PlaneSide planeSide = plane.GetPlaneSide(point);
				if (planeSide == PlaneSide.Right)
					return PlaneSide.Right;
				if (planeSide == PlaneSide.Inside)
					inside5Plane = true;
			}
			
			if (inside5Plane)
				return PlaneSide.Inside;
			
			return PlaneSide.Left;
		}
		/// <summary>
		/// Tests if a point is inside the clipping planes
		/// </summary>
		/// <param name="point">A point in space</param>
		/// <param name="clippingPlanes">An array of Planes depicting the planes
		/// bordering the 3D element.</param>
		/// <returns>True if the point lies within the planes, false if not.</returns>
		protected virtual bool InsideClipPlanes(Vector3 point, Plane[] clippingPlanes)
		{
			// Points lying on a plane count as inside.
			return (PlaneSide.Right != GetClipPlanesSide(point, clippingPlanes));
		}
		/// <summary>
		/// Delivers a clipped segment of line within the clipping planes.
		/// </summary>
		/// <param name="point1">Point one of segment to clip</param>
		/// <param name="point2">Point two of segment to clip</param>
		/// <param name="clippingPlanes">The planes that cut the element</param>
		/// <returns>Null, if line is outside, otherwise its segment inside the
		/// clipping planes.</returns>
		protected virtual Line3 GetClippedLineSegment(Vector3 point1, Vector3 point2,
			Plane[] clippingPlanes)
		{
			// Has some part of the line to be clipped?
			bool insideP1 = InsideClipPlanes(point1, clippingPlanes);
			bool insideP2 = InsideClipPlanes(point2, clippingPlanes);

			// Both end points inside: returned unchanged, even if the segment leaves the region in
			// between.
			if (insideP1 && insideP2)
				return new Line3(point1, point2);

			Vector3 point1Clipped = new Vector3(point1);
			Vector3 point2Clipped = new Vector3(point2);
			// Collect intersections of line with clipping planes
			Vector3List pointsInside = new Vector3List();
			foreach (Plane plane in clippingPlanes)
			{
				if (plane == null)
					continue;

				Vector3 normal = new Vector3(plane.Normal);
				// A point on the plane is taken as Normal * D.
				Vector3 pointOfPlane = new Vector3() + normal * plane.D;

				Vector3 isc = Vector3.IntersectionLinePlane(
					point1Clipped, point2Clipped, pointOfPlane, normal);
				// Found intersection between line and current plane
				if (isc != null && Vector3.OnLineSegment(isc, point1Clipped, point2Clipped))
				{
					// Adjust some part of the line which was outside the clipping planes
					if (insideP1 || insideP2)
					{
						if (insideP1)
							point2Clipped = isc;
						else
							point1Clipped = isc;
					}
					else // both points outside
					{
						pointsInside.Add(isc);
					}
				}
			}

			if (insideP1 || insideP2)
				return new Line3(point1Clipped, point2Clipped);

			// Now test the intersection points
			Vector3List intersections = new Vector3List();
			foreach (Vector3 pointP1 in pointsInside)
			{
				if (InsideClipPlanes(pointP1, clippingPlanes))
					intersections.Add(pointP1);
			}

			// With both ends outside, the segment is kept only when exactly two crossings lie
			// inside all planes; a segment through an edge or corner can give more and is then
			// dropped.
			if (intersections.Count == 2)
				return new Line3(intersections[0], intersections[1]);
			
			return null;
		}
		/// <summary>
		/// Delivers a line within the clipping planes.
		/// </summary>
		/// <param name="point1">Point one of infinite line</param>
		/// <param name="point2">Point two of infinite line</param>
		/// <param name="clippingPlanes">The planes that cut the element</param>
		/// <returns>Null, if line is outside, otherwise its segment inside the
		/// clipping planes.</returns>
		protected virtual Line3 ClipInfiniteLine(Vector3 point1, Vector3 point2,
			Plane[] clippingPlanes)
		{
			// Collect intersections of line with clipping planes
			Vector3List pointsInside = new Vector3List();
			foreach (Plane plane in clippingPlanes)
			{
				if (plane == null)
					continue;

				Vector3 normal = new Vector3(plane.Normal);
				Vector3 pointOfPlane = new Vector3() + normal * plane.D;

				Vector3 isc = Vector3.IntersectionLinePlane(
					point1, point2, pointOfPlane, normal);
				// Found intersection between line and current plane
				if (isc != null)
					pointsInside.Add(isc);
			}

			// Now test the intersection points
			Vector3List intersections = new Vector3List();
			foreach (Vector3 pointP1 in pointsInside)
			{
				if (InsideClipPlanes(pointP1, clippingPlanes))
					intersections.Add(pointP1);
			}

			// As for segments, exactly two crossings inside all planes define the kept piece;
			// otherwise null.
			if (intersections.Count == 2)
				return new Line3(intersections[0], intersections[1]);
			
			return null;
		}
		/// <summary>
		/// Gets a Q2Poly if all four points of the rectengular can be clipped against
		/// the planes else null.
		/// </summary>
		/// <param name="point1">A point of the rectangle</param>
		/// <param name="point2">A point of the rectangle</param>
		/// <param name="point3">A point of the rectangle</param>
		/// <param name="point4">A point of the rectangle</param>
		/// <param name="clippingPlanes">The clipping planes of the section</param>
		/// <returns>A Poly2Ex or null, if not entirely clippable against the planes</returns>
		protected virtual Poly2Ex GetClippedRect(
			Vector3 point1, Vector3 point2, Vector3 point3, Vector3 point4,
			Plane[] clippingPlanes)
		{
			bool insideP1 = InsideClipPlanes(point1, clippingPlanes);
			bool insideP2 = InsideClipPlanes(point2, clippingPlanes);
			bool insideP3 = InsideClipPlanes(point3, clippingPlanes);
			bool insideP4 = InsideClipPlanes(point4, clippingPlanes);

			Poly2Ex poly = null;
			Vector2List vertecies;
			// A rectangle wholly inside is projected directly without solid operations.
			if (insideP1 && insideP2 && insideP3 && insideP4)
			{
				vertecies = new Vector2List();
				vertecies.Add(new Vector2(WCtoViewManC(point1)));
				vertecies.Add(new Vector2(WCtoViewManC(point2)));
				vertecies.Add(new Vector2(WCtoViewManC(point3)));
				vertecies.Add(new Vector2(WCtoViewManC(point4)));
		
				poly = new Poly2Ex(new Poly2(vertecies, true));
				return poly;
			}

			// We have to clip against the section planes
			Vector3List planePoints = new Vector3List();
			planePoints.Add(point1);
			planePoints.Add(point2);
			planePoints.Add(point3);
			planePoints.Add(point4);
			Poly3 plane = new Poly3(planePoints, true);

			// ClipPoly3 returns null for an open poly or a rectangle outside a plane.
			Poly3 clippedPlane = ClipPoly3(plane, clippingPlanes);
			if (clippedPlane == null)
				return null;

			vertecies = new Vector2List();
			foreach (Vector3 ptB in clippedPlane.Points)
			{
				if (ptB == null)
					continue;

				vertecies.Add(new Vector2(WCtoViewManC(ptB)));
			}

			poly = new Poly2Ex(new Poly2(vertecies, true));

			return poly;
		}
		/// <summary>
		/// Clips a poly3 against the section planes 
		/// </summary>
		/// <param name="poly">The poly to clip</param>
		/// <param name="clippingPlanes">The clipping planes of the section</param>
		/// <returns>Null if nothing to clip, else the clipping result</returns>
		protected virtual Poly3 ClipPoly3(Poly3 poly, Plane[] clippingPlanes)
		{
			if (poly == null || !poly.Closed || clippingPlanes == null)
				return null;

			// We need a solid for csg
			Solid sdB = new Solid();
			// But solid is opened, so we construct it from
			// the following two poly-arrays:
			// 1. direct poly from array input
			// 2. reverted points from poly
			Vector3List piB = poly.Points.Copy();

			// Reversing           
			piB.Reverse();
			Poly3 polyB = new
				Poly3(piB, true);

			// Construct from poly-array
			Poly3List polyList = new Poly3List();
			polyList.Add(poly);
			polyList.Add(polyB);
		
			sdB.Construct(polyList);

			// One time clipping must be done
			bool success = false;

			// Iterate all clipping planes
			Solid backUpSd = new Solid(sdB);
			foreach (Plane piC in clippingPlanes)
			{
				if (piC == null)
					continue;

				// Clone solid
				Solid sdC = new Solid(backUpSd);

				// Prepare empty solids for the resulting
				// inside and outside solids, that will be
				// created when the input solid is cutted
				// by actual clipping plane.
				Solid sdA = new Solid();
				Solid sdC2 = new Solid();

				// A split-operation returns both results
				// inside B and outside A of the clip edge.
				// We only need the inside result for
				// the next step. This iterative split does
				// make it possible, to clip concave polys
				// that have created a cross space multiple times.
				sdC.Split(piC, sdA, sdC2, MaterialVoid);

				// Check if ouside clip side is empty
				if (!sdC2.IsEmpty)
				{
					// Free unused memory from previous loop

					backUpSd.Dispose();

					sdA.Dispose();

					// Backup inside split for next loop
					backUpSd = sdC2;

					// Success weight to true to know that some(at least one)
					// clipping was necessary
					success = true;
				}
				else if (!sdA.IsEmpty)
				{
					// Nothing remains inside this clipping plane
					return null;
				}
			} // foreach clippingPlanes ...

			// Fill output poly-array only if we had to split
			// with a clipping plane
			if (success)
			{

				// We need to pick the module out the poly-list
				Poly3ExList polys = backUpSd.FacesPolys();
				if (polys != null && polys.Count > 0)
				{
					// This should be a closed 2d-poly
					Poly3Ex facePoly = polys[0];
					return facePoly.Contours[0];
				}
				else
				{
					return poly;
				}
			} // end if success

			return poly;
		}
		/// <summary>
		/// Recalculates the V2D objects of sectioned or cutted elements.
		/// </summary>
		protected void RecalculateContent()
		{
			// Hidden-line output is rebuilt only when content changed since the last pass; recalc
			// is cleared first so an exception later in the pass does not cause an endless retry
			// loop on every enable. Frozen views and views without hidden line removal never
			// rebuild here.
			if (IsFrozen || !HiddenLineRemoval || !recalc)
				return;
			recalc = false;
			// Execute the hidden line algorithm
			var hlObject = new HiddenLine(eUnitOfMeasurement.Unitless);

			// Remove old section V2D objects
			foreach (BaseObject baseObject in baseTrisDict.Keys)
			{
				if (baseObject == null)
					continue;

				// The indexer throws if the base object has no entry in baseObjV2dObjListDict, so
				// every key in baseTrisDict is expected to have been given V2D objects before; the
				// null check only covers a stored null list.
				V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];
				if (v2dObjectList != null)
				{
					for (int i = v2dObjectList.Count - 1; i >= 0; i--)
					{
						// Only V2D objects tagged with a TriangleInfo came from an earlier
						// hidden-line pass; points, lines and polygons inserted directly keep
						// their place. The loop runs backwards so RemoveAt does not skip entries.
						V2DObject v2dObject = v2dObjectList[i];
						if (v2dObject != null && v2dObject.Tag as TriangleInfo != null)
						{
							v2dObjectList.RemoveAt(i);

							// When updates are accumulated the area of each removed object must be
							// invalidated, otherwise its old drawing stays on screen.
							if (accumulateUpdates)
							{
								V2DBoundingBox bbox = v2dObject.GetDrawingRect(this, null);
								invalidationRects.Add(bbox);
							}
						}
					}
				}

				// Add styled triangles to hidden line algorithm
				TriangledObjectList styledTriangles = baseTrisDict[baseObject];
				if (styledTriangles != null)
				{
					foreach (TriangledObject triObj in styledTriangles)
					{
						// unclipped triangles
						if (triObj.faceTris != null)
						{
							foreach (Triangle3 tri in triObj.faceTris)
							{
								// pack information
								TriangleInfo triInfo = new TriangleInfo();

								triInfo.baseObject = baseObject;
								triInfo.triangledObject = triObj;
								triInfo.clipped = false;
								triInfo.poly = tri.Tag as Poly3Ex;

								// enable edges
								bool edgeAB = !TriangleNeighbours.
									TriangleGetFlag(tri, 0);
								bool edgeBC = !TriangleNeighbours.
									TriangleGetFlag(tri, 1);
								bool edgeCA = !TriangleNeighbours.
									TriangleGetFlag(tri, 2);

								// add triangle
								hlObject.AddTriangle(tri.p1, tri.p2, tri.p3, edgeAB, edgeBC, edgeCA, false, triInfo);
							}
						}
						// clipped triangles
						if (triObj.clippedFaceTris != null)
						{
							foreach (Triangle3 tri in triObj.clippedFaceTris)
							{
								// pack information
								TriangleInfo triInfo = new TriangleInfo();

								triInfo.baseObject = baseObject;
								triInfo.triangledObject = triObj;
								triInfo.clipped = true;
								triInfo.poly = tri.Tag as Poly3Ex;

								// enable edges
								bool edgeAB = !TriangleNeighbours.
									TriangleGetFlag(tri, 0);
								bool edgeBC = !TriangleNeighbours.
									TriangleGetFlag(tri, 1);
								bool edgeCA = !TriangleNeighbours.
									TriangleGetFlag(tri, 2);

								// add triangle
								hlObject.AddTriangle(tri.p1, tri.p2, tri.p3, edgeAB, edgeBC, edgeCA, false, triInfo);
							}
						}
					}
				}
			} // foreach baseTrisDict
			// Get result
			Poly2List hlPoly2List = hlObject.Compute();

			// insert result as v2d objects
			if (hlPoly2List != null)
			{
				// Group hidden line polygons by BaseObject
				var clippedPolygons = new Dictionary<BaseObject,
					List<KeyValuePair<hPolyLine, TriangleInfo>>>();

				foreach (Poly2 poly in hlPoly2List)
				{
					// A direct cast, not "as": any polygon returned by Compute that is not an
					// hPolyLine throws here, so the null test only covers a null entry in the
					// list.
					hPolyLine hPolyLine = (hPolyLine)poly;
					if (hPolyLine == null)
						continue;

					TriangleInfo triInfo = hPolyLine.HiddenTag as TriangleInfo;
					if (triInfo == null)
						continue;

					List<KeyValuePair<hPolyLine, TriangleInfo>> keyValuePairList;
					// Results are grouped per base object so unclipped outlines and clipped faces
					// of one object are inserted together with that object's styles.
					if (!clippedPolygons.ContainsKey(triInfo.baseObject))
					{
						keyValuePairList = new
							List<KeyValuePair<hPolyLine, TriangleInfo>>();

						clippedPolygons.Add(triInfo.baseObject, keyValuePairList);
					}
					else
					{
						keyValuePairList = clippedPolygons[triInfo.baseObject];
					}
					keyValuePairList.Add(new KeyValuePair<hPolyLine,
						TriangleInfo>(hPolyLine, triInfo));
				}

				// Go  through all grouped polygons
				foreach (BaseObject baseObject in clippedPolygons.Keys)
				{
					// Get list of polygons, which belong to one base object
					List<KeyValuePair<hPolyLine, TriangleInfo>> listOfLinesInfo
						= clippedPolygons[baseObject];
					if (listOfLinesInfo == null)
						continue;

					// Unclipped polygons are taken as the shape of the object
					foreach (KeyValuePair<hPolyLine, TriangleInfo> kv in
														listOfLinesInfo)
					{
						hPolyLine polyLine = kv.Key;
						TriangleInfo triInfo = kv.Value;

						// Unclipped triangles give visible outline pieces only; each piece becomes
						// its own polygon with the uncut line and fill style.
						if (polyLine != null && triInfo != null && !triInfo.clipped &&
							null != polyLine.Points && polyLine.Points.Count > 0)
						{
							// Create a poly2EX from the polyline
							var hlPoly2 = new Poly2Ex();
							hlPoly2.Contours.Add(polyLine);
							// Create a visual block
							var polygon = new V2DPolygon(
								hlPoly2,
								triInfo.triangledObject.fillProps,
								triInfo.triangledObject.lineProps,
								triInfo.triangledObject.objectBehaviorFlags,
								triInfo.baseObject.DrawingPriority);

							// The visual block must know about the origin
							// of the value, e.g. the baseobject
							polygon.Tag = triInfo;

							// Insert block in visual display
							InsertV2DObject(triInfo.baseObject, polygon);
						}
					}

					// Collect the face polygons of clipped objects,
					// each face only once
					var clippedFaces = new Dictionary<Poly3Ex, TriangleInfo>();
					foreach (KeyValuePair<hPolyLine, TriangleInfo> kv in
														listOfLinesInfo)
					{
						TriangleInfo triInfo = kv.Value;
						if (triInfo == null || !triInfo.clipped)
							continue;

						// Get the original polygon of the object
						Poly3Ex polyOnShape = triInfo.poly;

						// If the object was, e.g. a mesh, we don't
						// have a valid poly, so we take the hidden
						// line polygon as clipped polygon.
						if (polyOnShape == null)
						{
							hPolyLine polyLine = kv.Key;
							if (polyLine != null && null != polyLine.Points
												&& polyLine.Points.Count > 0)
							{
								// Create a poly2EX from the polyline
								var hlPoly2 = new Poly2Ex();
								hlPoly2.Contours.Add(polyLine);
								// Create a visual block
								var polygon = new V2DPolygon(
									hlPoly2,
									triInfo.triangledObject.clippedFillProps,
									triInfo.triangledObject.clippedLineProps,
									triInfo.triangledObject.objectBehaviorFlags,
									triInfo.baseObject.DrawingPriority);

								// The visual block must know about the origin
								// of the value, e.g. the baseobject
								polygon.Tag = triInfo;

								// Insert block in visual display
								InsertV2DObject(triInfo.baseObject, polygon);
							}
							continue; // next polyLine
						}

						// Make sure this poly is only taken once
						if (clippedFaces.ContainsKey(polyOnShape))
							continue; // next polyLine

						// Get the normal vector of the polygon
						Plane normalPlane = polyOnShape.GetPolygonPlane();
						if (normalPlane == null)
							continue; // next polyLine

						// Skip all faces that face downwards
						if (polyOnShape.ContourCount == 1)
						{
							if (normalPlane.Normal.z <= 0)
								continue; // next polyLine
						}
						else
						{
							if (normalPlane.Normal.z >= 0)
								continue; // next polyLine
						}

						clippedFaces.Add(polyOnShape, triInfo);
					}

					// Insert the collected faces of the clipped objects
					foreach (KeyValuePair<Poly3Ex, TriangleInfo> face in clippedFaces)
					{
						Poly3Ex polyOnShape = face.Key;
						TriangleInfo triInfo = face.Value;

						// Create a poly2EX that contains the face points
						var hlPoly2 = new Poly2Ex();
						if (polyOnShape.ContourCount == 1)
						{
							var polyPoints = new Poly2();
							foreach (Vector3 ptB in polyOnShape.Contours[0].Points)
							{
								// Points are already in view coordinates (SolidInfo transformed
								// the solid), so dropping z gives the 2D drawing position.
								polyPoints.Points.Add(new Vector2(ptB));
							}
							hlPoly2.AddContour(polyPoints);
						}
						else
						{
							// The outer poly of the face is the last contour
							var polyPoints = new Poly2();
							foreach (Vector3 ptB in
								polyOnShape.Contours[
								polyOnShape.ContourCount - 1].Points)
							{
								polyPoints.Points.Add(new Vector2(ptB));
							}
							hlPoly2.AddContour(polyPoints);
							// The other contours are holes in the face
							for (int y = 0; y < polyOnShape.ContourCount - 1; y++)
							{
								polyPoints = new Poly2();
								foreach (Vector3 ptB in polyOnShape.Contours[y].Points)
								{
									polyPoints.Points.Add(new Vector2(ptB));
								}
								hlPoly2.AddHole(polyPoints);
							}
						}

						if (null != hlPoly2.Contours &&
							hlPoly2.Contours.Count > 0 &&
							null != hlPoly2.Contours[0].Points)
						{
							// Create a visual block from the face
							var polygon = new V2DPolygon(
								hlPoly2,
								triInfo.triangledObject.clippedFillProps,
								triInfo.triangledObject.clippedLineProps,
								triInfo.triangledObject.objectBehaviorFlags,
								triInfo.baseObject.DrawingPriority);

							// The visual block must know about the origin
							// of the value, e.g. the baseobject
							polygon.Tag = triInfo;

							// Insert block in visual display
							InsertV2DObject(triInfo.baseObject, polygon);
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Initializes v5 dependent parts with default values if objects was
		/// deserialized from file.
		/// </summary>
		private void InitializePropertiesV5()
		{
			// special settings for sections
			m_ClipLineProps = new LineProperties(LineProperties.Default);
			// Cut lines are drawn wider than the default so cut faces stand out.
			m_ClipLineProps.Width = 0.5f;

			m_NoClipLineProps = new LineProperties(LineProperties.Default);
			m_ClipDefaultFillProps = new FillProperties(FillProperties.DefaultHatch);
			m_NoClipFillProps = new FillProperties(FillProperties.Empty);
		}

		/// <summary>
		/// Gets serialization information.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("SectionData", sectionData);
			info.AddValue("ClipLineProps", m_ClipLineProps);
			info.AddValue("ClipDefaultFillProps", m_ClipDefaultFillProps);
			info.AddValue("NoClipLineProps", m_NoClipLineProps);
			info.AddValue("NoClipFillProps", m_NoClipFillProps);
			info.AddValue("ApplyClipFill", applyClipFillGenerally);
		}
		#region Inserting directly

		// Base methods!
		public override void InsertPoint(BaseObject baseObject, Vector3 point,
			MarkerProperties markerProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Plane[] clippigPlanes = GetClippingPlanes();
			// A point is drawn only if it lies inside or on the clipping planes.
			if (InsideClipPlanes(point, clippigPlanes))
			{
				// Insert line in this viewman
				base.InsertPoint(baseObject, point, markerProps,
					objectBehaviorFlags, priority);
			}
		}
		public override void InsertPoint(BaseObject baseObject, Vector3 point,
			MarkerProperties markerProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoint(baseObject, point, markerProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		public override void InsertLineSegment(BaseObject baseObject, Vector3 point1, Vector3 point2,
			LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Plane[] clippigPlanes = GetClippingPlanes();

			// Clip line by clipping planes
			Line3 line3 = GetClippedLineSegment(point1, point2, clippigPlanes);
			if (line3 != null)
			{
				// Insert line in this viewman
				base.InsertLineSegment(baseObject, line3.p1, line3.p2, lineProps,
					objectBehaviorFlags, priority);
			}
		}
		public override void InsertLineSegment(BaseObject baseObject, Vector3 point1, Vector3 point2,
			LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertLineSegment(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertLineSegmentNoClip(BaseObject baseObject, Vector3 point1, Vector3 point2,
			LineProperties lineProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertLineSegment(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, priority);
		}
		public void InsertLineSegmentNoClip(BaseObject baseObject, Vector3 point1, Vector3 point2,
			LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertLineSegment(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertLineSegmentNoClip(BaseObject baseObject, Vector2 point1, Vector2 point2,
			LineProperties lineProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertLineSegment(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, priority);
		}
		public void InsertLineSegmentNoClip(BaseObject baseObject, Vector2 point1, Vector2 point2,
			LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertLineSegment(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public override void InsertInfiniteLine(BaseObject baseObject, Vector3 point1, Vector3 point2,
			LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Plane[] clippigPlanes = GetClippingPlanes();

			// Clip line by clipping planes
			Line3 line3 = ClipInfiniteLine(point1, point2, clippigPlanes);
			if (line3 != null)
			{
				// Insert line in this viewman
				base.InsertLineSegment(baseObject, line3.p1, line3.p2, lineProps,
					objectBehaviorFlags, priority);
				return;
			}

			// Check if the whole line is in the clipping planes
			if (InsideClipPlanes(point1, clippigPlanes) &&
				InsideClipPlanes(point2, clippigPlanes))
			{
				// Insert line in this viewman
				base.InsertInfiniteLine(baseObject, point1, point2, lineProps,
					objectBehaviorFlags, priority);
			}
		}
		public override void InsertInfiniteLine(BaseObject baseObject, Vector3 point1,
			Vector3 point2, LineProperties lineProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertInfiniteLine(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertInfiniteLineNoClip(BaseObject baseObject, Vector3 point1, Vector3 point2,
		  LineProperties lineProps,
		  V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertInfiniteLine(baseObject, point1, point2, lineProps,
			  objectBehaviorFlags, priority);
		}
		public void InsertInfiniteLineNoClip(BaseObject baseObject, Vector3 point1,
			Vector3 point2, LineProperties lineProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertInfiniteLine(baseObject, point1, point2, lineProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public override void InsertRect(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
			LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Plane[] clippigPlanes = GetClippingPlanes();

			// Try clip to single polygon
			Poly2Ex poly2ex = GetClippedRect(pt1, pt2, pt3, pt4, clippigPlanes);

			if (poly2ex != null)
			{
				var polygon = new V2DPolygon(poly2ex, fillProps, lineProps,
					objectBehaviorFlags, priority);

				// Insert polygon in this viewman
				InsertV2DObject(baseObject, polygon);
			}
		}
		public override void InsertRect(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
			LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertRect(baseObject, pt1, pt2, pt3, pt4, lineProps, fillProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertRectNoClip(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
		  LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertRect(baseObject, pt1, pt2, pt3, pt4, lineProps,
				fillProps, objectBehaviorFlags, priority);
		}
		public void InsertRectNoClip(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4,
			LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertRect(baseObject, pt1, pt2, pt3, pt4, lineProps,
				fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public override void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly3Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, priority);
		}
		public override void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly3Ex(baseObject, poly, lineProps, fillProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertPoly3ExNoClip(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps,
		  V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly3Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, priority);
		}
		public void InsertPoly3ExNoClip(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertPoly3Ex(baseObject, poly, lineProps, fillProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public override void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly3(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, priority);
		}
		public override void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly3(baseObject, poly, lineProps, fillProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		public void InsertPoly3NoClip(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly3(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, priority);
		}
		public void InsertPoly3NoClip(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertPoly3(baseObject, poly, lineProps, fillProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		public override void InsertPoly2Ex(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly2Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags,
				priority);
		}
		public override void InsertPoly2Ex(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly2Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		public void InsertPoly2ExNoClip(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			base.InsertPoly2Ex(baseObject, poly, lineProps, fillProps,
				objectBehaviorFlags, priority);
		}
		public void InsertPoly2ExNoClip(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			base.InsertPoly2Ex(baseObject, poly, lineProps, fillProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public void InsertPoly2NoClip(BaseObject baseObject, Poly2 poly, LineProperties lineProps, FillProperties fillProps,
			V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			Poly2Ex poly2Ex = new Poly2Ex(poly);
			InsertPoly2ExNoClip(baseObject, poly2Ex, lineProps, fillProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		// Additional methods
		public virtual void InsertSolid(BaseObject baseObject, Solid solid,
																		LineProperties unClippedLineProps,
																		FillProperties clippedFillProps,
																		V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertSolid(baseObject, solid, unClippedLineProps, clippedFillProps,
				objectBehaviorFlags, baseObject.DrawingPriority);
		}
		public virtual void InsertSolid(BaseObject baseObject, Solid solid,
																		LineProperties unClippedLineProps,
																		FillProperties clippedFillProps,
																		V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			bool preCheck = false;

			// Get clipping planes and test them
			Plane[] clippingPlanes = GetClippingPlanes();
			Poly3ExList facesPolys = new Poly3ExList();

			facesPolys.AddRange(solid.FacesPolys());

			// Pre-check: if every vertex of the solid lies right of one plane, the solid is fully
			// outside and nothing is inserted. The test is per plane, so a solid touching each
			// plane with some vertex passes.
			foreach (Plane clippingPlane in clippingPlanes)
			{
				preCheck = false;
				if (clippingPlane == null) continue;

				foreach (Poly3Ex faceInfo in facesPolys)
				{
					if (faceInfo == null)
						continue;

					foreach (Poly3 contour in faceInfo.Contours)
					{
						if (contour == null)
							continue;

						foreach (Vector3 point in contour.Points)
						{
							if (point == null) continue;

							PlaneSide planeSide = clippingPlane.GetPlaneSide(point);
							if (planeSide == PlaneSide.Left || planeSide == PlaneSide.Inside)
							{
								preCheck = true;
								break;
							}
						}
						if (preCheck) break;
					}
					if (preCheck) break;
				}
				if (!preCheck) return;
			}

			// we need a whole body and not faces
			Solid whole = new Solid(solid);

			// unHiddenLine clipped fill properties
			FillProperties clipFillPropsDefaul = m_ClipDefaultFillProps;
			FillProperties clipFillProps = clipFillPropsDefaul;
			// The element's own cut fill is used only when the global cut fill is not forced and
			// one was given.
			if (!applyClipFillGenerally && clippedFillProps != null)
				clipFillProps = new FillProperties(clippedFillProps);

			bool clipped = false;
			foreach (Plane clippingPlane in clippingPlanes)
			{
				if (clippingPlane == null)
					continue;

				Solid sdA = new Solid(whole);
				Solid sdB = new Solid();
				Solid sdC = new Solid();

				// Clip solid
				sdA.Split(clippingPlane, sdB, sdC, MaterialVoid);

				// Same rule as ClipPoly3: a plane whose split leaves nothing keeps the previous
				// result.
				if (!sdC.IsEmpty)
				{
					whole.Dispose();
					sdB.Dispose();
					whole = sdC;
					clipped = true;
				}
			} // foreach clippingPlanes ...

			// No hidden line removal
			if (!HiddenLineRemoval)
			{
				var normalUnclipped = new Poly3ExList();
				var normalClipped = new Poly3ExList();
				// Get the faces on both sides of the separation plane
				if (clipped)
				{
					normalClipped.AddRange(whole.GetFacesPolysMaterialSpecific(
						MaterialVoid, true));

					normalUnclipped.AddRange(whole.GetFacesPolysMaterialSpecific(
						MaterialVoid, false));
				}
				else
				{
					normalUnclipped.AddRange(whole.FacesPolys());
				}

				// Add unclipped faces of elements polygons                                                
				foreach (Poly3Ex facePoly in normalUnclipped)
				{
					InsertPoly3ExNoClip(baseObject, facePoly,
						unClippedLineProps != null ? unClippedLineProps : m_NoClipLineProps,
						m_NoClipFillProps, objectBehaviorFlags, priority);
				}

				// Add clipped faces of elements polygons                               
				foreach (Poly3Ex facePoly in normalClipped)
				{
					InsertPoly3ExNoClip(baseObject, facePoly,
						m_ClipLineProps, clipFillProps, objectBehaviorFlags, priority);
				}

				return;
			}

			// We are here when hidden line removal required

			// Get styled triangle list, add informations and insert
			TriangledObjectList styledTriangles;
			if (!baseTrisDict.ContainsKey(baseObject))
			{
				styledTriangles = new TriangledObjectList();
				baseTrisDict.Add(baseObject, styledTriangles);
			}
			else
			{
				styledTriangles = baseTrisDict[baseObject];
			}

			// The triangles are stored and kept per base object; insertion through several calls
			// adds several entries.
			var solidInfo = new SolidInfo(whole, matrixWC_ViewManC);
			solidInfo.lineProps = unClippedLineProps != null ? unClippedLineProps : m_NoClipLineProps;
			solidInfo.fillProps = m_NoClipFillProps;
			solidInfo.clippedLineProps = m_ClipLineProps;
			solidInfo.clippedFillProps = clipFillProps;
			solidInfo.objectBehaviorFlags = objectBehaviorFlags;

			styledTriangles.Add(solidInfo);

			recalc = true;

			// While disabled, the rebuild waits until Enable runs it.
			if (viewManagerEnabled)
				RecalculateContent();
		}
		public virtual void InsertMeshObject(BaseObject baseObject, ISceneNode meshObject,
										LineProperties lineProps,
										FillProperties fillProps,
										V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertMeshObject(baseObject, meshObject, lineProps, fillProps, objectBehaviorFlags,
				baseObject.DrawingPriority);
		}
		public virtual void InsertMeshObject(BaseObject baseObject, ISceneNode meshObject,
										LineProperties lineProps,
										FillProperties fillProps,
										V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			if (baseObject == null || meshObject == null)
				return;

			// We do not insert immediately if we are not currently
			// inserting existing objects. After this period has started
			// we directly insert subsequent objects.
			if (!delInsertList.Inserting)
			{
				if (IsFrozen || !ViewManagerEnabled)
				{
					// Not allowed to add representations to active viewman
					delInsertList.AddEntry(new MeshEntry(
						baseObject, meshObject, lineProps, fillProps, objectBehaviorFlags,
						priority));
					return;
				}
			}

			IBounds bounds = meshObject.WorldBounds;
			if (bounds.Empty)
				return;

			BBox3 boundingBox = new BBox3(bounds.BoxMin, bounds.BoxMax);
			// Meshes whose bounds are fully outside one plane are skipped; meshes are never cut,
			// only culled.
			if (!InsideClippingPlanes(boundingBox))
				return;

			if (lineProps == null)
				lineProps = new LineProperties();

			// Create without hidden line
			if (!HiddenLineRemoval)
			{
				V2DMeshObject m = new V2DMeshObject(meshObject, meshObject.GetWorldPosition(),
					matrixWC_ViewManC, lineProps, objectBehaviorFlags, RepresentationFlags);

			  InsertV2DObject(baseObject, m);
				return;
			}

			// Get styled triangle list, add informations and insert
			TriangledObjectList styledTriangles;
			if (!baseTrisDict.ContainsKey(baseObject))
			{
				styledTriangles = new TriangledObjectList();
				baseTrisDict.Add(baseObject, styledTriangles);
			}
			else
			{
				styledTriangles = baseTrisDict[baseObject];
			}

			var meshInfo = new MeshInfo(meshObject, matrixWC_ViewManC, RepresentationFlags);
			meshInfo.lineProps = lineProps;
			meshInfo.fillProps = fillProps;
			// Meshes use the same style for cut and uncut drawing.
			meshInfo.clippedLineProps = lineProps;
			meshInfo.clippedFillProps = fillProps;
			meshInfo.objectBehaviorFlags = objectBehaviorFlags;

			styledTriangles.Add(meshInfo);

			recalc = true;

			if (viewManagerEnabled)
				RecalculateContent();
		}
		#endregion
	}
}
