/*
 * Represents a group of polygons with extended contours as one document object with a single set
 * of filled 2D properties. Unless the object is view-specific, it is drawn only in the top view,
 * and it adds nothing to 3D views. The constructor centres the object's transformation on the
 * polygons' bounding box, and each later Move, Rotate or Transform updates both the base object
 * and every polygon so the stored coordinates follow the object. IsMutableBy refuses rotations,
 * and the 2D outline is the convex hull of each polygon's first contour. In a 2D view, a custom
 * task splits the group into one polygon object per entry under one undo entry and then removes
 * the group.
 */
namespace Brivelin.CyCore.Graphics2D
{
    using System;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Attributes;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.UndoRedo;
    using Brivelin.CyCore.V2D;
    using ResourceHelper = Brivelin.CyCore.ResourceHelper;

    /// <summary>
	/// Summary description for BasePoly3List.
	/// </summary>
	[Serializable, 
        ClassVersion(1)]
	public class BasePolyExList: BaseObject, IGrapics2DElement, IToggleOffsetProvider, ICustomTaskProvider
	{

		//////////////////////////////////////////////////////////////////////

		private readonly Poly3ExList	polys;


		//////////////////////////////////////////////////////////////////////

		public BasePolyExList(Document doc, bool viewSpecific, Poly3ExList polys,
			Filled2DProperties properties, bool cloneProps) :
			base (doc)
		{

            this.ObjectVersion = 1;

			// test parameters
			if (polys == null)
				throw new BaseArgumentNullException("polys");
			// An empty list is rejected, so every instance built here holds at least one polygon
			// for the bounding-box centring below.
			if (polys.Count <= 0)
				throw new BaseInvalidOperationException("list contains no polys");
			if (properties == null)
				throw new BaseArgumentNullException("properties");

			// set the polys
			this.polys = polys;

			// move it exactly into the center
			transformation.Move(this.polys.GetBBox().GetCenter());

			// support me
			Filled2DProperties modProps = (cloneProps) ? (Filled2DProperties)properties.Clone() : properties;
			// Height and width are forced to zero here and again in GetDataFromObject, so these
			// properties never carry a size of their own for this object. When cloneProps is
			// false, the caller's own properties object is changed and then kept by this object.
			modProps.Height = 0.0;
			modProps.Width = 0.0;			
			objectProps.Add(modProps);

			// set the view-specific flag
			this.objectViewSpecific = viewSpecific;

		}


		/// <summary>
		/// The base copy constructor copies the rest of the object state. The GUID of the copy is
		/// settled afterwards by Clone or CloneUndo.
		/// </summary>
		public BasePolyExList(BasePolyExList source) :
			base ((BaseObject)source)
		{

			// clone the poly list (makes deep copies)
			polys	= source.polys.Copy();

		}


		//////////////////////////////////////////////////////////////////////

        protected BasePolyExList(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
            base(info, context)
        {

            // retrieve the polys
            this.polys = (Poly3ExList)info.GetValue("Polys", typeof(Poly3ExList));

        }


		//////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Tests if the modification is allowed.
        /// </summary>
        /// <param name="modification"></param>
        /// <returns></returns>
        public override bool IsMutableBy(Modifications modification)
        {
            // filter all rotations
            if (FlagSet.AnyFlagsSet(modification, Modifications.RotateX | Modifications.RotateY | Modifications.RotateZ))
            {
                // A combined request such as move plus rotate-Z is refused as a whole, since a
                // single rotation flag is enough.
                return false;
            }
            return true;
        }

        /// <summary>Updates the internal caching state after modifying an object.</summary>
        /// <param name="hint">The hint of the modification.</param>
        public override void UpdateModified(BaseObjectEventArgs eventArgs)
        {
        }

        /// <summary>
        /// The base call receives the undo flag. Each polygon is then shifted by the same vector so
        /// its coordinates stay in step with the object.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
        {
            base.Move(translation, createUndoEntry);
            foreach (Poly3Ex poly in polys)
                poly.Translate(translation);
        }

        /// <summary>
        /// Same pattern as Move: the base rotation runs first, then each polygon is rotated about
        /// the same centre and axis by the same angle.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
        {
            base.Rotate(center, axis, angle, createUndoEntry);
            foreach (Poly3Ex poly in polys)
                poly.Rotate(center, axis, angle);
        }

        /// <summary>
        /// Same pattern for an arbitrary matrix: each polygon applies the same matrix the base
        /// object receives.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
        {
            base.Transform(matrix, createUndoEntry);
            foreach (Poly3Ex poly in polys)
                poly.Transform(matrix);
        }


		//////////////////////////////////////////////////////////////////////


		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// test correct object assignment
			if (!IsViewSpecific && !(viewMan is ViewManTopView))
				return;
			// create a BPoly and insert it
			viewMan.InsertPoly3ExList(this, this.polys, Props2D.LineProps, Props2D.FillProps, 
				(V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable));
		}

		public override void Insert3DRep(ViewMan3D viewMan)
		{
			// nothing to do in this version
		}


		//////////////////////////////////////////////////////////////////////

        public override Poly2 GetPoly2D(ViewMan2D viewMan)
        {
            // not supported for viewports
            if (viewMan == null || viewMan is ViewManTopView)
            {
                // A null view manager is treated like the top view. Only the first contour of each
                // polygon contributes edges, so each polygon must have at least one contour.
                Line2List list = new Line2List();
                foreach (Poly3Ex poly in this.polys)
                {
                    list.AddRange(poly.Contours[0].GetEdges2());
                }

                Poly2 poly2;
                try
                {
                    // The hull encloses all collected edges; for two equal axis-aligned squares
                    // side by side, the result is one rectangle around both.
                    poly2 = Poly2.ConvexHull(list);
                }

                catch (Exception exc)
                {
                    // If the hull cannot be built, the failure is logged and the axis-aligned box
                    // of the same edges is used, so a shape is still returned.
                    Logging.Log(this, exc);
                    // use axis aligned bounding box instead
                    BBox2 box = list.GetBBox();
                    poly2 = new Poly2(box);
                }

                return poly2;
            }

            // Every view other than the top view uses the base outline.
            return base.GetPoly2D(viewMan);
        }

		//////////////////////////////////////////////////////////////////////


		public override object Clone()
		{
			BasePolyExList clone = new BasePolyExList(this);
			// A clone gets a new GUID, unlike CloneUndo, so the copy and the original are distinct
			// objects.
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}


		public override object CloneUndo()
		{
			// Keeps the original GUID, so the undo copy identifies the same object.
			return new BasePolyExList(this);
		}


		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strPolyListSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strPolyListPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strPolyListGenitive");
			}
			// Any other name case falls through to the base name.
			return base.GetTypeName(nameCase);
		}


		public override System.Collections.IList GetDataFromObject(bool deepCopyDataObjects)
		{

			// retrieve properties
			System.Collections.IList properties = base.GetDataFromObject(deepCopyDataObjects);

			// adapt the data
            BasePropertiesCollList propsList = properties as BasePropertiesCollList;
            if (propsList != null)
            {
                // The Filled2DProperties entry gets zero height and width, as in the constructor.
                // If the list is not a BasePropertiesCollList or holds no such entry, it is
                // returned unchanged.
                Filled2DProperties props = propsList.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;
                if (props != null)
                {
                    props.Height = 0.0;
                    props.Width = 0.0;
                }
            }

			// return results
			return properties;

		}


		//////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Adds the toggle offsets this BasePolyExList provides.
        /// </summary>
        /// <param name="toggleOffsets">Output vector array.</param>
        /// <returns>True if any offsets where sucessfully added, otherwise false.</returns>
        public bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
        {
            // Produces eight offsets from each bounding-box corner to the centre: first the four
            // corners at minimum z, then the four at maximum z. With min (0,0,0) and max (2,4,0),
            // the centre is (1,2,0), v1 gives (1,2,0) and v3 gives (-1,-2,0). With zero depth, the
            // upper four repeat the lower four values in a different order.
            BBox3 bbox = this.polys.GetBBox();
            Vector3 center = bbox.GetCenter();
            Vector3 v1 = new Vector3(bbox.min);
            Vector3 v2 = new Vector3(bbox.min.x, bbox.max.y, bbox.min.z);
            Vector3 v3 = new Vector3(bbox.max.x, bbox.max.y, bbox.min.z);
            Vector3 v4 = new Vector3(bbox.max.x, bbox.min.y, bbox.min.z);

            Vector3 v5 = new Vector3(bbox.min.x, bbox.min.y, bbox.max.z);
            Vector3 v6 = new Vector3(bbox.min.x, bbox.max.y, bbox.max.z);
            Vector3 v7 = new Vector3(bbox.max.x, bbox.min.y, bbox.max.z);
            Vector3 v8 = new Vector3(bbox.max);

            toggleOffsets.Add(center - v1);
            toggleOffsets.Add(center - v2);
            toggleOffsets.Add(center - v3);
            toggleOffsets.Add(center - v4);

            toggleOffsets.Add(center - v5);
            toggleOffsets.Add(center - v6);
            toggleOffsets.Add(center - v7);
            toggleOffsets.Add(center - v8);

            // Always reports success; the modification argument is not consulted.
            return true;
        }


        /// <summary>
        /// Transforms the toggle offset provided into a valid location.
        /// </summary>
        /// <param name="toggleOffset">TransformationData.Translation of the toggle offset.</param>
        public void TransformToggleOffset(Vector3 toggleOffset)
        {
        }


        /// <summary>
        /// Gets the serialization data for the poly list.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The key must match the one read in the serialization constructor.
            info.AddValue("Polys", polys);
        }

		//////////////////////////////////////////////////////////////////////


        public void RotateInViewPlane(Vector3 center, double angle)
        {
        }


		//////////////////////////////////////////////////////////////////////


        /// <summary>
        /// Adds custom tasks.
        /// </summary>
        /// <param name="customTasks"></param>
        public virtual bool AddCustomTasks(CustomTaskList customTasks)
        {
            if (customTasks == null)
            {
                throw new BaseArgumentNullException("customTasks");
            }

            ViewMan viewMan = Application.ActiveViewMan;

            // The separate task is offered only when the active view manager is 2D. The return
            // value tells whether a task was added.
            if (viewMan != null && viewMan is ViewMan2D)
            {
                // The menu text is the singular type name, then the separate string, then an
                // ellipsis.
                string menuText = string.Format("{0} {1}...", this.GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects"));

                customTasks.Add(new CustomTask(menuText,
                    new System.EventHandler(this.OnSeparateToBaseObjects),
                    System.Windows.Forms.Shortcut.None));

                return true;
            }

            return false;
        }


		//////////////////////////////////////////////////////////////////////



		public Poly3ExList Polys
		{
			get
			{
				// Callers receive a read-only view of the list, so it can only change through this
				// object's own methods.
				return Poly3ExList.ReadOnly(polys);
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strProps2D", AssignablePropertyType.Dialog)]
		public Filled2DProperties Props2D
		{
			get
			{
				// Null if no Filled2DProperties is among the object properties.
				return objectProps.GetTypedObject(typeof(Filled2DProperties)) as Filled2DProperties;
			}
		}


		//////////////////////////////////////////////////////////////////////

        private void OnSeparateToBaseObjects(object sender, System.EventArgs e)
        {

            // retrieve the active view (enshure to external view)
            ViewMan2D viewMan = Application.ActiveViewMan as ViewMan2D;
            // Both an active 2D view manager and a 2D view map are required; the map is the target
            // for view-specific insertion.
            ViewMap2D viewMap = Application.ActiveViewMap as ViewMap2D;

            if (viewMan == null || viewMap == null)
                return;
            // retrieve doc
            Document doc = objectDocument;
            // Without a document nothing is changed.
            if (doc == null) return;

            // create undo entry
            string menuText = string.Format("{0} {1}", this.GetTypeName(TypeNameCase.Singular), ResourceHelper.GetString("strSeparateToBaseObjects"));
            // Everything up to the matching CloseEntry is grouped under one undo entry. Its label
            // is the menu text without the ellipsis.
            doc.DocUndoManager.OpenEntry(UndoManager.UndoType.Inserted, menuText);

            // create base objects and insert them
            BaseObjectCollList list = new BaseObjectCollList();
            foreach (Poly3Ex poly in this.polys)
            {
                BaseObject polyObject = null;
                try
                {
                    // Each new object gets this object's document, view-specific flag and Props2D.
                    // A polygon whose object cannot be created is logged and skipped.
                    polyObject = new BasePolyEx(this.objectDocument, this.objectViewSpecific, poly, Props2D, false, true);
                }

                catch (Exception exc)
                {
                    Logging.Log(this, exc);
                }

                if (polyObject != null)
                    list.Add(polyObject);
            }

            // If no polygon could be converted, nothing is inserted, but the undo entry is still
            // closed and the group is still removed below.
            if (list.Count > 0)
            {

                try
                {
                    // View-specific groups go only into the active view map; others go onto this
                    // object's foil.
                    if (this.IsViewSpecific)
                        doc.InsertExclusively(list, viewMap, Document.UndoMode.CreateItem, true);
                    else
                        doc.Insert(list, objectFoil, Document.UndoMode.CreateItem, true);
                }

                catch (Exception exc)
                {
                    // On failure the undo entry is closed and the method returns before removing
                    // this object, so the group stays in the document.
                    Logging.Log(this, exc);
                    doc.DocUndoManager.CloseEntry();
                    return;
                }

            }

            // close undo entry
            doc.DocUndoManager.CloseEntry();

            // remove me
            doc.Remove(this);

        }

    }
}
