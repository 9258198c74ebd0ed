using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.Text;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace Brivelin.CyCore
{
	/// <summary>
	/// 2D view manager.
	/// </summary>
	[Serializable]
	public class ViewMan2D : ViewManGeo, IV2DMan
	{
		#region enum Representation2D

		[Flags]
		public enum Representation2D : uint
		{
			MeshObjectsExact = 1 << 0,
			MeshObjectsContour = 1 << 1,
			HiddenLineSection = 1 << 2,
			Cywire = 1 << 3,
			Tesselation = 1 << 4,
			// A plan symbol is drawn as the objects' outlines.
			Symbol = MeshObjectsContour,
			// The names of the view properties.
			Exact3DObjects = MeshObjectsExact, Contour3DObjects = MeshObjectsContour, SectionHiddenLines = HiddenLineSection,
			// Names of the plan sheet's view properties.
			R2D_Exact3DObjects = MeshObjectsExact,
			R2D_Contour3DObjects = MeshObjectsContour,
			R2D_SectionHiddenLine = HiddenLineSection,
		}

		#endregion // enum Representation2D

		#region Defaults

		// Constant member
		public const double DefaultScale = 50.0;

		#endregion
		
		#region Attributes

		// Ownership
		protected BaseObjectV2DObjectListDictionary baseObjV2dObjListDict = new BaseObjectV2DObjectListDictionary(new BaseObjectDrawingPriorityComparer());

		// TransformationMembers
		protected Matrix4 matrixWC_ViewManC;
		protected Matrix4 matrixViewManC_WC;

		// Other members
		protected double scale;   // Zoomfactor certain View2D known as wc/dc=1/m_dScale
		private Representation2D representationFlags = 0;
		protected bool accumulateUpdates = true;
		protected V2DBoundingBoxCollList invalidationRects = new V2DBoundingBoxCollList();

		#endregion // Attributes

		#region Construction / Deconstruction

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="viewTrans"></param>
		public ViewMan2D(Document doc, Matrix4 viewTrans)
			: base(doc)
		{
			if (viewTrans == null)
				matrixViewManC_WC = new Matrix4(Matrix4.identityMatrix);
			else
				matrixViewManC_WC = new Matrix4(viewTrans);

			// The inverse is cached once, so the WC-to-view conversions multiply by a stored
			// matrix. Any change to matrixViewManC_WC needs this field recomputed as well.
			matrixWC_ViewManC = new Matrix4(matrixViewManC_WC.Inverse());

			this.scale   = DefaultScale;

			// New managers show mesh objects as contours by default. The copy and deserialization
			// constructors take their flags from the source instead.
			representationFlags |= Representation2D.MeshObjectsContour;
		}

		/// <summary>
		/// Copy Constructor
		/// </summary>
		/// <param name="source"></param>
		public ViewMan2D(ViewMan2D source)
			: base(source)
		{
			matrixViewManC_WC = new Matrix4(source.matrixViewManC_WC);
			matrixWC_ViewManC = new Matrix4(source.matrixWC_ViewManC);

			this.scale = source.scale;

			this.representationFlags = source.representationFlags;
		}

		// Serialization *************************************************************************

		/// <summary>
		/// Deserialization Ctor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected ViewMan2D(SerializationInfo info, StreamingContext context) : base(info, context)
		{
            scale   = (double)info.GetValue("Scale", typeof(double));
            matrixViewManC_WC = (Matrix4)info.GetValue("matrixViewManC_WC", typeof(Matrix4));
            representationFlags = (Representation2D)info.GetValue("ReprFlags", typeof(Representation2D));

            // Only the view-to-world matrix is serialized; its inverse is rebuilt here to keep the
            // two matrices consistent.
            matrixWC_ViewManC = new Matrix4(matrixViewManC_WC.Inverse());
        }

		#endregion // Construction / Deconstruction

		#region Properties and Indexers

		/// <summary>
		/// Gets the BaseObjectV2DObjectListDictionary of this object. Used by V2DRenderer.
		/// </summary>
		/// <value>The BaseObjectV2DObjectListDictionary of this object.</value>
		public BaseObjectV2DObjectListDictionary ObjectV2DDictionary
		{
			get { return baseObjV2dObjListDict; }
		}

		/// <summary>
		/// Gets or sets the scaling factor how much the entities are magnified.
		/// </summary>
		/// <value>The scaling factor how much the entities are magnified.</value>
		public double Scale
		{
			get { return scale; }
			set { scale = value; }
		}

		/// <summary>
		/// Gets or sets flags to determine what representations of objects will be shown in the view. 
		/// Kindly take a look at the documentation of <see cref="Representation2D"/> for further informations.
		/// </summary>
		/// <value>The flags that determine which representations are shown in the view</value>
		/// <remarks>Setting these flags does not have the desired effect at once: An update of this ViewMan2D is needed.
		/// The suggested usage in CyCAD at this moment is to update before a print out or if an user region is activated.
		/// </remarks>
		public Representation2D RepresentationFlags
		{
			get { return representationFlags; }
			set
			{
				if (representationFlags != value)
				{
					representationFlags = value;
                    // While disabled, the new flags are stored but the existing shapes are not
                    // rebuilt; the caller has to trigger an update.
                    if (this.viewManagerEnabled)
                    {
						AdjustToRepresentationFlags();
                    }
                }
            }
        }

		/// <summary>
		/// Get the ViewPlane as Plane.
		/// </summary>
		/// <value>The ViewPlane.</value>
		public Plane ViewPlane
		{
			get
			{
				// The plane passes through the view frame's origin, with its normal along the
				// frame's Z axis.
				Vector3 vPtOnViewPlane = matrixViewManC_WC.Origin;
				Vector3 vVewPlaneNormal = matrixViewManC_WC.ZAxis;
				vVewPlaneNormal.Normalize();
				return new Plane(vVewPlaneNormal, vPtOnViewPlane);	
			}
		}

		public Matrix4 Transform
		{
			get { return matrixViewManC_WC; }
		}

		#endregion

		#region Coordinate transformation methods

		/// <summary>
		/// Map world coordinates to 2D view manager coordinates (including transforming the z-Coordinate).
		/// </summary>
		/// <param name="worldPoint">The world point.</param>
		/// <returns>The given point in 2D view manager coordinates.</returns>
		public virtual Vector3 WCtoViewManC(Vector3 worldPoint)
		{
			Vector3 vertexViewManC = new Vector3(worldPoint);
			vertexViewManC.Transform(matrixWC_ViewManC);
			return vertexViewManC;
		}

		/// <summary>
		/// Map world line to 2D view manager line.
		/// </summary>
		/// <param name="worldLine">The world line.</param>
		/// <returns>The given line in view manager coordinates.</returns>
		public virtual Line3 WCtoViewManC(Line3 worldLine)
		{
			Line3 line = new Line3(worldLine);
			line.Transform(matrixWC_ViewManC);
			return line;
		}

		/// <summary>
		/// Map world polygon to 2D view manager polygon.
		/// </summary>
		/// <param name="worldPoly">The world polygon.</param>
		/// <returns>The given polygon in view manager coordinates.</returns>
		public virtual Poly3 WCtoViewManC(Poly3 worldPoly)
		{
			Poly3 poly = new Poly3(worldPoly);
			poly.Transform(matrixWC_ViewManC);
			return poly;
		}

		/// <summary>
		/// Map 2D view manager coordinates to world coordinates.
		/// </summary>
		/// <param name="viewManPoint">The view manager point.</param>
		/// <returns>The given point in world coordinates.</returns>
		public virtual Vector3 ViewManCtoWC(Vector3 viewManPoint)
		{
            Vector3 vertexWC = new Vector3(viewManPoint);
			vertexWC.Transform(matrixViewManC_WC);
			return vertexWC;
		}

		/// <summary>
		/// Map view manager line to world line.
		/// </summary>
		/// <param name="viewManLine">The view manager line.</param>
		/// <returns>The given line in world coordinates.</returns>
		public virtual Line3 ViewManCtoWC(Line3 viewManLine)
		{
            Line3 line = new Line3(viewManLine);
			line.Transform(matrixViewManC_WC);
			return line;
		}

		/// <summary>
		/// Map view manager polygon to world polygon.
		/// </summary>
		/// <param name="viewManPoly">The view manager polygon.</param>
		/// <returns>The given polygon in world coordinates.</returns>
		public virtual Poly3 ViewManCtoWC(Poly3 viewManPoly)
		{
            Poly3 poly = new Poly3(viewManPoly);
			poly.Transform(matrixViewManC_WC);
			return poly;
		}

		/// <summary>
		/// Maps a 2D point from view manager coordinates to world coordinates by transforming the z-Coordinate.
		/// </summary>
		/// <param name="viewManPoint">A point in view manager coordinates.</param>
		/// <returns>The given point in world coordinates.</returns>
		public virtual Vector3 ViewManCtoWC(Vector2 viewManPoint)
		{
            Vector3 vertexWC = new Vector3(viewManPoint);
			vertexWC.Transform(matrixViewManC_WC);
			return vertexWC;
		}

		/// <summary>
		/// Maps a 2D line from view manager coordinates to world coordinates by transforming the z-Coordinate.
		/// </summary>
		/// <param name="viewManLine">A line in view manager coordinates.</param>
		/// <returns>The given line in world coordinates.</returns>
		public virtual Line3 ViewManCtoWC(Line2 viewManLine)
		{
			Line3 line = new Line3(viewManLine);
			line.Transform(matrixViewManC_WC);
			return line;
		}

		/// <summary>
		/// Maps a 2D poly from view manager coordinates to world coordinates by transforming the z-Coordinate.
		/// </summary>
		/// <param name="viewManPoly">A poly in view manager coordinates.</param>
		/// <returns>The given poly in world coordinates.</returns>
		public virtual Poly3 ViewManCtoWC(Poly2 viewManPoly)
		{
			Poly3 poly = new Poly3(viewManPoly);
			poly.Transform(matrixViewManC_WC);
			return poly;
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Inserts a representation of a document base object.
		/// </summary>
		/// <param name="baseObject">The document base object.</param>
		public override void InsertRepresentation(BaseObject baseObject)
		{
            try
            {
                if (IsObjectVisible(baseObject))
                {
                    baseObject.Insert2DRep(this);
                }
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
            }
        }

		public override void RemoveBaseObject(BaseObject baseObject, bool updateOnly)
		{
			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];
			if (v2dObjectList != null)
			{
				// remove base object and its associated objects
				baseObjV2dObjListDict.Remove(baseObject);
				
				// The bounding box has to be taken before ClearAndDispose, because the disposed
				// list can no longer report its drawing rectangle. When updates are not being
				// accumulated, the list is dropped from the dictionary without being disposed.
				if (accumulateUpdates)
				{
					V2DBoundingBox bbox = v2dObjectList.GetDrawingRect(this, null);

					// Only the first view map is told about hooks; any other maps rely on the
					// invalidation rectangle alone.
					ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
					if (viewMap != null)
						viewMap.AdjustToHooks(baseObject, bbox);

					invalidationRects.Add(bbox);
					v2dObjectList.ClearAndDispose();
				}
			}

			// Hooks are hidden even when no representation was registered for the object.
			if (baseObject != null && baseObject is IReshapeable)
			{
				if (Count > 0)
				{
                    ViewMap2D viewMap = this[0] as ViewMap2D;
                    if (viewMap != null)
						    viewMap.HideHooks(baseObject);
				}
			}
		}

		/// <summary>
		/// Disables (deactivates) updating of this <c>ViewMan2D</c> with <c>UpdateAllViews</c> calls
		/// </summary>
		/// <returns><c>true</c>, if <c>ViewMan2D</c> is currently enabled, <c>false</c> otherwise.</returns>
			public override bool Disable(bool accumulateUpdates)
		{
			if (viewManagerEnabled)
			{
				viewManagerEnabled = false;
				this.accumulateUpdates = accumulateUpdates;
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Enables updating of this <c>ViewMan2D</c>.
		/// </summary>
		public override void Enable(bool immediateUpdate)
		{
			if (!viewManagerEnabled)
			{
				base.viewManagerEnabled = true;

				// Invalidate accumulated clientrects of graphic objects
				if (invalidationRects.Count > 0)
				{
					foreach (IViewMap item in this)
					{
						ViewMap2D viewMap = item as ViewMap2D;
						if (viewMap != null)
						{
							foreach (V2DBoundingBox bbox in invalidationRects)
							{
								// An empty bounding box means the extent of the change is unknown,
								// so the whole control is invalidated and the remaining rectangles
								// for this map are skipped. If the map has no control, the
								// rectangle is passed on to InvalidateRect instead.
								if (bbox.IsEmpty)
								{
									Control viewControl = viewMap.ViewControl;
									if (viewControl != null)
									{
										viewControl.Invalidate();
										break;
									}
								}

								viewMap.InvalidateRect(bbox, true, false);
							}
						}
					}
					// Accumulated rectangles are consumed here. The immediateUpdate flag only
					// matters when nothing was accumulated.
					invalidationRects.Clear();
				}
				else if (immediateUpdate)
				{
					UpdateAllViews(ViewUpdateReason.InvalidateView, null);
				}
			}
		}

		/// <summary>
		/// Creates a new view map of the specified view.
		/// </summary>
		/// <param name="view">The <see cref="IView"/> implementation that should be used to create a new view map.</param>
		/// <returns>A new instance of type <see cref="ViewMap2D"/> representing a 2D view.</returns>
		public override IViewMap CreateViewMap(IView view)
		{
			if (view == null)
				throw new BaseArgumentNullException("view");

			return new ViewMap2D(view, this);
		}

		#endregion

		#region IV2DMan Members

		/// <summary>
		/// Selects objects by point
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> describing the view in which selection occurred</param>
		/// <param name="point">The point used for checking whether a object was hit</param>
		/// <param name="selectedObjects">
		/// The collection of selected objects: objects that fulfills the criterias will be added here
		/// </param>
		/// <param name="selectionRadius">The distance within which objects match: values > 0 means you get a circle</param>
		/// <returns>
		/// <c>true</c> if objects were selected, otherwise <c>false</c>
		/// </returns>
        public virtual bool SelectByPoint(ViewMap2D viewMap, Vector2 point, SelectionList selectedObjects, double selectionRadius)
		{
            if (viewMap == null)
                throw new BaseArgumentNullException("viewMap");
            if (point == null)
                throw new BaseArgumentNullException("point");
            if (selectedObjects == null)
                throw new BaseArgumentNullException("selectedObjects");

            ObjectDetectionArgs args = new ObjectDetectionArgs(Application.Settings.Selection.SelectableObjectsList);
            args.ActiveFoil = viewMap.ActiveFoil;
			// Hit radius depends on the given map's zoom, so it is recomputed from this map rather
			// than the active one.
			args.UpdateHitRadius(viewMap); // case this ViewMap is no viewman's ActiveMap (e.g. ProfileEditor)

            BaseObjectCollList underCursorList = FindBaseObjectsAt(point, args);
            if (underCursorList == null)
                return false;

			// add all found base objects to selection list
			foreach (BaseObject baseObject in underCursorList)
			{
				Selection selection = new Selection(baseObject, 0.0);
				selectedObjects.Add(selection);
			}

			// FindBaseObjectsAt returns null when nothing is hit, which is handled above, so this
			// is true whenever the search returned a list.
			return underCursorList.Count > 0;
		}

		/// <summary>
		/// Selects objects by frame
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> describing the view in which selection occurred</param>
		/// <param name="selectionRect">The rectangle describing the selection frame</param>
		/// <param name="selectedObjects">
		/// The collection of selected objects: objects that fulfills the criterias will be added here
		/// </param>
		/// <returns>
		/// <c>true</c> if objects were selected, otherwise <c>false</c>
		/// </returns>
		public virtual bool SelectByRect(ViewMap2D viewMap, BBox2 selectionRect, SelectionList selectedObjects)
		{
            if (viewMap == null)
                throw new BaseArgumentNullException("viewMap");
            if (selectionRect == null)
                throw new BaseArgumentNullException("selectionRect");
            if (selectedObjects == null)
                throw new BaseArgumentNullException("selectedObjects");

			bool foundObjects = false;

            AppSettings settings = Application.Settings;

			ObjectDetectionArgs args = new ObjectDetectionArgs(Application.Settings.Selection.SelectableObjectsList);
            args.ActiveFoil = viewMap.ActiveFoil;
            args.UpdateHitRadius(viewMap);

            foreach (BaseObjectV2DObjectListPair pair in ObjectV2DDictionary)
            {
				// filter those base objects that should been checked
				BaseObject baseObject = pair.Key;
				if (args.Matches(baseObject))
				{
					// get the bounding polygon of this object (not efficient!)
					Poly2 bpolygon = baseObject.GetPoly2D(this);
					if (bpolygon != null)
					{
						// Open outlines such as splines get a band of HitRadius around them;
						// otherwise a frame would have to touch the exact line.
						if (!bpolygon.Closed)
						{
							// Note: If object is not closed (e.g. a profile spline), we take its
							// bounding beam as hit box. This is for editing convinience.
							// (Otherwise we must select really exact on line, which is inconvinient)
							bpolygon = bpolygon.CreateBoundingPolygon(args.HitRadius);
						}

						// HitByFrame selects any object whose bounding box overlaps the frame.
						// CompleteInFrame selects only objects whose polygon lies inside the frame.
						// Both tests may add the same object only if both modes were set, which
						// the equality checks rule out.
						if (settings.Selection.FrameSelection == SelectionSettings.FrameSelectionType.HitByFrame &&
							bpolygon.GetBBox().Intersect(selectionRect))
						{
							Selection selection = new Selection(baseObject, 0.0);
							selectedObjects.Add(selection);
							foundObjects = true;
						}

						if (settings.Selection.FrameSelection == SelectionSettings.FrameSelectionType.CompleteInFrame &&
							bpolygon.IsInside(selectionRect))
						{
							Selection selection = new Selection(baseObject, 0.0);
							selectedObjects.Add(selection);
							foundObjects = true;
						}
					}
				}
            }

			return foundObjects;
		}

		/// <summary>
		/// Selects a document base object.
		/// </summary>
		/// <param name="baseObject">A base object.</param>
		/// <remarks>
		///  Shows the hooks of reshapeable objects and updates the object's state.
		/// </remarks>
		/// <seealso cref="DeselectObject"/>
		public override void SelectObject(BaseObject baseObject)
		{
			ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
			if (viewMap != null && baseObject is IReshapeable)
				viewMap.ShowHooks(baseObject);

			UpdateObjectState(baseObject);
		}

		/// <summary>
		/// Removes all selection on a base object.
		/// </summary>
		/// <param name="baseObject">The base object.</param>
		/// <remarks>
		/// This methods is usually called by the <see cref="BaseObject.Select"/> method.
		/// </remarks>
		/// <seealso cref="SelectObject"/>
		public override void DeselectObject(BaseObject baseObject)
		{
			UpdateObjectState(baseObject);

			ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
			if (viewMap != null && baseObject is IReshapeable)
				viewMap.HideHooks(baseObject);
		}

		/// <summary>
		/// Updates a base object's state.
		/// </summary>
		/// <param name="baseObject">The base object.</param>
		public virtual void UpdateObjectState(BaseObject baseObject)
		{
			// Get base object's v2d objects list
			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];
			if (v2dObjectList == null)
				return;

			if (accumulateUpdates)
			{
				V2DBoundingBox bbox = v2dObjectList.GetDrawingRect(this, null);

				ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
				if (viewMap != null)
					viewMap.AdjustToHooks(baseObject, bbox);

				invalidationRects.Add(bbox);
			}
		}

		/// <summary>
		/// Gets the objects under the mouse point.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for detection used to determine whether the user
		/// has cursored a base object or not.
		/// </param>
		/// <param name="point">The point in device coordinates.</param>
		/// <param name="args">The args must be set to filter objects.</param>
		/// <returns>The detected objects, or <c>null</c> if none were found.</returns>
		public virtual BaseObjectCollList ObjectsUnderCursor(ViewMap2D viewMap, Point point, ObjectDetectionArgs args)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (args == null)
				args = new ObjectDetectionArgs();

			args.UpdateHitRadius(viewMap); // case this ViewMap is no viewman's ActiveMap (e.g. ProfileEditor)

			Vector2 vpmPoint = viewMap.DCtoViewManC(point);

            // Is there an object that matches all the objectDetectionArgs criteria
            return FindBaseObjectsAt(vpmPoint, args);
		}

		/// <summary>
		/// Gets the objects under the mouse point.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for detection used to determine whether the user
		/// has cursored a base object or not.
		/// </param>
		/// <param name="point">The point in world coordinates.</param>
		/// <param name="args">The args must be set to filter objects.</param>
		/// <returns>The detected objects, or <c>null</c> if none were found.</returns>
		public virtual BaseObjectCollList ObjectsUnderCursor(ViewMap2D viewMap, Vector3 point, ObjectDetectionArgs args)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (args == null)
				args = new ObjectDetectionArgs();

			args.UpdateHitRadius(viewMap); // case this ViewMap is no viewman's ActiveMap (e.g. ProfileEditor)

			Vector2 vpmPoint = viewMap.VD(point);

            // Is there an object that matches all the objectDetectionArgs criteria
            return FindBaseObjectsAt(vpmPoint, args);
		}

		/// <summary>
		/// Gets the object under the mouse point.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for detection used to determine whether the user
		/// has cursored a base object or not.
		/// </param>
		/// <param name="point">The point in device coordinates.</param>
		/// <param name="args">The args must be set to filter objects.</param>
		/// <returns>The detected object, or <c>null</c> if none was found.</returns>
		public virtual IBaseObject ObjectUnderCursor(ViewMap2D viewMap, Point point, ObjectDetectionArgs args)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (args == null)
				args = new ObjectDetectionArgs();

			args.UpdateHitRadius(viewMap); // case this ViewMap is no viewman's ActiveMap (e.g. ProfileEditor)

			Vector2 vpmPoint = viewMap.DCtoViewManC(point);

            // Is there an object that matches all the objectDetectionArgs criteria
            return FindBaseObjectAt(vpmPoint, args);
		}

		/// <summary>
		/// Gets the object under the mouse point.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for detection used to determine whether the user
		/// has cursored a base object or not.
		/// </param>
		/// <param name="point">The point in world coordinates.</param>
		/// <param name="args">The args must be set to filter objects.</param>
		/// <returns>The detected object, or <c>null</c> if none was found.</returns>
		public virtual IBaseObject ObjectUnderCursor(ViewMap2D viewMap, Vector3 point, ObjectDetectionArgs args)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (args == null)
				args = new ObjectDetectionArgs();

			args.UpdateHitRadius(viewMap); // case this ViewMap is no viewman's ActiveMap (e.g. ProfileEditor)

			Vector2 vpmPoint = viewMap.VD(point);

            // Is there an object that matches all the objectDetectionArgs criteria
            return FindBaseObjectAt(vpmPoint, args);
		}

		/// <summary>
		/// Gets the objects intersected by line.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for selection and detection.</param>
		/// <param name="line">The line for in world coordinates.</param>
		/// <param name="filterType">The type to be resolved.</param>
		/// <returns>A <c>BaseObjectCollList</c> of found base objects</returns>
		public virtual BaseObjectCollList ObjectsIntersectedByLine(ViewMap2D viewMap, Line3 line, Type filterType)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");

			if (line == null)
				throw new BaseArgumentNullException("line");

			Vector2 p1 = viewMap.VD(line.p1);
			Vector2 p2 = viewMap.VD(line.p2);
			Line2 trackingLine = new Line2(p1, p2);

			return FindBaseObjectsIntersectedByLine(trackingLine, filterType);
		}

		/// <summary>
		/// Gets the anchor point index.
		/// </summary>
		/// <param name="viewMap">The <c>ViewMap</c> used for selection and detection.</param>
		/// <param name="baseObject">The base object.</param>
		/// <param name="point">The point in world coordinates.</param>
		/// <returns>-1 if point is no anchor point, otherwise the index.</returns>
		public virtual int GetAnchorPointIndex(ViewMap2D viewMap, BaseObject baseObject, Vector3 point)
		{
			if (viewMap == null)
				throw new BaseArgumentNullException("viewMap");
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");
			if (point == null)
				throw new BaseArgumentNullException("point");

			if (!(baseObject is IAnchorPointsProvider))
				return -1;

			IAnchorPointsProvider ia = baseObject as IAnchorPointsProvider;

			if (ia.AnchorPoints == null)
				return -1;

			// The comparison is made in 2D view coordinates, so anchor points that differ only in
			// depth along the view axis match.
			Vector2 pointCmp = new Vector2(WCtoViewManC(point));

			for (int i = 0; i < ia.AnchorPoints.Count; i++)
			{
				Vector2 vpmPoint = new Vector2(WCtoViewManC(ia.AnchorPoints[i]));
				if (vpmPoint.NearEqual(pointCmp))
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Gets the measure intersection points.
		/// </summary>
		/// <param name="baseObject">The base object.</param>
		/// <param name="ml">The base line to be intersected (i.e. the measuring line)</param>
		/// <param name="iPoints">The intersections points (extracted from the measure lines of the base object)</param>
		/// <returns>
		/// <c>true</c> if intersection points were found, otherwise <c>false</c>.
		/// </returns>
		public virtual bool GetMeasureIntersectionPoints(BaseObject baseObject, Line3 ml, Vector3List iPoints)
		{
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");
			if (ml == null)
				throw new BaseArgumentNullException("ml");
			if (iPoints == null)
				throw new BaseArgumentNullException("iPoints");
			
			if (!(baseObject is IMeasureIntersectionLinesProvider))
				return false;
			
			// The output list is cleared only after the type check, so for a non-provider object
			// the caller's list is left unchanged.
			iPoints.Clear();

			Vector3List ipl = ComputeMeasureIntersectionPoints(baseObject, ml); // could be null if not found
			if (ipl != null)
			{
				// Add intersection points not already contained in the result list
				foreach (Vector3 v in ipl)
				{
					bool add = true;
					// The points returned by ComputeMeasureIntersectionPoints are already free of
					// near-duplicates, so this check only matters if that method changes.
					foreach (Vector3 ve in iPoints)
					{
						if (v.NearEqual(ve))
						{
							add = false;
							break;
						}
					}

					if (add)
						iPoints.Add(v);
				}
			}

			return iPoints.Count > 0;
		}

		/// <summary>
		/// Gets a list of screen 2D lines that may be snapped by cursor (in mouse update phase or while object resizing etc.)
		/// </summary>
		/// <param name="baseObject">The base object.</param>
		/// <returns>A List of 2D lines</returns>
		public virtual Line2List GetCursorLines(BaseObject baseObject)
		{
			return Get2DLines(baseObject);
		}

		/// <summary>
		/// Gets a list of all selected <c>V2DObject</c>s.
		/// Doesn't get <c>V2DObject</c>s of reference <c>BaseObject</c>s, otherwise duplicated <c>V2DObject</c>s.
		/// </summary>
		/// <returns>A list of selected <c>V2DObject</c>s</returns>
		public virtual V2DObjectList GetSelectedV2DObjects(bool cloneObjects)
		{
            V2DObjectList list = new V2DObjectList();
			foreach (BaseObject baseObject in ViewManDoc.SelectedObjects)
			{
				V2DObjectList v2DObjs = baseObjV2dObjListDict[baseObject];
				// Infinite lists are skipped because they have no finite extent to copy or draw
				// into a thumbnail.
				if (v2DObjs != null && v2DObjs.Count > 0 && !v2DObjs.IsInfinite)
				{
					list.AddRange(cloneObjects ? v2DObjs.Copy() : v2DObjs);
				}
			}

			return list;
		}

		/// <summary>
		/// Draws list of v2dObjects into a thumbnail image
		/// </summary>
		/// <param name="objectsToDraw">A list that contains the v2dObjects to draw</param>
		/// <param name="imageWidth">The width of the thumbnail image</param>
		/// <param name="imageHeight">The height of the thumbnail image</param>
		public virtual Image DrawObjectsToImage(V2DObjectList objectsToDraw, int imageWidth, int imageHeight)
		{
			if (objectsToDraw == null || objectsToDraw.Count == 0)
				return null;

			ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
			if (viewMap == null)
				return null;

			try
			{
                // The objects are drawn at the current view size, then the area they cover is cut
                // out. Objects lying outside the client area come out blank.
                using (Image memoryImage = new Bitmap(viewMap.ViewForm.ClientRectangle.Width, viewMap.ViewForm.ClientRectangle.Height))
                {
					using (Graphics dc = Graphics.FromImage(memoryImage))
					{
						dc.Clear(Color.White);

						foreach (V2DObject v2dObject in objectsToDraw)
							v2dObject.Draw(viewMap, dc, V2DObjectDrawingFlags.None);

						dc.Flush();
					}

					V2DBoundingBox bbox = objectsToDraw.GetDrawingRect(this, viewMap);

					Point posMin = viewMap.ViewManCtoDC(bbox.min);
					Point posMax = viewMap.ViewManCtoDC(bbox.max);

					Point min = new Point(Util.Min(posMin.X, posMax.X), Util.Min(posMin.Y, posMax.Y));
					Point max = new Point(Util.Max(posMin.X, posMax.X), Util.Max(posMin.Y, posMax.Y));

					// Scale to square domain
					int w = max.X - min.X;
					int h = max.Y - min.Y;
					// The shorter side is padded equally on both sides to make the crop square.
					// For example, w=100 and h=40 gives n=60, so each Y bound moves by 30. An odd
					// difference loses one pixel to integer division.
					if (w > h)
					{
						int n = w - h;
						min.Y -= n / 2;
						max.Y += n / 2;
					}
					else if (h > w)
					{
						int n = h - w;
						min.X -= n / 2;
						max.X += n / 2;
					}

					// Add border
					Rectangle rect = new Rectangle(min.X, min.Y, max.X - min.X, max.Y - min.Y);
					// Inflating by 6 on each side adds 12 pixels to both width and height, so a
					// zero-size box still yields a 12×12 bitmap.
					rect.Inflate(6, 6);

					using (Image thumbnail = new Bitmap(rect.Width, rect.Height))
					{
						using (Graphics gn = Graphics.FromImage(thumbnail))
						{
							gn.Clear(Color.White);

							Rectangle destRect = new Rectangle(0, 0, rect.Width, rect.Height);
							Rectangle srcRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
							gn.DrawImage(memoryImage, destRect, srcRect, GraphicsUnit.Pixel);
							gn.Flush();
						}

						// The returned thumbnail is a new image independent of the disposed
						// bitmap; the caller owns it and must dispose it.
						return thumbnail.GetThumbnailImage(imageWidth, imageHeight, PaintAbort, System.IntPtr.Zero);
					}
                }
			}
			catch (Exception ex)
			{
				Logging.Log(this, ex);
				return null;
			}
		}

		/// <summary>
		/// Saves selected objects as symbol
		/// </summary>
		public virtual void SaveSelectedObjectsAsSymbol()
		{
			// Get list of selected objects
			V2DObjectList v2dObjectList = GetSelectedV2DObjects(true);
			if (v2dObjectList == null || v2dObjectList.Count == 0)
				return;

			// The thumbnail is drawn before the objects are centred, so it shows them where they
			// sit in the view.
			Image thumbnail = DrawObjectsToImage(v2dObjectList, 48, 48);
			try
			{
				// Centre symbol on origin
				V2DBoundingBox bbox = v2dObjectList.GetBoundingBox();
				Vector2 centre = bbox.GetCenter();
				Vector2 tv = new Vector2(0, 0) - centre;
				Matrix4 tm = new Matrix4();
				tm.InitTranslated(tv.x, tv.y, 0.0);
				// The list holds copies made by GetSelectedV2DObjects(true), so translating them
				// leaves the displayed shapes untouched.
				v2dObjectList.Transform(tm);

				// Save symbol and thumbnail image together in external file
				IORegister register = IOManager.IORegistry[CyFileType.SymbolDocument];
				CySaveFileDialog saveFileDialog = new CySaveFileDialog(CyFileType.SymbolDocument, register.Writers);

				if (saveFileDialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					SymbolWriter symbolWriter = saveFileDialog.ChosenWriter as SymbolWriter;
					if (symbolWriter != null)
					{
						PersistentSymbol symbol = new PersistentSymbol(v2dObjectList);

						symbolWriter.Write(symbol, saveFileDialog.ChosenFile, thumbnail);
					}
				}
			}
			catch (SystemException ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				if (thumbnail != null)
					thumbnail.Dispose();
			}
		}

		/// <summary>
		/// Saves a polygon as profile
		/// </summary>
		/// <param name="baseObject">The base object providing the v2d object.</param>
		/// <param name="poly3">The poly3 object to import from.</param>
		public void SavePolygonAsProfile(BaseObject baseObject, Poly3 poly3)
		{
			// Get list of the base object's v2d objects
			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];
			if (v2dObjectList == null || v2dObjectList.Count == 0)
				return;

			Image thumbnail = DrawObjectsToImage(v2dObjectList, 48, 48);
			try
			{
				// Zentriere auf 0,0
				Poly2 p2 = new Poly2(WCtoViewManC(poly3));
				Vector2 pc = p2.GetCenter();
				Profile2 profile = new Profile2(p2);
				profile.origin.CopyValuesFrom(pc);

				IFileTypeCategory catFtyle = IOManager.IOCategories[CyFileType.ProfileContour];
				// Returning here still runs the finally block, so the thumbnail is disposed.
				if (catFtyle == null)
					return;

				// Save profile and thumbnail image together in external file
				CySaveFileDialog saveFileDialog = new CySaveFileDialog(catFtyle.CustomFileTypeID, catFtyle.IORegister.Writers);

				if (saveFileDialog.ShowDialog(Application.MDIWindow) == DialogResult.OK)
				{
					IObjectWriter objectWriter = saveFileDialog.ChosenWriter as IObjectWriter;
					if (objectWriter != null)
					{
						objectWriter.Write(profile, saveFileDialog.ChosenFile, thumbnail);
					}
				}
			}
			catch (SystemException ex)
			{
				Logging.Log(this, ex);
			}
			finally
			{
				if (thumbnail != null)
					thumbnail.Dispose();
			}
		}

		#endregion

		/// <summary>
		/// Helper method. Adjust V2D objects to actual Represenation2D flags
		/// </summary>
		protected virtual void AdjustToRepresentationFlags()
		{
			bool enabled = false;
			if (viewManagerEnabled)
			{
				// The manager is disabled without accumulating updates so that the remove and
				// reinsert calls below add no invalidation rectangles. Enable(true) then repaints
				// the whole view once.
				Disable(false);
				enabled = true;
			}

			foreach (BaseObjectV2DObjectListPair pair in baseObjV2dObjListDict)
			{
				// Adjust V2DMeshObjects
				BaseObject baseObject = pair.Key;
				V2DObjectList v2dObjects = pair.Value;
				foreach (V2DObject v2dObject in v2dObjects)
				{
					// Only the first V2D object of each list is examined. If it is a
					// V2DMeshObject, the whole representation of the base object is rebuilt once;
					// if not, the list is skipped.
					if (!(v2dObject is V2DMeshObject))
						break;
					// RemoveBaseObject and InsertRepresentation run while the dictionary is being
					// enumerated, so this step depends on the dictionary collection tolerating
					// changes during enumeration.
					RemoveBaseObject(baseObject, false);
					InsertRepresentation(baseObject);
					break;
				}
			}

			if (enabled)
				Enable(true);
		}

		// Callback abort thumbnail generation
		private static bool PaintAbort()
		{
			// Returning false never aborts thumbnail generation.
			return false;
		}

		#region IV2DMan Members

		/// <summary>
		/// Inserts a point.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point">The location of the point in world coordinates.</param>
		/// <param name="markerProps">The marker properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertPoint(BaseObject baseObject, Vector3 point, MarkerProperties markerProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2 vpmPos = new Vector2(WCtoViewManC(point));
			V2DPoint v2dPoint = new V2DPoint(vpmPos, markerProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dPoint);
		}

		/// <summary>
		/// Inserts a point.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point">The point in world coordinates.</param>
		/// <param name="markerProps">The marker properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertPoint(BaseObject baseObject, Vector3 point, MarkerProperties markerProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoint(baseObject, point, markerProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a line segment into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in world coordinates.</param>
		/// <param name="point2">The end point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		/// <remarks>
		/// The line is always closed
		/// </remarks>
		public virtual void InsertLineSegment(BaseObject baseObject, Vector3 point1, Vector3 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			// convert points to view manager coordinates
			Line2 line = new Line2(WCtoViewManC(point1), WCtoViewManC(point2));
			// Points that project onto the same view spot would give a degenerate line, so the
			// insert is dropped. Only top views log this case, since other views often produce it
			// when an edge points along the view direction.
			if (Util.NearZero(line.Length))
			{
				if (this is ViewManTopView)
					Logging.Log(this, "InsertLineSegment", "Trying to insert a zero-length-line into a 2D-view!", LoggingType.Weakness);
				return;
			}

			V2DLine v2dLine = new V2DLine(line, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dLine);
		}


		/// <summary>
		/// Inserts a line segment into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in world coordinates.</param>
		/// <param name="point2">The end point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <remarks>
		/// The line is always closed
		/// </remarks>
		public virtual void InsertLineSegment(BaseObject baseObject, Vector3 point1, Vector3 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertLineSegment(baseObject, point1, point2, lineProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a line segment into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in view manager coordinates.</param>
		/// <param name="point2">The end point in view manager coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		/// <remarks>
		/// The line is always closed
		/// </remarks>
		public virtual void InsertLineSegment(BaseObject baseObject, Vector2 point1, Vector2 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			// Unlike the world-coordinate overload, this one logs zero-length lines in every view
			// type.
			if (point1.NearEqual(point2))
			{
				Logging.Log(this, "InsertLineSegment", "Trying to insert a zero-length-line into a 2D-view!", LoggingType.Weakness);
				return;
			}

			Line2 line = new Line2(point1, point2);
			V2DLine v2dLine = new V2DLine(line, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dLine);
		}

		/// <summary>
		/// Inserts a line segment into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in view manager coordinates.</param>
		/// <param name="point2">The end point in view manager coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <remarks>
		/// The line is always closed
		/// </remarks>
		public virtual void InsertLineSegment(BaseObject baseObject, Vector2 point1, Vector2 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertLineSegment(baseObject, point1, point2, lineProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a infinite line into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in world coordinates.</param>
		/// <param name="point2">The end point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertInfiniteLine(BaseObject baseObject, Vector3 point1, Vector3 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			// Convert points to view manager coordinates
			Line2 line = new Line2(new Vector2(WCtoViewManC(point1)), new Vector2(WCtoViewManC(point2)));

			// Make sure line marks as infinite
			if ((objectBehaviorFlags & V2DObjectBehaviorFlags.Infinite) != V2DObjectBehaviorFlags.Infinite)
				objectBehaviorFlags |= V2DObjectBehaviorFlags.Infinite;

			V2DLine v2dLine = new V2DLine(line, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dLine);
		}

		/// <summary>
		/// Inserts a infinite line into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="point1">The start point in world coordinates.</param>
		/// <param name="point2">The end point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertInfiniteLine(BaseObject baseObject, Vector3 point1, Vector3 point2, LineProperties lineProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertInfiniteLine(baseObject, point1, point2, lineProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts an arc into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="arc">The start point in world coordinates.</param>
		/// <param name="numSegments">The number of sampling segment for gluDisk quadric.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertArc3(BaseObject baseObject, Arc3 arc, int numSegments, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Poly2Ex poly2ex = new Poly2Ex();
			Poly2 polygon = new Poly2(WCtoViewManC(arc.Discretize(false, numSegments)));
			poly2ex.Contours.Add(polygon);

			V2DArc v2dArc = new V2DArc(poly2ex, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dArc);
		}

		/// <summary>
		/// Inserts an arc into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="arc">The start point in world coordinates.</param>
		/// <param name="numSegments">The number of sampling segment for gluDisk quadric.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertArc3(BaseObject baseObject, Arc3 arc, int numSegments, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertArc3(baseObject, arc, numSegments, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a rectangle into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="pt1">The point 1 in world coordinates.</param>
		/// <param name="pt2">The point 2 in world coordinates.</param>
		/// <param name="pt3">The point 3 in world coordinates.</param>
		/// <param name="pt4">The point 4 in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertRect(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2List l2 = new Vector2List();
			l2.Add(new Vector2(WCtoViewManC(pt1)));
			l2.Add(new Vector2(WCtoViewManC(pt2)));
			l2.Add(new Vector2(WCtoViewManC(pt3)));
			l2.Add(new Vector2(WCtoViewManC(pt4)));

			Poly2Ex poly2ex = new Poly2Ex(new Poly2(l2, true));
			// The Poly2 was already created closed; the flag is set again on the stored contour so
			// the polygon is closed no matter how Poly2Ex copies its contour.
			poly2ex.Contours[0].Closed = true;

			V2DPolygon v2dPoly = new V2DPolygon(poly2ex, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dPoly);
		}

		/// <summary>
		/// Inserts a rectangle into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="pt1">The point 1 in world coordinates.</param>
		/// <param name="pt2">The point 2 in world coordinates.</param>
		/// <param name="pt3">The point 3 in world coordinates.</param>
		/// <param name="pt4">The point 4 in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertRect(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertRect(baseObject, pt1, pt2, pt3, pt4,lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a image into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="pt1">The point 1 in world coordinates.</param>
		/// <param name="pt2">The point 2 in world coordinates.</param>
		/// <param name="pt3">The point 3 in world coordinates.</param>
		/// <param name="pt4">The point 4 in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertImage(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2List l2 = new Vector2List();
			l2.Add(new Vector2(WCtoViewManC(pt1)));
			l2.Add(new Vector2(WCtoViewManC(pt2)));
			l2.Add(new Vector2(WCtoViewManC(pt3)));
			l2.Add(new Vector2(WCtoViewManC(pt4)));

			Poly2Ex poly2ex = new Poly2Ex(new Poly2(l2, true));
			poly2ex.Contours[0].Closed = true;

			V2DImage v2dImage = new V2DImage(poly2ex, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dImage);
		}

		/// <summary>
		/// Inserts a image into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="pt1">The point 1 in world coordinates.</param>
		/// <param name="pt2">The point 2 in world coordinates.</param>
		/// <param name="pt3">The point 3 in world coordinates.</param>
		/// <param name="pt4">The point 4 in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertImage(BaseObject baseObject, Vector3 pt1, Vector3 pt2, Vector3 pt3, Vector3 pt4, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertImage(baseObject, pt1, pt2, pt3, pt4, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The start point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			int contourIndex = 0;

			Poly2Ex poly2ex = new Poly2Ex();

			foreach (Poly3 contour in poly.Contours)
			{
                Poly2 contourCmp = new Poly2();

				foreach (Vector3 vertex in contour.Points)
				{
					Vector2 vertex2d = new Vector2(WCtoViewManC(vertex));

					// A vertex that lands on the previous one after projection aborts the whole
					// insert rather than being skipped. An edge-on contour therefore produces no
					// polygon at all.
					if (contourCmp.Points.Count > 0 && contourCmp.Points[contourCmp.Points.Count - 1].NearEqual(vertex2d))
                        return;
					else
						contourCmp.Points.Add(vertex2d);
				}

				if (poly.ContourIsHole(contourIndex++))
					poly2ex.AddHole(contourCmp);
				else
					poly2ex.AddContour(contourCmp);
			}

			V2DPolygon v2dPoly = new V2DPolygon(poly2ex, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dPoly);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The start point in world coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <summary>The polygon with the default behaviour (visible, selectable, snappable).</summary>
		public void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps)
		{
			InsertPoly3Ex(baseObject, poly, lineProps, fillProps, V2DObjectBehaviorFlags.Default);
		}

		public virtual void InsertPoly3Ex(BaseObject baseObject, Poly3Ex poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly3Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The start point in view manager coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			// Assert
			if (poly == null || poly.PointCount == 0)
				return;

			// Transform point to view manager coordinates
			Poly2Ex poly2Ex = new Poly2Ex();

			// Convert poly points into view manager coordinates
			Poly2 polyCmp = new Poly2(poly.PointCount, poly.Closed);
			foreach (Vector3 vertex in poly.Points)
			{
				Vector2 vertex2d = new Vector2(WCtoViewManC(vertex));

				// As with the Poly3Ex variant, one repeated projected vertex drops the entire
				// polygon instead of just that point.
				if (polyCmp.Points.Count > 0 && polyCmp.Points[polyCmp.Points.Count - 1].NearEqual(vertex2d))
					return;
				else
					polyCmp.Points.Add(vertex2d);
			}

			poly2Ex.Contours.Add(polyCmp);

			V2DPolygon v2dPoly = new V2DPolygon(poly2Ex, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dPoly);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The start point in view manager coordinates.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertPoly3(BaseObject baseObject, Poly3 poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly3(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The poly.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertPoly2Ex(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			// Assert
			if (poly.ContourCount == 0 || (poly.ContourCount > 0 && poly.Contours[0].PointCount == 0))
			{
				Logging.Log(this, "InsertPoly2Ex", "Trying to insert an invalid polygon into a 2D-view!", LoggingType.Weakness);
				return;
			}

			V2DPolygon v2dPoly = new V2DPolygon(poly, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dPoly);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The poly.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertPoly2Ex(BaseObject baseObject, Poly2Ex poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly2Ex(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The poly.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertPoly2(BaseObject baseObject, Poly2 poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Poly2Ex poly2ex = new Poly2Ex();
			poly2ex.Contours.Add(poly);
			InsertPoly2Ex(baseObject, poly2ex, lineProps, fillProps, objectBehaviorFlags, priority);
		}

		/// <summary>
		/// Inserts a polygon into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="poly">The poly.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertPoly2(BaseObject baseObject, Poly2 poly, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly2(baseObject, poly, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a polygon into a v2d polys collection.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D polys collection belongs.</param>
		/// <param name="polyList">The list of polygons.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of v2d polys collection.</param>
		/// <param name="priority">The drawing priority over all v2d polys.</param>
		public virtual void InsertPoly3ExList(BaseObject baseObject, Poly3ExList polyList, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Plane plane = ViewPlane;

            if (this is ViewManSection)
            {
                // Section views look along the opposite normal, so the plane normal is inverted
                // before the facing test.
                plane.Normal.Invert();
            }

            Poly2ExList list = new Poly2ExList(polyList.Count);

			foreach (Poly3Ex item in polyList)
			{
				if (item.ContourCount == 0)
					continue;

                Plane p = item.GetPolygonPlane();
                double angle = plane.Normal.DotProduct(p.Normal);

                // Polygons whose normal points away from the view plane normal, or lies
                // near-perpendicular to it, are culled. A dot product of 0 is near-perpendicular
                // and is dropped; 0.5 means the faces are 60 degrees apart and is kept.
                if (!(angle < 0.0) && !Util.NearZero(angle))
                {
                    // Transform into viewMan coordinates
                    Poly2Ex poly2Ex = new Poly2Ex(item.ContourCount);
                    foreach (Poly3 item2 in item.Contours)
                    {
                        poly2Ex.Contours.Add(new Poly2(WCtoViewManC(item2)));
                    }

                    list.Add(poly2Ex);
                }
			}

			V2DPolyList v2dSurface = new V2DPolyList(list, fillProps, lineProps, objectBehaviorFlags, priority);
			InsertV2DObject(baseObject, v2dSurface);
		}

		/// <summary>
		/// Inserts a polygon into a v2d polys  collection.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D polys belongs.</param>
		/// <param name="polyList">The list of polygons.</param>
		/// <param name="lineProps">The line properties.</param>
		/// <param name="fillProps">The fill properties.</param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of v2d polys collection.</param>
		public virtual void InsertPoly3ExList(BaseObject baseObject, Poly3ExList polyList, LineProperties lineProps, FillProperties fillProps, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertPoly3ExList(baseObject, polyList, lineProps, fillProps, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		/// <summary>
		/// Inserts a text string into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="position">The start point in world coordinates.</param>
		/// <param name="text">The text string.</param>
		/// <param name="font">The font.</param>
		/// <param name="worldHeight">The height of text string in world coordinates.</param>
		/// <param name="angle">The angle.</param>
        /// <param name="color">The RGB color value.</param>
        /// <param name="lineCount">The number of lines contained by </param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		/// <param name="priority">The drawing priority of V2D object.</param>
		public virtual void InsertText(BaseObject baseObject, Vector3 position, string text, Font font, double worldHeight, double worldWidth, double angle, Color color, int lineCount, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2 vpmPosition = new Vector2(WCtoViewManC(position));
			V2DText v2dText = new V2DText(vpmPosition, text, font, worldHeight, worldWidth, angle, color, lineCount, objectBehaviorFlags, priority);
            // Text is tagged with the first map's view before insertion so that its drawing can
            // refer to that view.
            this.AddViewManagerTagInfo(v2dText);
			InsertV2DObject(baseObject, v2dText);
		}

		/// <summary>
		/// Inserts a text string into document entity v2d objects list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="position">The start point in world coordinates.</param>
		/// <param name="text">The text string.</param>
		/// <param name="font">The font.</param>
		/// <param name="worldHeight">The height of text string in world coordinates.</param>
		/// <param name="angle">The angle.</param>
        /// <param name="color">The RGB color value.</param>
        /// <param name="lineCount">The number of lines contained by </param>
		/// <param name="objectBehaviorFlags">The <see cref="V2DObjectBehaviorFlags"/> of this object.</param>
		public virtual void InsertText(BaseObject baseObject, Vector3 position, string text, Font font, double worldHeight, double worldWidth, double angle, Color color, int lineCount, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertText(baseObject, position, text, font, worldHeight, worldWidth, angle, color, lineCount, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		public virtual void InsertText(BaseObject baseObject, Vector3 position, string text, Font font, double worldHeight, double worldWidth, TextData textData, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2 vpmPosition = new Vector2(WCtoViewManC(position));
			// The line count is derived from the text itself, and the angle is fixed at 0.0.
			int lineCount = V2DText.GetLineCount(text);
			V2DText v2dText = new V2DText(vpmPosition, text, font, worldHeight, worldWidth, textData.Scaled, 0.0, textData.Color, lineCount, textData.HAlign, textData.VAlign, objectBehaviorFlags, priority);
            this.AddViewManagerTagInfo(v2dText);
			InsertV2DObject(baseObject, v2dText);
		}

		public virtual void InsertText(BaseObject baseObject, Vector3 position, TextProperties textProps, double worldHeight, double worldWidth, V2DObjectBehaviorFlags objectBehaviorFlags)
		{
			InsertText(baseObject, position, textProps, worldHeight, worldWidth, objectBehaviorFlags, baseObject.DrawingPriority);
		}

		public virtual void InsertText(BaseObject baseObject, Vector3 position, TextProperties textProps, double worldHeight, double worldWidth, V2DObjectBehaviorFlags objectBehaviorFlags, int priority)
		{
			Vector2 vpmPosition = new Vector2(WCtoViewManC(position));
			V2DText v2dText = new V2DText(vpmPosition, textProps.Text, textProps.Font, worldHeight, worldWidth, textProps.TextData.Scaled, textProps.Angle, textProps.Color, textProps.LineCount, textProps.TextData.HAlign, textProps.TextData.VAlign, objectBehaviorFlags, priority);
            this.AddViewManagerTagInfo(v2dText);
			InsertV2DObject(baseObject, v2dText);
		}

		#endregion // IV2DMan Members

		#region IObject Members

		/// <summary>
		/// Inserts a <c>V2DObject</c> into document entity V2D object list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="v2dObject">The V2D object to insert.</param>
		public virtual void InsertV2DObject(BaseObject baseObject, V2DObject v2dObject)
		{
			if (baseObject == null)
				throw new ArgumentNullException("baseObject", "during displaylist insertion");
			if (v2dObject == null)
				throw new ArgumentNullException("v2dObject", "during displaylist insertion");

			// Ownership is set before insertion so that hit tests and hooks can map a V2D object
			// back to its base object.
			v2dObject.Owner = baseObject;

			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];

			if (v2dObjectList == null)
			{
				v2dObjectList = new V2DObjectList();
				// Hooks are shown only when the first representation of a selected reshapeable
				// object arrives. Later inserts find an existing list and skip this step.
				baseObjV2dObjListDict.Add(baseObject, v2dObjectList);

				// first one -> if Bo selected then draw hook/s
				if (baseObject.IsSelected && baseObject is IReshapeable)
				{
					ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
					if (viewMap != null)
						viewMap.ShowHooks(baseObject);
				}
			}
			v2dObjectList.Add(v2dObject);

			if (accumulateUpdates)
			{
				// InvalidateCache forces the list's cached drawing rectangle to include the object
				// just added; without it, the stale bounds would leave the new shape unredrawn.
				V2DBoundingBox bbox = v2dObjectList.GetDrawingRect(this, null, GetDrawingRectFlags.InvalidateCache);

				ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
				if (viewMap != null)
					viewMap.AdjustToHooks(baseObject, bbox);
				invalidationRects.Add(bbox);
			}
		}

		/// <summary>
		/// Inserts a <c>V2DObjectList</c> into document entity V2D object list.
		/// </summary>
		/// <param name="baseObject">The base object to which the new V2D object belongs.</param>
		/// <param name="v2dObjectList">The V2D object list.</param>
		/// <remarks>
		/// For performance reasons this methods is used to insert previously or externally created <c>V2DObjectList</c>s
		/// </remarks>
		public virtual void InsertV2DObjectList(BaseObject baseObject, V2DObjectList v2dObjectList)
		{
			if (baseObject == null)
				throw new ArgumentNullException("baseObject", "during displaylist insertion");
			if (v2dObjectList == null)
				throw new ArgumentNullException("v2dObjectList", "during displaylist insertion");

			// Every object in the incoming list is given this base object as its owner before
			// being merged into the existing list.
			v2dObjectList.PromoteOwner(baseObject);

			V2DObjectList objectList = baseObjV2dObjListDict[baseObject];

			if (objectList == null)
			{
				objectList = new V2DObjectList();
				baseObjV2dObjListDict.Add(baseObject, objectList);

				// first one -> if Bo selected then draw hook/s
				if (baseObject.IsSelected && baseObject is IReshapeable)
				{
					ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
					if (viewMap != null)
						viewMap.ShowHooks(baseObject);
				}
			}

			objectList.AddRange(v2dObjectList);

			if (accumulateUpdates)
			{
				V2DBoundingBox bbox = objectList.GetDrawingRect(this, null, GetDrawingRectFlags.InvalidateCache);

				ViewMap2D viewMap = Count > 0 ? this[0] as ViewMap2D : null;
				if (viewMap != null)
					viewMap.AdjustToHooks(baseObject, bbox);
				invalidationRects.Add(bbox);
			}
		}

		/// <summary>
		/// Changes specified document base objects' drawing priorities.
		/// </summary>
		/// <param name="baseObject">The base object to maintained.</param>
		/// <param name="priority">The new priority.</param>
		public override void ChangeBaseObjectDrawingPriority(BaseObject baseObject, int priority)
		{
			// Assert
			if (baseObject == null)
				throw new ArgumentNullException("baseObject", "during drawing priority changing");

			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];

			if (v2dObjectList != null)
			{
				// The dictionary is sorted by drawing priority, so the key has to be removed
				// before its priority changes and added back afterwards. Changing the priority
				// while the key is inside would leave it in the wrong sorted position.
				baseObjV2dObjListDict.Remove(baseObject);
				baseObject.DrawingPriority = priority;
				baseObjV2dObjListDict.Add(baseObject, v2dObjectList);
			}

			if (v2dObjectList != null && accumulateUpdates)
			{
				V2DBoundingBox bbox = v2dObjectList.GetDrawingRect(this, null);
				invalidationRects.Add(bbox);
			}
		}

		/// <summary>
		/// Gets a list of found V2D objects containing the specified point.
		/// </summary>
		/// <param name="viewMap">The view map.</param>
		/// <param name="point">The point to check.</param>
		/// <returns></returns>
		public virtual V2DObjectCollList V2DObjectsContainingPoint(ViewMap2D viewMap, Vector2 point)
		{
			if (point == null)
				throw new BaseArgumentNullException("point");

			V2DObjectCollList list = new V2DObjectCollList();

			foreach (BaseObjectV2DObjectListPair pair in ObjectV2DDictionary)
			{
				V2DObjectList v2dObjectList = pair.Value;

				// Has infinite list if list include *only* infinite objects, otherwise false.
				// Containing V2DObjects will be checked individually.
				if (v2dObjectList.IsInfinite)
				{
					foreach (V2DObject item in v2dObjectList)
					{
						if (item.Infinite) // snapping is mandatory
						{
							list.Add(item);
							continue;
						}

						V2DBoundingBox bbox = item.GetDrawingRect(this, viewMap);
						if (bbox.PointInside(point))
						{
							list.Add(item);
						}
					}
					continue;
				}

				// If list bbox does not match, continue with next list
				V2DBoundingBox testRect = v2dObjectList.GetDrawingRect(this, viewMap);
				// The whole-list bounds are a quick reject before testing each object.
				if (testRect.PointInside(point) == false)
					continue;

				foreach (V2DObject item in v2dObjectList)
				{
					testRect = item.GetDrawingRect(this, viewMap);
                    if (testRect.PointInside(point))
					{
						list.Add(item);
					}
				}
			}

			// Callers receive null, not an empty list, when nothing matches.
			if (list.Count <= 0)
				list = null;
			
            return list;
		}

        /// <summary>
        /// Gets a list of found V2D objects intersecting the specified rectangle.
        /// </summary>
        /// <param name="viewMap">The view map.</param>
        /// <param name="bBox">The bbox.</param>
		/// <param name="snapableObjectsOnly">Get only objects capable for snapping</param>
        /// <returns></returns>
		public virtual V2DObjectCollList V2DObjectsIntersecting(ViewMap2D viewMap, BBox2 bBox, bool snapableObjectsOnly)
		{
			if (bBox == null)
				throw new BaseArgumentNullException("bBox");

			V2DObjectCollList list = new V2DObjectCollList();

			foreach (BaseObjectV2DObjectListPair pair in ObjectV2DDictionary)
			{
				V2DObjectList v2dObjectList = pair.Value;

				// Has infinite list if list include *only* infinite objects, otherwise false.
				// Containing V2DObjects will be checked individually.
				if (v2dObjectList.IsInfinite)
				{
					foreach (V2DObject item in v2dObjectList)
					{
						if (item.Infinite) // snapping is mandatory
						{
							list.Add(item);
							continue;
						}

						V2DBoundingBox bbox = item.GetDrawingRect(this, viewMap);
						if (bbox.Intersect(bBox))
						{
							list.Add(item);
						}
					}
					continue;
				}

                // If list bbox does not match, continue with next list
                V2DBoundingBox testRect = v2dObjectList.GetDrawingRect(this, viewMap, (snapableObjectsOnly ? GetDrawingRectFlags.SnapableObjectsOnly : GetDrawingRectFlags.None));
                if (testRect.Intersect(bBox) == false)
				    continue;

				foreach (V2DObject v2dObject in v2dObjectList)
				{
					if (snapableObjectsOnly && !v2dObject.Snapable)
						continue;

					testRect = v2dObject.GetDrawingRect(this, viewMap);
					if (testRect.Intersect(bBox))
					{
						list.Add(v2dObject);
					}
				}
			}

			if (list.Count <= 0)
				list = null;
			
            return list;
		}
		
		/// <summary>
		/// Gets 2D Lines of the baseobjects child objects.
		/// </summary>
		/// <param name="baseObject">The baseobject.</param>
		/// <returns>A list of 2D lines.</returns>
		public virtual Line2List Get2DLines(BaseObject baseObject)
		{
			if (baseObject == null)
				throw new BaseArgumentNullException("baseObject");

			Line2List retval = new Line2List();

			V2DObjectList v2dObjectList = baseObjV2dObjListDict[baseObject];
			
			if (v2dObjectList != null)
				retval.AddRange(v2dObjectList.GetLines());

			return retval;
		}

		#endregion // IV2DObject Members

		#region ISerializable Members

		/// <summary>
		/// Serialization Method
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// first call base class serialize
			base.GetObjectData(info, context);

            // now serialize derived attributes
			info.AddValue("Scale",scale);
			info.AddValue("matrixViewManC_WC",matrixViewManC_WC);
			info.AddValue("ReprFlags",this.representationFlags);
 		}

		#endregion ISerializable Members

		#region ICloneable Members

		/// <summary>
		/// Clone 
		/// </summary>
		/// <returns></returns>
		public override Object Clone()
		{
			ViewMan2D clone = new ViewMan2D(this);
			// Don't copy unique Identifier when cloning ViewMan!!!!
			clone.viewManGuid = System.Guid.NewGuid();
			
			return clone;
		}

		#endregion ICloneable Members

		#region Privates

		/// <summary>
		/// Finds the base object on top (drawn last, as FindBaseObjectsAt puts first) whose shape
		/// contains the given point.
		/// </summary>
		private BaseObject FindBaseObjectAt(Vector2 point, ObjectDetectionArgs args)
		{
			BaseObject found = null;
			// Get the bounding polygon of this object (not efficient!)
			foreach (BaseObjectV2DObjectListPair pair in baseObjV2dObjListDict)
			{
				// Entries with a null key can be present in the dictionary, so each key is checked
				// before use and a failure on one object is logged without stopping the search
				// over the others.
				BaseObject baseObject = pair.Key;// can be null entry (e.g. in ViewManSection.CleanUpDictionary() V2DObjectList not removed or button (RMB) cancel undo that operation ^^)
				if (baseObject != null)
				{
					try
					{
						// filter those base objects that should been checked
						if (args != null && !args.Matches(baseObject))
							continue;

						Poly2 polygon = baseObject.GetPoly2D(this);
						if (polygon == null)
							continue;

						if (!polygon.Closed && args != null)
						{
							// If object is not closed (e.g. a profile spline), we take its bounding beam as hit box.
							// This is for editing convinience. (Otherwise we must select really exact on line)
							polygon = polygon.CreateBoundingPolygon(args.HitRadius);
						}

                        if (polygon.IsPointInside(point, true, true))
                            found = baseObject;
					}
					catch (Exception ex)
					{
						Logging.Log(this, "FindBaseObjectAt", ex.Message, LoggingType.Error);
					}
				}
			}

			return found;
		}

		/// <summary>
		/// Finds all base objects whose shapes contain the given point.
		/// </summary>
		private BaseObjectCollList FindBaseObjectsAt(Vector2 point, ObjectDetectionArgs args)
		{
            BaseObjectCollList retval = new BaseObjectCollList();


			// Get the bounding polygon of this object (not efficient!)
			foreach (BaseObjectV2DObjectListPair pair in baseObjV2dObjListDict)
			{
				BaseObject baseObject = pair.Key;
				if (baseObject != null)
				{
					try
					{
						// filter those base objects that should been checked
						if (args != null && !args.Matches(baseObject))
							continue;

						Poly2 polygon = baseObject.GetPoly2D(this);
						if (polygon == null)
							continue;

						if (!polygon.Closed && args != null)
						{
							// If object is not closed (e.g. a profile spline), we take its bounding beam as hit box.
							// This is for editing convinience. (Otherwise we must select really exact on line)
							polygon = polygon.CreateBoundingPolygon(args.HitRadius);
						}

						if (polygon.IsPointInside(point, true, true))
						{

							retval.Add(baseObject);
						}
					}
					catch (Exception ex)
					{
						Logging.Log(this, "FindBaseObjectsAt", ex.Message, LoggingType.Error);
					}
				}
			}

            if (retval.Count > 0)
            {
                // Objects are collected in the dictionary's drawing-priority order; reversing puts
                // the object drawn last, which appears on top, first in the result. The method
                // returns null rather than an empty list when nothing is hit.
                retval.Reverse();
                return retval;
            }

			return null;
		}

		/// <summary>
		/// Finds the base objects of selectable foils whose edges are crossed by the given line.
		/// </summary>
		private BaseObjectCollList FindBaseObjectsIntersectedByLine(Line2 line, System.Type boFilterType)
		{
			BaseObjectCollList retval = null;

			// Iterate through all foils rsp. all base object ...
			foreach (IBaseObject iBaseObject in document.DocumentGroup.BaseObjectList)
			{
				// ... that are BFoils
				BFoil foil = iBaseObject as BFoil;
				if (foil != null && foil.IsSelectable)
				{
					// Exclude views
					if (iBaseObject is BView)
						continue;

					// ... that are visible in this viewmanager (=activeLevel)
					// ... don't check baseObjectList, only current foils list for a fast access
					foreach (IBaseObject bo in foil.BaseObjectList)
					{
						// Visibility check and filter strategy
						if (IsObjectVisible(bo as BaseObject))
						{
							if (boFilterType != null)
							{
								Type t = bo.GetType();
								// The filter accepts the exact type and its subclasses only. An
								// interface type never matches, since the check uses IsSubclassOf.
								if (t != boFilterType && !t.IsSubclassOf(boFilterType))
									continue;
							}

							// ... on which the line lives
							Poly2 poly = bo.GetPoly2D(this);
							if (poly != null)
							{
								// Create poly edge line ...
								Line2 houseLin = new Line2();
								for (int i = 0; i < poly.EdgeCount; i++)
								{
									poly.GetEdge(i, houseLin);

									// ... and test intersection
									Intersection2.LineIntersectionResult lir = Intersection2.IntersectionTwoLines(line, houseLin);

									// on segment ok
									if (lir.Hit && lir.Type == Intersection2.LineIntersectionType.OnSegment)
									{
										if (retval == null)
											retval = new BaseObjectCollList();

										retval.Add(bo);
										// One crossing edge is enough; the break stops the object
										// from being added twice.
										break;
									}
								}
							}
						}
					}
				}
			}

			// Null is returned when no object is crossed.
			return retval;
		}

		/// <summary>
		/// Intersects the measuring line with the measure intersection lines of the base object.
		/// </summary>
		private Vector3List ComputeMeasureIntersectionPoints(BaseObject baseObject, Line3 ml)
		{
			// Maybe the baseobject provides another form of intersections (prediction) with nodal line or measure point
			IMeasureIntersectionLinesProvider intersectProvider = baseObject as IMeasureIntersectionLinesProvider;
			if (intersectProvider == null)
				return null;

			Vector3List retval = null;

			// Lines are intersected after projection, so lines that cross only in the view count
			// as hits. The hit point is mapped back onto the view plane, not to the original
			// depth.
			Line2 mlView = new Line2(WCtoViewManC(ml));

			foreach (Line3 mLine in intersectProvider.MeasureIntersectionLines)
			{
				Line2 transLine = new Line2(WCtoViewManC(mLine));

				Intersection2.LineIntersectionResult lir = Intersection2.IntersectionTwoLines(mlView, transLine);
				if (lir.Hit && lir.Type == Intersection2.LineIntersectionType.OnSegment)
				{
					Vector3 t = ViewManCtoWC(lir.IntersectionPoint);
					if (retval == null)
						retval = new Vector3List();

					bool add = true;

					foreach (Vector3 pt in retval)
					{
						if (pt.NearEqual(t))
						{
							add = false;
							break;
						}
					}
					if (add)
						retval.Add(t);
				}
			}
			return retval;
		}

		/// <summary>
		/// Tags the text with the view of the first view map.
		/// </summary>
		private void AddViewManagerTagInfo(V2DText v2dText)
		{
			// With no view maps, the text stays untagged.
			if (v2dText != null && Count > 0)
				v2dText.Tag = this[0].View;
		}
		#endregion Privates
	}
}
