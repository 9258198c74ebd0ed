/*
 * Defines a flat roof element and its property set: the properties hold a contour polygon, an
 * overhang list with one value per edge, and an outside surface derived from them, and the element
 * turns these into 2D plan drawings, a cached 3D scene node and one wind zone child element.
 * Construction clones the given properties, fills one overhang per contour point with the default
 * value and calls Rebuild. Rebuild recreates the outside surface from contour and overhangs, then
 * creates or updates the single wind zone child and copies its computed wind values back. Move,
 * rotate and transform edit the contour in place. Reshape also remaps overhangs when the point
 * count changes and then rebuilds this element, its tree or its branch.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Common;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CySolid;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
using Brivelin.CyRoof;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;

using Brivelin.CyGUI.Drawing;

namespace FenviVan.MelvaTix.Elements.FlatRoof
    {
    #region Element
    /// <summary>
    /// BRoofElement with constant surface thickness and tilt.
    /// </summary>
    [Serializable]
    public class FlatRoofElement : AECElement, IReshapeable, ICustomTaskProvider, IAECTreeElement
        {
        #region Constructors

        /// <summary>
        /// Constructs a new roof element with constant surface thickness
        /// </summary>
        /// <param name="props">associated properties</param>

        public FlatRoofElement (Document doc, FlatRoofProperties props,FlatRoofWindZoneProperties windProps)
        : base (doc)
            {
            // If angle is more than 5 degrees, give information to user
            // that changing pitch is not possible here.
            if (callAgain)
                {
                // CalcPitch returns radians; multiplying by 180/π gives degrees, e.g. 0.0873 rad
                // becomes about 5.0.
                double angle = props.CalcPitch()*180.0/Math.PI;
                // Any pitch above 4.9999 degrees raises the warning, e.g. 4.99995 does and 4.9999
                // does not.
                if (angle > 4.9999)
                    {
                    Console.Beep();

                    // E.g. 7.26 becomes 7.3 and is shown as "7.3" by the F1 format below.
                    angle = Math.Round(angle,1);
                    string sAngle = String.Format("{0:F1}",angle);
                    string messageText = ResourceHelper.GetString("strFlatroofWindzoneWarning001");
                    // The first resource text is used as a format string with the angle as its
                    // argument.
                    string message = String.Format(messageText,sAngle); 	
                    // The second resource string becomes the dialog caption.
                    FlatRoofWarning1055 w = new FlatRoofWarning1055(message,ResourceHelper.GetString("strFlatroofWindzoneWarning002"));
                    // ShowDialog blocks the constructor until the user closes the modal warning.
                    w.ShowDialog();
                    // CallAgain turns false once the user ticks the dialog's checkbox; because the
                    // field is static, that choice silences the warning for every later flat roof
                    // in the process.
                    callAgain = w.CallAgain;
                    }
                }

            // Clones are stored, so later edits to the caller's property objects do not reach this
            // element; Props and WindZoneProps look them up by type in this list, so they must be
            // added before the Props read that follows.
            objectProps.Add (props.Clone()   as FlatRoofProperties);
            objectProps.Add (windProps.Clone() as FlatRoofWindZoneProperties);

            FlatRoofProperties p = this.Props;
            // One overhang per contour point, each standing for the edge that starts at that
            // point; e.g. a four-point contour with DefaultOverhang 0.5 gets {0.5, 0.5, 0.5, 0.5}.
            double[] ol = new double [p.Contour.Points.Count];
            for (int i = 0; i < ol.Length ; i ++)
                {
                ol[i] =  p.DefaultOverhang ;
                }

            p.OverhangList = ol;
            // Builds the outside surface, the wind zone child and the solid geometry from the
            // properties just set.
            this.Rebuild(true);
            }
        /// <summary>
        /// Used by Clone; it adds nothing beyond the base constructor.
        /// </summary>
        public FlatRoofElement (FlatRoofElement source)
        : base (source)
            {
            }
        public FlatRoofElement (SerializationInfo info, StreamingContext context)
        : base (info, context)
            {
            // An element read with no flags set gets its lowest flag bit set; any other flag value
            // is kept as read.
            if ((this.objectFlags == 0) )
                {
                this.objectFlags |= 1u;
                }
            }
        #endregion
        #region Methods

        #region Inherited from BaseObject

        public override void ConstructSolidGeometry()
            {
            base.ConstructSolidGeometry();
            }

        /// <summary>
        /// Reacts to applied dialog data: with no event details it rebuilds, except for tree
        /// elements; otherwise it acts on the change reason.
        /// </summary>
        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
            {
            base.OnAppliedData (eventArgs);
            if ((eventArgs == null) || (eventArgs.EventArgs == null))
                {
                if (!IsTreeElement)
                    {
                    Rebuild(true);
                    }
                return;
                }
            switch (eventArgs.EventArgs.Reason)
                {
                // A style change only refreshes the existing scene node, while a property change
                // reconstructs the solid and replaces the node.
                case DialogChangeReason.StyleChanged:
                    this.UpdateVisualizationObject();
                    break;
                case DialogChangeReason.PropertiesChanged:
                    this.ConstructSolidGeometry();
                    this.visualizationObject = this.CreateVisualizationObject();
                    break;
                default:
                    break;
                }
            }

        private void Draw2D(ViewMan2D viewMan, FlatRoofProperties flatRoofProps)
            {
            // Any exception during drawing is caught and dropped, so the element just draws
            // nothing further for this view.
            try
                {
			    // OutsidePoly starts as an empty surface, not null; geometry is rebuilt here only
			    // when it has been set to null.
			    if (flatRoofProps.OutsidePoly == null)
				    this.ConstructSolidGeometry();

			    LineProperties lp = new LineProperties();
			    FillProperties fp = new FillProperties (FillStyle.Solid, System.Drawing.Color.Gray);
                // Color.Gray is opaque, so this branch always runs and the fill gets alpha 25 of
                // 255, a mostly see-through gray.
                if(fp.FillColor.A!=25)
                    {
                    System.Drawing.Color c = System.Drawing.Color.FromArgb(25, fp.FillColor); 
                    fp.FillColor = c;
                    }
			    // The filled outside surface, overhangs included, is drawn one priority step below
			    // the dashed, unfilled contour inserted next.
			    viewMan.InsertPoly3 (this, flatRoofProps.OutsidePoly, lp, fp, V2DObjectBehaviorFlags.DeleteSource|V2DObjectBehaviorFlags.SmoothJunction|V2DObjectBehaviorFlags.LayeredOutline, this.drawingPriority-1);
                fp = new FillProperties (FillStyle.NoFill, System.Drawing.Color.Gray);
			    lp = new LineProperties();
			    lp.PenStyle = PenStyle.Dashed;
                viewMan.InsertPoly3 (this, flatRoofProps.Contour, lp, fp, V2DObjectBehaviorFlags.DeleteSource|V2DObjectBehaviorFlags.SmoothJunction|V2DObjectBehaviorFlags.LayeredOutline, this.drawingPriority);
                }
            catch (Exception) { }
            }

        /// <summary>
        /// Draws only in the top view; other 2D views and missing properties give no 2D
        /// representation.
        /// </summary>
        public override void Insert2DRep(ViewMan2D viewMan)
            {
            FlatRoofProperties flatRoofProps = this.FlatRoofProps;
            if (flatRoofProps == null) return;
            if (viewMan is ViewManTopView)
                {
                Draw2D(viewMan, flatRoofProps);
                }
            }

            /// <summary>
            /// Builds a zero-thickness solid from one polygon by adding it as a face twice, once as
            /// given and once with reversed point order, so the face exists in both orientations.
            /// </summary>
            internal Solid createSolid(Poly3 poly, int type)
            {
            try
                {
                Solid sol = new Solid();
                Poly3List facelist = new Poly3List();
                AECRoofElement.AddFacePoly(facelist, poly);
                // The reversal works on a copy, so the caller's polygon keeps its order.
                Poly3 u = new Poly3(poly);
                u.Points.Reverse();
                AECRoofElement.AddFacePoly(facelist, u);
                sol.Construct(facelist, type);
                sol.TextureMatrixInverted = null;
                    
                return sol;
                }
            catch
                {
                // Any construction failure yields null; GetVisualizationObject then adds no child.
                return null;
                }
            }
        /// <summary>
        /// Returns the cached group node, building it on the first call after the node was
        /// disposed, e.g. by Rebuild.
        /// </summary>
        public override ISceneNode GetVisualizationObject()
            {
            FlatRoofProperties flatRoofProps = this.FlatRoofProps;

            if (flatRoofProps != null && flatRoofProps.OutsidePoly == null)
                {
                this.ConstructSolidGeometry();
                }

            if (this.visualizationObject == null)
                {
                this.visualizationObject = SceneManager.CreateGroupNode();
                this.visualizationObject.GUID = this.objectGuid;

                if (flatRoofProps != null)
                    {
                    System.Drawing.Color gray = System.Drawing.Color.Gray;
                    Solid solidb = createSolid(flatRoofProps.OutsidePoly, 0);
                    if(solidb!=null)
                        {
                        ISceneNode cn = solidb.VisualizationObject(base.VisualizationMaterials);
                        if (cn.Material != null)
                            {
                            // Color channels are scaled from 0..255 to 0..1; Color.Gray has 128 in
                            // each channel, giving about 0.502.
                            double red = gray.R / 255.0;
                            double green = gray.G / 255.0;
                            double blue = gray.B / 255.0;

                            cn.Material.BaseColor = new Brivelin.CyVisu.Color4(red, green, blue);
                            // With the texture cleared and transparency at zero, the base color
                            // alone decides the look.
                            cn.Material.BaseTexture = null;
                            cn.Material.Transparency = 0;

                            }
                         // The child is added even when it has no material.
                         this.visualizationObject.AddChild(cn);
                         }

                    }
                    
                // These flags are set even when no solid could be built, leaving an empty group
                // node.
                this.visualizationObject.Selectable = true;
                this.visualizationObject.LockDispose = true;
                }
            return this.visualizationObject;
            }

        /// <summary>
        /// Fetches or builds the scene node, copies the current selection and highlight state onto
        /// it and hands it to the 3D view; exceptions are logged, not passed on.
        /// </summary>
        public    override void Insert3DRep(ViewMan3D viewMan)
            {
            try
                {

                ISceneNode node = this.GetVisualizationObject();
                if (node != null)
                    {
                    node.Selected = objectSelected;
                    node.Highlighted = objectHighlighted;

                    viewMan.InsertVisualizationObject(this, node);
                    }
                }
            catch (Exception ex)
                {
                Brivelin.PrilaZo.Logging.Log(this, ex);
                }
            }

        /// <summary>
        /// Top views or a null view get the contour as a 2D outline, and section views get the
        /// contour mapped into the view's coordinates; an edgeless contour or any other view falls
        /// back to the base outline.
        /// </summary>
        public override Poly2 GetPoly2D (ViewMan2D viewMan)
            {
            FlatRoofProperties flatRoofProps = this.Props;
            if ((flatRoofProps != null) && (flatRoofProps.Contour.EdgeCount > 0))
                {
                if ((viewMan == null) || (viewMan is ViewManTopView))
                    {
                    return new Poly2 (flatRoofProps.Contour);
                    }
                else if (viewMan is ViewManSection)
                    {
                    Poly3 contourInViewManCoords = viewMan.WCtoViewManC(flatRoofProps.Contour);
                    return new Poly2 (contourInViewManCoords);
                    }
                }
            return base.GetPoly2D(viewMan);
            }

        /// <summary>
        /// After the base move, the contour is translated by the same vector; the outside surface
        /// stays as it was until the next rebuild.
        /// </summary>
        public override void Move(Vector3 translation, bool createUndoEntry)
            {
            base.Move(translation, createUndoEntry);

            FlatRoofProperties flatRoofProps = this.Props;
            if (flatRoofProps != null)
                {
                flatRoofProps.Contour.Translate(translation);
                }
            }

        /// <summary>
        /// Rotates the contour about the same center and axis by the same angle after the base
        /// rotation.
        /// </summary>
        public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
            {
            base.Rotate(center, axis, angle, createUndoEntry);

            FlatRoofProperties flatRoofProps = this.Props;
            if (flatRoofProps != null)
                {
                flatRoofProps.Contour.Rotate(center, axis, angle);
                }
            }

        /// <summary>
        /// Applies the same matrix to the contour after the base transform.
        /// </summary>
        public override void Transform(Matrix4 matrix, bool createUndoEntry)
            {
            base.Transform (matrix, createUndoEntry);

            FlatRoofProperties roofProps = this.Props;
            if (roofProps != null)
                {
                roofProps.Contour.Transform(matrix);
                }
            }
        /// <summary>
        /// Takes the reshaped contour from the event data; when the point count changes, overhangs
        /// are remapped edge by edge so surviving edges keep theirs, new edges borrow one from a
        /// neighbouring old edge, and the rest get 0.
        /// </summary>
        public override void Reshape(BaseObjectEventDataReshaped reshapeData, bool createUndoEntry)
            {
            base.Reshape (reshapeData,createUndoEntry);

            FlatRoofProperties roofProps = this.Props;
            if (roofProps == null) return;

            Poly3 oldGeo = reshapeData.oldGeo as Poly3;
            Poly3 newGeo = reshapeData.newGeo as Poly3;
            // Only Poly3 geometry on both sides is handled; anything else leaves the element
            // untouched.
            if (oldGeo != null && newGeo != null)
                {
                if (roofProps.Contour.EdgeCount >= 1)
                    {

                    // With an unchanged point count the overhangs stay index-aligned and only the
                    // contour is copied.
                    if (newGeo.Points.Count != this.FlatRoofProps.Contour.Points.Count)
                        {
                        // Example: old points P0..P3 and new N0=P0, N1=P1, N2=X (inserted), N3=P2,
                        // N4=P3. Edges ending at P1, P2, P3 and P0 match old edges 0, 1, 2 and 3.
                        // Edge N1-N2 ends at X, so its start P1 is used instead and found as old
                        // index 1. The list becomes {o0, o1, o1, o2, o3}.
                        double[] newOverhangList = new double[newGeo.Points.Count];

                        int i = 0;
                        int count = newGeo.Points.Count;
                        for(;i<count;i++)
                            {
                            // Edge i runs from point i to point i+1, wrapping to 0 after the last.
                            int i2 = (i+1)%count;
                            Vector3 refP = newGeo.Points[i]; 
                            Vector3 refP2 = newGeo.Points[i2];

                            int index1 = -1;
                            for (int j = 0; j < oldGeo.Points.Count && index1 < 0; j++)
                                {
                                // The edge end point is matched first, with a 1e-5 tolerance; the
                                // old edge ending at that point, one index before it, is taken as
                                // the old edge index.
                                if(refP2.GetDistanceTo(oldGeo.Points[j])<1e-5)
                                    {
                                    // found: reuse old value
                                    index1 = (j + oldGeo.Points.Count - 1) % oldGeo.Points.Count;
                                    }
                                }

                            
                            // When the end point is new, the start point is searched among the old
                            // points, stepping backwards from i-1 with wrap-around, for at most
                            // one full round.
                            if (index1 < 0)
                                {
                                // if not found: search 'refP' in the old points, backwards from the previous index
                                int k = i - 1;
                                for (int n = 0; n < oldGeo.Points.Count && index1 < 0; n++)
                                    {
                                    // The C# remainder keeps the sign, so k = -1 stays -1 and is
                                    // lifted to count-1 below.
                                    k %= oldGeo.Points.Count;
                                    if (k < 0)
                                        {
                                        k += oldGeo.Points.Count;
                                        }
                                    if (refP.GetDistanceTo(oldGeo.Points[k]) < 1e-5)
                                        {
                                        // found for refP: reuse old value
                                        index1 = k;
                                        }
                                    k--;
                                    }
                                }

                            if (index1 >= 0)
                                {
                                newOverhangList[i] = this.FlatRoofProps.OverhangList[index1];
                                }
                            // No match at either end, e.g. an edge between two new points, gives
                            // overhang 0.
                            if (index1<0)
                                {
                                newOverhangList[i] = 0.0;
                                }
                            
                            }

                        // The list is replaced before the contour copy and CreateSurface, so both
                        // work with the new point count.
                        this.FlatRoofProps.OverhangList = newOverhangList;

                        this.FlatRoofProps.Contour.CopyValuesFrom(newGeo);
                        this.FlatRoofProps.CreateSurface();
                        }
                    else
                        {
                        this.FlatRoofProps.Contour.CopyValuesFrom(newGeo);
                        }

                    // Propagates the change as a rebuild of this element, of its whole tree or of
                    // its branch.
                    this.UpdateRebuildTree();

                    }
                }
            }

        /// <summary>
        /// A standalone element rebuilds itself; the root of a tree updates the whole tree with a
        /// rebuild reason, and any other member updates its branch through UpdateBough.
        /// </summary>
        private void UpdateRebuildTree()
            {
            // A default undo mode is passed to the tree updates.
            Document.UndoMode undoMode = default(Document.UndoMode);
            if (this.IsTreeElement || this.IsPartOfTree) 
                {
			    AECElement root = this.GetRoot();
			    if (object.ReferenceEquals(this, root)) 
				    {
				    // we are the root element
				    Object updateData = this.GetUpdateData (TreeMutationReason.RebuildTree);
				    UpdateTree (undoMode, updateData, false, true, false);
				    } 
                else 
                    {
				    UpdateBough (this, undoMode);
				    }
                }

            else 
                {
			    this.Rebuild(true); // rebuild this element only
                }

            }

        /// <summary>
        /// Rejects Rotate3D and both erecting modifications; every other modification is allowed.
        /// </summary>
        public override bool IsMutableBy(Modifications modification)
            {
            if (FlagSet.AnyFlagsSet(modification, Modifications.Rotate3D | Modifications.Erecting |Modifications.Erecting2))
                {
                return false;
                }
            return true;
            }

        /// <summary>
        /// Moves, rotations and reshapes are held to the contour's plane; other modifications use
        /// the base constraint.
        /// </summary>
        public    override ToolConstraint GetMutationConstraint(Tool tool, Modifications modification)
            {
            FlatRoofProperties flatRoofProps = this.Props;
            if ((flatRoofProps != null) && FlagSet.AnyFlagsSet(modification, Modifications.Move | Modifications.Rotate | Modifications.Reshape))
                {
                return new ToolConstraintPlane(flatRoofProps.Contour.GetPolygonPlane());
                }
            return base.GetMutationConstraint(tool, modification);
            }

        /// <summary>
        /// The copy gets a fresh GUID so it does not share identity with the source.
        /// </summary>
        public override object Clone()
            {
            FlatRoofElement RoofElement = new FlatRoofElement (this);
			RoofElement.objectGuid = Guid.NewGuid ();
			
            return RoofElement;
            }

        /// <summary>
        /// Rebuilds this element; on failure only the stack trace is logged, not the message.
        /// </summary>
        public virtual void RebuildTree(AECElement sender, object data)
            {
            try
                {
			    this.Rebuild(true);
                }
            catch (Exception e)
                {
                Logging.Log(this,e.StackTrace,LoggingType.Error);
                }
            }
        /// <summary>
        /// Undo copies are made with CloneWithChildren, not Clone.
        /// </summary>
        public override object CloneUndo()
            {
            return this.CloneWithChildren(null, true, null, true) as FlatRoofElement;
            }
        /// <summary>
        /// Default and Singular share the singular name.
        /// </summary>
        public override string GetTypeName(TypeNameCase nameCase)
            {
            switch (nameCase)
                {
                default:
                case TypeNameCase.Singular: return ResourceHelper.GetString("strSolarAreaSingular");
                case TypeNameCase.Plural: return ResourceHelper.GetString("strSolarAreaPlural");
                case TypeNameCase.Genitive: return ResourceHelper.GetString("strSolarAreaGenitive");
                }
            }

        /// <summary>
        /// This overridable method is called after a notification has been broadcasted on this 
        /// object that has passed all filter checks. The default HandleNotification method calls
        /// this method, and it is bubbled down by the class hierarchy to the base class.
        /// Basic and intermediate classes may override HandleNotification and/or OnBaseObjectNotification
        /// to do additional filtering or act on notifications.
        /// </summary>
        protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
            {
            base.OnBaseObjectNotification(eventArgs);
            }

        /// <summary>
        /// Reconstructs the references to associated entities of an aggregated object.
        /// </summary>
        public override void OnReconstructReferences()
            {
            base.OnReconstructReferences();
            }

        /// <summary>
        /// A geometry reconstruction also reruns the full rebuild, wind zone child included.
        /// </summary>
        public override void OnReconstructSolidGeometry()
            {
            base.OnReconstructSolidGeometry();

		    Rebuild(true);
            }
        /// <summary>
        /// Every reshape modification is accepted.
        /// </summary>
        public bool IsModifiableBy(ReshapeModifications modification)
        {
            return true;
        }
        #endregion
        #region IRoofElement Members

        /// <summary>
        /// Returns a copy of the contour, or null when properties are missing or copying fails.
        /// </summary>
        public IGeo3D GeometricData
            {
            get
                {
                try
                    {
                    FlatRoofProperties roofProps = this.Props;
                    if (roofProps == null)
                        return null;
                    return new Poly3(roofProps.Contour);
                    }
                catch
                    {
                    return null;
                    }
                }
            }

        /// <summary>
        /// Plane of the contour for reshaping, or null when properties are missing or the plane
        /// cannot be found.
        /// </summary>
        public Plane ReshapePlane
            {
            get
                {
                try
                    {
                    FlatRoofProperties roofProps = this.Props;
                    if (roofProps == null)
                        return null;
                    return roofProps.Contour.GetPolygonPlane();
                    }
                catch
                    {
                    return null;
                    }
                }
            }

        /// <summary>
        /// Looks up the FlatRoofProperties stored in objectProps by type; null if none is stored.
        /// </summary>
        public FlatRoofProperties Props
            {
            get
                {
                FlatRoofProperties props = this.objectProps.GetTypedObject (typeof(FlatRoofProperties)) as FlatRoofProperties;
                if (props != null) 
				{
                return props;
				    }
                return null;
                }
            }

        /// <summary>
        /// Same lookup as Props.
        /// </summary>
        public FlatRoofProperties FlatRoofProps
            {
            get
                {
                FlatRoofProperties props = this.objectProps.GetTypedObject (typeof (FlatRoofProperties)) as FlatRoofProperties;
                if (props != null) return props;
                return null;
                }
            }
        /// <summary>
        /// Wind zone settings held by the element; Rebuild copies them into the child and reads the
        /// results back.
        /// </summary>
        public FlatRoofWindZoneProperties WindZoneProps
            {
            get
                {
                FlatRoofWindZoneProperties props = this.objectProps.GetTypedObject (typeof (FlatRoofWindZoneProperties)) as FlatRoofWindZoneProperties;
                if (props != null) return props;
                return null;
                }
			}

        /// <summary>
        /// Reports success without adding any offsets.
        /// </summary>
        public override bool AddToggleOffsets(Vector3List toggleOffsets, Modifications modification)
            {
            return true;
            }

        #endregion

        #region ICustomTaskProvider Members

        /// <summary>
        /// Requires a list but adds no tasks to it.
        /// </summary>
        public bool AddCustomTasks(CustomTaskList customTasks)
            {
            if (customTasks == null)
                {
                throw new BaseArgumentNullException("customTasks");
                }
            return true;
            }

        #endregion

        /// <summary>
        /// Recreates the outside surface from contour and overhangs, makes sure exactly one wind
        /// zone child exists, recomputes its zones on that surface, and finally rebuilds the solid;
        /// an exception stops the remaining steps without being passed on.
        /// </summary>
        public void Rebuild(bool contourChanged)
            {
            try
		        {
                int oldIndex = -3;
		        // The cached scene node is dropped first, so the next GetVisualizationObject
		        // builds it from the new surface.
		        this.DisposeVisualizationObject(false);
		        FlatRoofProperties flatRoofProps=this.FlatRoofProps;
		        flatRoofProps.CreateSurface();


                // find the longest edge (index) for the window zone element

		        CyRoofSurface outsidePoly = flatRoofProps.OutsidePoly;

		        // Starting at MinValue lets the first edge win the first comparison; a later edge
		        // must be longer by more than 1e-4 to replace it, so near-equal edges keep the
		        // earlier index, e.g. lengths 5, 8, 8.00005 give index 1.
		        double maxDist = double.MinValue;
		        for (int i = 0; i < outsidePoly.Points.Count; i++)
			        {
			        int i2 = (i+1)%outsidePoly.Points.Count;
			        Vector3 a = outsidePoly.Points[i];
			        Vector3 b = outsidePoly.Points[i2];
			        double dist = a.GetDistanceTo(b);
			        if (dist > maxDist + 1e-4)
				        {
				        maxDist = dist;
				        oldIndex = i;
				        }

			        }
		        // Still negative only when the surface has no points; then no wind zone work is
		        // done.
		        if (oldIndex < 0)
			        {
			        return;
			        }



		        FlatRoofWindZoneElement windZoneElement = null;
		        BaseObjectCollList lst = this.FindChildren(typeof(FlatRoofWindZoneElement), false);
		        if (lst.Count > 0)
			        {
			        // wind zone element already existing --> update it
			        windZoneElement = lst[0] as FlatRoofWindZoneElement;
			        // When the surface point count differs from the child's, SetWindZoneCount is
			        // called with the new count before the values are copied into the child.
			        if (windZoneElement.RoofSurface != null && windZoneElement.RoofSurface.Points.Count != FlatRoofProps.OutsidePoly.Points.Count)
				        {
				        this.WindZoneProps.SetWindZoneCount(FlatRoofProps.OutsidePoly.Points.Count);
				        }


			        windZoneElement.RoofSurface=this.FlatRoofProps.OutsidePoly;
                    // The child receives the element's wind values, so settings held on the
                    // element override the child's.
                    windZoneElement.WindProperties.CopyValuesFrom(this.WindZoneProps);
			        }
		        else
			        {
			        // new wind zone element
			        windZoneElement = new FlatRoofWindZoneElement (this.Document, this.WindZoneProps.Clone() as FlatRoofWindZoneProperties,FlatRoofProps.OutsidePoly);
			        AddChildElement (windZoneElement, false);
			        }

		        // only one wind zone element may exist
		        for (int i = 1; i < lst.Count;i++)
			        {
			        // Children after the first are removed; lst was taken before any new child was
			        // added, so a freshly created child is never in it.
			        RemoveChildElement(lst[i] as AECElement,false);
			        }


		        if (windZoneElement != null)
			        {
			        // The surface is wrapped in a list and passed through the child's
			        // working-plane and TransformIntoOOZ steps before the zones are calculated.
			        Poly3List planarPolyList = new Poly3List();
			        planarPolyList.Add(this.FlatRoofProps.OutsidePoly);
                    windZoneElement.TransformByWorkingPlaneMatrix(planarPolyList);
                    windZoneElement.TransformIntoOOZ(planarPolyList);

			        windZoneElement.CalculateZones();
                    windZoneElement.ConstructSolidGeometry();


			        // The computed wind values are copied back, so the element's own wind
			        // properties hold the child's results.
			        this.WindZoneProps.CopyValuesFrom(windZoneElement.WindProperties);
			        }

                // The element's solid is built last, once surface and wind zone are current.
                this.ConstructSolidGeometry();
		        }
	        catch
		        {
		        // Do nothing
		        }
	        }

        /// <summary>
        /// Shared by all instances: once false, the constructor does not show the steep-pitch
        /// warning again.
        /// </summary>
        private static bool callAgain = true;
            

        #endregion
        #region ICyAutomationAPI Members

        /// <summary>
        /// Rebuilds this element before the base tree update runs.
        /// </summary>
        public override void UpdateTree ( Document.UndoMode undoMode, object updateData, bool reactive, bool replace, bool sendEvents )
            {
			Rebuild(true);
            base.UpdateTree(undoMode, updateData, reactive, replace, sendEvents);
            }
        #endregion
        }
    #endregion
    #region Properties
    /// <summary>
    /// Holds the roof contour, per-edge overhangs and the derived outside surface, with copy,
    /// serialization and dialog hooks.
    /// </summary>
    [Serializable]
    public class FlatRoofProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider, IAssignableObject
        {

        public double DefaultOverhang
            {
            get { return defaultOverhang; }
            set { defaultOverhang = value; }
            }

        /// <summary>
        /// Entry i belongs to the edge from contour point i to the next; the element's constructor
        /// and Reshape keep the length equal to the contour point count.
        /// </summary>
        public double[] OverhangList
            {
            get { return ownOverhangs; }
            set { ownOverhangs = value; }
            }

        public int CurrentSide
            {
            get { return currentSide; }
            set { currentSide = value; }
            }
        /// <summary>
        /// Derived surface written by CreateSurface; it is not serialized, so it starts empty after
        /// loading.
        /// </summary>
        public CyRoofSurface OutsidePoly
            {
            get { return localOutsPoly; }
            set { localOutsPoly = value; }
            }

        public FlatRoofProperties()
        : base (typeof (FlatRoofElement), (int)AECElementProperties.None)
            {
            this.DataVersion = DATA_VERSION;
            this.contour = new Poly3();
            }
        /// <summary>
        /// Starts with a copy of the source contour, then copies all values again through the
        /// private CopyValuesTo, including a separate overhang array and outside surface.
        /// </summary>
        protected FlatRoofProperties(FlatRoofProperties source)
        : base (source)
            {
            this.DataVersion = DATA_VERSION;
            this.contour = new Poly3(source.contour);
            source.CopyValuesTo(this, true);
            }
        /// <summary>
        /// Reads back contour, default overhang and overhang list; the outside surface and the
        /// current side are not stored and keep their initial values.
        /// </summary>
        protected FlatRoofProperties(SerializationInfo info, StreamingContext context)
        : base (info, context)
            {
            this.contour = (Poly3)info.GetValue ("Contour", typeof (Poly3));
            
            this.defaultOverhang = (double)info.GetValue ("defaultOverhang", typeof (double));
            this.ownOverhangs = (double[])info.GetValue ("overhangList", typeof (double[]));

            }
        public override object Clone()
            {
            return new FlatRoofProperties (this);
            }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
            {
            // DataVersion is reset to the current value before the base class writes its data.
            this.DataVersion = DATA_VERSION;
            base.GetObjectData (info, context);

            info.AddValue("Contour", (Poly3)this.contour);
            info.AddValue("defaultOverhang",this.defaultOverhang);
            info.AddValue("overhangList",this.ownOverhangs);

            }
        /// <summary>
        /// Copies into another FlatRoofProperties: null throws, copying onto itself does nothing,
        /// and any other type throws.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
            {
            if (Object.ReferenceEquals(destination, null))
                {
                throw new BaseArgumentNullException("destination");
                }
            if (Object.ReferenceEquals(destination, this))
                {
                return;
                }
            FlatRoofProperties dest = destination as FlatRoofProperties;
            if (dest == null)
                {
                throw new BaseArgumentException("Parameter has not type 'FlatRoofProperties'.", "destination");
                }
            base.CopyValuesTo(dest);
            this.CopyValuesTo(dest, false);
            }
        public override void OnReconstructReferences()
            {
            base.OnReconstructReferences();
            }



        /// <summary>
        /// The contour object is readonly and handed out directly; updates copy values into it
        /// instead of replacing it.
        /// </summary>
        public Poly3 Contour
            {
            get { return contour; }
            }

#region Public Implemented Methods
        /// <summary>
        /// Adds no pages of its own; it raises the adding and added events with the same arguments
        /// so listeners can add pages.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
            {
            if (args == null) return false;

            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
            this.FireAddingDialogPages(eventArgs);

            this.FireAddedDialogPages(eventArgs);
            return true;
            }

        /// <summary>
        /// Reads nothing; returns false only when no configuration category is given.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
            {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null) return false;
            return true;
            }

        /// <summary>
        /// Persists the category's configuration, or returns false when there is none.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
            {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null) return false;
            return category.Configuration.PersistChanges();
            }
#endregion

#region Interface IAssignableObject

        public void OnAssignedProperties(params object[] parameters)
            {
            }

#endregion
	#region private 
         // value for default overhang
        private double defaultOverhang;

        // list for the value of the overhang. In length of the contour of the roof
        private double[] ownOverhangs;

        // Index of the side, which dialog is opened
        private int currentSide;

        /// <summary>
        /// Starts as an empty surface rather than null.
        /// </summary>
        private CyRoofSurface localOutsPoly = new CyRoofSurface();

        /// <summary>
        /// calculates the tilt of the roof.
        /// </summary>
		public double CalcPitch()
			{
            double ret = 0.0;
            // The pitch is the angle between the contour plane's normal and the vertical axis,
            // from 0 for a level contour up to π/2 for a vertical one.
            Plane plane = Contour.GetPolygonPlane();

            Vector3 normalVector = plane.Normal;
            double len = Math.Sqrt(normalVector.x * normalVector.x + normalVector.y * normalVector.y);
            // A normal with no horizontal part, e.g. (0, 0, 1), means a level roof and gives 0.
            if (len < 1e-6) return 0.0;

            double x1 = Math.Abs(len);
            // The absolute z makes upward and downward normals give the same pitch; e.g. (0.0872,
            // 0, 0.9962) gives atan2(0.0872, 0.9962) ≈ 0.0873 rad, about 5 degrees.
            double y1 = Math.Abs(normalVector.z);
            ret = Math.Atan2(x1,y1);
			return ret;
			}
		/// <summary>
        /// Ceates the visible surface
		/// </summary>
		public void CreateSurface()
			{
			// The contour is taken into 2D, and each edge is moved parallel by its entry in
			// OverhangList.
			Poly2 p2 = new Poly2(this.Contour);
 			p2.MoveEdgesParallelEx(this.OverhangList);

            // foot and normal describe the contour's plane, onto which the offset points are
            // projected back.
            Plane p = this.Contour.GetPolygonPlane();
            Vector3 foot = p.Normal * p.D;
            Vector3 normal = p.Normal;

            CyRoofSurface surface = new CyRoofSurface();
            foreach (Vector2 v in p2.Points)
                {
                // Each offset 2D point is placed on the contour plane along a vertical line;
                // points whose line gives no intersection are left out.
                Vector3 v3 = new Vector3(v);
                Vector3 insection = Vector3.PiercingVertialWidthPlane(v3, foot, normal);
                if (insection != null)
                    {
                    CyRoofEdgeInfo info = new CyRoofEdgeInfo(surface,3);
                    CyRoofEdge edge = new CyRoofEdge(insection.x, insection.y, insection.z, info);
                    surface.Add(edge);
                    }
                }
            // The new closed surface replaces OutsidePoly instead of being copied into it.
            surface.Closed = true;
            this.OutsidePoly = surface;
			}



/// <summary>
/// Copies contour and surface into b's existing objects; the overhang array is cloned so the two
/// never share it, and a null source list leaves b's list unchanged.
/// </summary>
private void CopyValuesTo(FlatRoofProperties b, bool onlyData)
    {

    b.contour.CopyValuesFrom(this.contour);
    
    b.defaultOverhang = this.defaultOverhang;
    if(ownOverhangs != null)
        b.ownOverhangs = this.ownOverhangs.Clone() as double[];
    

    // A missing destination surface is created before values are copied into it.
    if (b.localOutsPoly == null) b.localOutsPoly = new CyRoofSurface();
    b.localOutsPoly.CopyValuesFrom(localOutsPoly);
    }
	#endregion
        #region Fields and Constants

        /// <summary>
        /// Written to DataVersion on each construction and before serialization.
        /// </summary>
        private const int DATA_VERSION                  = 1;

		private readonly Poly3 contour;

        #endregion
        }

    #endregion
    }
