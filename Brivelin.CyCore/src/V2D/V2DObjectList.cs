/*
 * A list of view objects that remembers whether any infinite object was added. It caches two
 * unions of drawing rects, one for all objects and one for snapable objects only. It also merges
 * the objects' segments into one list, which can be reduced to a convex hull outline. For
 * serialization it writes a copy of its contents; the items are added back only in
 * OnDeserialization, from the list the serialization constructor stored.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.V2D
{
    /// <summary>
    /// Summary description for V2DObjectList.
    /// </summary>
	[Serializable]
	public class V2DObjectList : V2DObjectCollList, ISerializable, IDeserializationCallback {
		#region fields ...
		/// <summary>
		/// Only Add sets this to true. Nothing in this class sets it back to false, so it stays
		/// true after the infinite object is removed or the list is cleared.
		/// </summary>
		private bool isInfinite;

        /// <summary>
        /// Holds the items read by the serialization constructor until OnDeserialization adds them
        /// to the list.
        /// </summary>
        private readonly V2DObjectCollList fromSerialization;

		/// <summary>
		/// Filled lazily by GetDrawingRect. Add and Clear do not reset it; only the InvalidateCache
		/// flag does.
		/// </summary>
		private V2DBoundingBox boundingBoxNormal;
		private V2DBoundingBox boundingBoxSnapable;
		#endregion fields

        public V2DObjectList()
		{
			this.isInfinite = false;
		}

		public V2DObjectList(int capacity) : base (capacity) {
			this.isInfinite = false;
		}

        /// <summary>
        /// The copy goes through base.AddRange, not this class's AddRange, so isInfinite is taken
        /// from the source's flag.
        /// </summary>
        public V2DObjectList(V2DObjectList source)
		{
			base.AddRange(source.Copy());
			this.isInfinite = source.isInfinite;
		}

		#region Implementation of ISerializable interface
		/// <summary>
		/// No items are added here. They are added in OnDeserialization, after .NET has finished
		/// rebuilding the object graph.
		/// </summary>
		protected V2DObjectList(SerializationInfo info, StreamingContext context)
		{
            V2DObjectCollList fromSerialization = (V2DObjectCollList)info.GetValue("V2DObjectCollection", typeof(V2DObjectCollList));

			this.fromSerialization = fromSerialization;
			this.isInfinite = (bool)info.GetValue("IsInfinite", typeof(bool));
		}
		#endregion Implementation of ISerializable interface

		public bool IsInfinite {
			get {
				return this.isInfinite;
			}
		}
		/// <summary>
		/// Only the owner of the first object is checked. An empty list counts as not selected.
		/// </summary>
		public bool IsSelected {
			get {
				if (this.Count == 0) {
					return false;
				}

				return this[0].Owner.IsSelected;
			}
		}
		/// <summary>
		/// For example, 1000 objects is not complex, but 1001 is.
		/// </summary>
		public bool IsComplex {
			get {
				return (this.Count > 1000);
			}
		}

        /// <summary>
        /// Null is rejected, and an infinite object marks the whole list as infinite.
        /// </summary>
        public override int Add(V2DObject v2dObject) 
		{
			// parameter validation
			if (v2dObject == null) {
                throw new BaseArgumentNullException("v2dObject");
			}

			// mark this object as infinite
			if (v2dObject.Infinite) {
				this.isInfinite = true;
			}

			return base.Add(v2dObject);
		}
		#region Manipulating Methods
		/// <summary>
		/// Each item goes through Add, so a null item throws and infinite items set the flag.
		/// </summary>
		public override void AddRange(V2DObjectCollList collection) {
			// parameter validation
			if (collection == null) {
                throw new BaseArgumentNullException("collection");
			}

			foreach (V2DObject v2dObj in collection) {
				this.Add(v2dObj);
			}
		}
		#endregion Manipulating Methods

        #region Geometry
        // this function returns an axis aligned bounding box of a list of entities  
		public V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap) {
			return this.GetDrawingRect(viewMan, viewMap, GetDrawingRectFlags.None);
		}
		/// <summary>
		/// InvalidateCache clears both caches before anything else. When both view arguments are
		/// null, a fresh empty box is returned and nothing is cached. Otherwise one of the two
		/// caches is chosen and filled only if it was just created. The cached instance itself is
		/// returned.
		/// </summary>
		public V2DBoundingBox GetDrawingRect(ViewMan2D viewMan, ViewMap2D viewMap, GetDrawingRectFlags behaviorFlags) {

			V2DBoundingBox boundingBox;
			bool isNew = false;

			if ((behaviorFlags & GetDrawingRectFlags.InvalidateCache) == GetDrawingRectFlags.InvalidateCache) {
				this.boundingBoxNormal = null;
				this.boundingBoxSnapable = null;
			}

			if (viewMan == null && viewMap == null) {
				return new V2DBoundingBox();
			}

            bool snapableOnly = (behaviorFlags & GetDrawingRectFlags.SnapableObjectsOnly) == GetDrawingRectFlags.SnapableObjectsOnly;
			if (snapableOnly) {
				if (this.boundingBoxSnapable == null) {
					this.boundingBoxSnapable = new V2DBoundingBox();
					isNew = true;
				}
				boundingBox = this.boundingBoxSnapable;
			}
			else {
				if (this.boundingBoxNormal == null) {
					this.boundingBoxNormal = new V2DBoundingBox();
					isNew = true;
				}
				boundingBox = this.boundingBoxNormal;
			}

			if (isNew) {
				foreach (V2DObject v2dObj in this) {
					// This test is the same as "not snapableOnly, or the object is Snapable".
					if (!snapableOnly || (snapableOnly && v2dObj.Snapable)) {
						boundingBox.Add(v2dObj.GetDrawingRect(viewMan, viewMap));
					}
				}
			}

			return boundingBox;
		}

		/// <summary>
		/// Built anew on each call, with no caching. Each object's box is requested with null view
		/// arguments.
		/// </summary>
		public V2DBoundingBox GetBoundingBox() {
			V2DBoundingBox boundingBox = new V2DBoundingBox();
			foreach (V2DObject v2dObj in this) {
				boundingBox.Add(v2dObj.GetBoundingBox(null, null));
			}

			return boundingBox;
		}

		public Line2List GetLines() {
			return this.GetLines(false);
		}

		/// <summary>
		/// Merges every object's segments, skipping null or empty results. If limiting is asked for
		/// and the count is over MaxCursorLineCount, the segments are replaced by the edges of the
		/// convex hull of all their endpoints.
		/// </summary>
		public Line2List GetLines(bool limitToMaxCursorLineCount) {

			Line2List lineList = new Line2List();
			Line2List templist;

			foreach (V2DObject v2dObj in this) {
				templist = v2dObj.GetLines();
				if (templist != null && templist.Count > 0) {
					lineList.AddRange(templist);
				}
			}

			if (limitToMaxCursorLineCount && lineList.Count > Application.Settings.Common.MaxCursorLineCount) {
				Vector2List points = new Vector2List(lineList.Count * 2);
				foreach (Line2 line in lineList) {
					points.Add(line.p1);
					points.Add(line.p2);
				}
				Poly2 hull = Poly2.ConvexHull(points);

				lineList.Clear();
				// Each pair of neighbouring hull points gives one edge. The closing edge is added
				// only when the hull is closed, so a closed hull of 4 points gives 3 + 1 = 4
				// segments.
				for (int index = 1; index < hull.PointCount; index++) {
					lineList.Add(new Line2(hull.Points[index - 1], hull.Points[index]));
				}
				if (hull.Closed) {
					lineList.Add(new Line2(hull.Points[hull.PointCount - 1], hull.Points[0]));
				}
			}

			return lineList;
		}
		#endregion Geometry

        #region API for Manipulation
        /// <summary>
        /// Moves every object to the new owner. A null owner is rejected before any object is
        /// changed.
        /// </summary>
        public void PromoteOwner(BaseObject newOwner) {

            if (newOwner == null) {
                throw new BaseArgumentNullException("newOwner");
            }

			foreach (V2DObject v2dObj in this) {
				v2dObj.Owner = newOwner;
			}
		}

		// Disposes all disposable V2DObjects in this list
		public void ClearAndDispose() {
			foreach (V2DObject v2dObj in this) {
				IDisposable disposeableObj = v2dObj as IDisposable;
				if (disposeableObj != null) {
					disposeableObj.Dispose();
				}
			}
			this.Clear();
		}
		#endregion API for Manipulation

        #region ICloneable Members
        public override object Clone() {
			return new V2DObjectList(this);
		}
		#endregion
		#region ISerializable Members
		/// <summary>
		/// A Copy of the contents is stored, not this list itself. The cached boxes are not saved.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
			V2DObjectCollList clone = this.Copy();

			info.AddValue("V2DObjectCollection", clone);
			info.AddValue("IsInfinite", this.isInfinite);
		}
		#endregion ISerializable Members

        #region Implementation of IDeserializationCallback interface
        
        /// <summary>
        /// The items are added through base.AddRange, bypassing Add, so isInfinite keeps its
        /// serialized value.
        /// </summary>
        public void OnDeserialization(object sender) {
            if (this.fromSerialization != null) {
                base.AddRange(this.fromSerialization);
            }
        }
        #endregion
	}
}
