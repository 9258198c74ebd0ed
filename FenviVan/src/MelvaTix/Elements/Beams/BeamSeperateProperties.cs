/*
 * Splits NC beams into pieces where separating beams or 3D guide lines cross them, and holds the
 * dialog data and 3D preview for that step. SeperateBeams turns each selected beam and each
 * separator into a ray. SeperateOneBeamWithRays then finds where the separators cross each beam
 * axis, sorts these points, drops near-duplicates, adds the beam's own start and end, and pairs
 * neighbouring points into tmp_sp segments. For each segment, GetSeperatedNode clones the beam's
 * node and trims it with two planes: GetPlaneForSeperate takes them from the separator's side
 * faces, or a plane square to the segment is used where no separator beam lies. Results go into
 * m_seperatedObjects, which each SeperateBeams call replaces, and geometry exceptions are logged
 * at debug level rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization;
using System.Diagnostics;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.Preview;
using Brivelin.CyCore.Guides;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyNcStruct;
using Brivelin.CyVisu;



namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// Dialog data for the beam-splitting command. It carries the beams to split, the separators
    /// and the resulting pieces, and it also serves as page provider and preview provider for the
    /// dialog.
    /// </summary>
    public class BeamSeperateProperties:AECProperties, ICyDialogPageProvider, ICyDialogPreviewProvider
    {
        #region Fields
        ////
        private BrivelinPreview		m_Preview3D					= null;
        /// <summary>
        /// Created lazily from this instance by CreatePreviewObject or UpdatePreviewObject, and
        /// also stored in m_Preview3D.Tag.
        /// </summary>
        private BaseBeamSeperate	m_BaseBeamForPreview		= null;

        /// <summary>
        /// Beams to split. SeperateBeams casts every entry to AECNcNodeElement, and the index of
        /// each entry must match the index of its ray in the orgBeams list built there.
        /// </summary>
        private BaseObjectCollList m_selectedObjects = null;
        /// <summary>
        /// Output of SeperateBeams: one SeperatedNcBeam per created piece, pairing the new element
        /// with the beam it came from. It stays null until SeperateBeams has run.
        /// </summary>
        private List<SeperatedNcBeam> m_seperatedObjects = null;
        /// <summary>
        /// Separators; only AECNcNodeElement and BGuide3D entries are used, and any other object
        /// type is ignored.
        /// </summary>
        private BaseObjectCollList m_seperatingObjects = null;


        #endregion Felder

        #region Construction / Destruction
        ////
        public BeamSeperateProperties(): base( typeof( BeamSeperateProperties ), 0 )
        {
        }

        public BeamSeperateProperties( Type baseObjTyp )
            : base(baseObjTyp, 0)
        {
        }
        /// <summary>
        /// Constructor the command uses. Both lists are stored by reference, not copied.
        /// </summary>
        public BeamSeperateProperties(BaseObjectCollList selectedObjects, BaseObjectCollList seperatingObjects)
            : base(typeof(BeamSeperateProperties), 0)
        {
            m_selectedObjects = selectedObjects;
            m_seperatingObjects = seperatingObjects;
        }
        /// <summary>
        /// Copy constructor used by Clone. It clones the selected list but shares the separating
        /// list, and it leaves the result list null in the copy.
        /// </summary>
        public BeamSeperateProperties( BeamSeperateProperties source ) : base ( source )
        {
            if ((object)source.m_selectedObjects != null)
            {
                m_selectedObjects = source.m_selectedObjects.Clone() as BaseObjectCollList;
            }
            if ((object)source.m_seperatingObjects != null)
            {
                m_seperatingObjects = source.m_seperatingObjects;
            }
        }

        /// <summary>
        /// Serialization constructor. Only the base state is restored, so all three lists start out
        /// null.
        /// </summary>
        protected BeamSeperateProperties( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }

        #endregion Konstruktion / Destruktion
        #region Methods
        #region Privat Methods

        /// <summary>
        /// Returns the cutting plane for one end of a segment, taken from the side face of the
        /// separator beam that crosses it there. firstPlane selects sp1, the segment's lower end,
        /// or sp2, its upper end. It returns null when that point has no crossing ray, or the ray's
        /// Tag is not an NcPage, as happens for guide lines and for the padded beam start or end;
        /// callers then fall back to a square plane.
        /// </summary>
        private PlanePN GetPlaneForSeperate(bool firstPlane, NcPage pag, tmp_sp aSP)
        {
            try
            {
                // World direction of the split beam's page normal (local Z), left unnormalised. It
                // is compared against each candidate face below.
                Vector3 vec = pag.matrix.MultNormalNotNormalize(new Vector3(0, 0, 1));

                RayXYZ ray = null;
                if (firstPlane)
                {
                    ray = aSP.sp1.crossRay;
                }
                else
                {
                    ray = aSP.sp2.crossRay;
                }

                if (ray == null)
                    return null;

                NcPage pagOfSaw = ray.Tag as NcPage;
                if (pagOfSaw == null)
                    return null;

                // Four side pages of the separator beam. The one whose inward normal (local -Z)
                // has a dot product with vec nearest to 1 wins; the loop keeps the smallest |1 -
                // dot| found so far.
                NcPage[] aWantedPages = new NcPage[4];
                aWantedPages[0] = new NcPage(pagOfSaw.Parent, eRefPageTyp.LeftSide);//Left
                aWantedPages[1] = new NcPage(pagOfSaw.Parent, eRefPageTyp.Rightside);//Right
                aWantedPages[2] = new NcPage(pagOfSaw.Parent, eRefPageTyp.BottomSide);//Bottom
                aWantedPages[3] = new NcPage(pagOfSaw.Parent, eRefPageTyp.TableSide);//Table

                NcPage goodPage = null;
                double lengVolatage = 1e99;
                for (int i = 0; i < 4; i++)
                {
                    Vector3 pagenVec = aWantedPages[i].matrix.MultNormalNotNormalize(new Vector3(0, 0, -1));
                    double dot = Vector3.DotProduct(vec, pagenVec);
                    double dif = Util.Abs(1 - dot);
                    if (dif < lengVolatage)
                    {
                        goodPage = aWantedPages[i];
                        lengVolatage = dif;
                    }
                }

                // The two XZ planes at y = 0 and y = sizeY of the chosen page bound the separator
                // across the width the split beam sees.
                PlanePN plnU = goodPage.GetPlaneXZ(0);
                PlanePN opl = goodPage.GetPlaneXZ(goodPage.sizeY);

                RayXYZ ray_ = pag.GetRay(0, 0);

                Vector3 ptStart = ray_.InterSection(plnU);
                Vector3 ptEnd = ray_.InterSection(opl);

                // Lambda gives each face's position along the split beam's axis, so the two faces
                // can be told apart by which lies further along the beam.
                double lambda1 = RayXYZ.GetLambdaPlumb(ray_, ptStart);
                double lambda2 = RayXYZ.GetLambdaPlumb(ray_, ptEnd);

                PlanePN ret = null;

                // The start of a segment takes the face with the larger lambda and the end takes
                // the one with the smaller lambda, so each piece stops at the separator face
                // nearest to it. Example: a separator centred at lambda 1000 with faces at 940 and
                // 1060 gives 1060 as the next piece's start and 940 as the previous piece's end.
                if (firstPlane)
                {
                    if (lambda1 > lambda2)
                    {
                        ret = plnU;
                    }
                    else
                    {
                        ret = opl;
                    }
                }
                else
                {
                    if (lambda1 < lambda2)
                    {
                        ret = plnU;
                    }
                    else
                    {
                        ret = opl;
                    }
                }
                return ret;
            }
            catch (Exception excep)
            {
                Logging.Log(null, excep.StackTrace, LoggingType.Debug);
            }
            return null;
        }

        /// <summary>
        /// Builds the trimmed node for one segment, or returns null when the segment has no usable
        /// length. aRay is the beam axis ray, tagged with its Orig page by SeperateBeams.
        /// </summary>
        private NcNode GetSeperatedNode(RayXYZ aRay, tmp_sp sps)
        {
            try
            {
                // Get PlanePn
                PlanePN pn1 = GetPlaneForSeperate(true, aRay.Tag as NcPage, sps);
                PlanePN pn2 = GetPlaneForSeperate(false, aRay.Tag as NcPage, sps);

                // Defaults are the beam's own axis ends. They are replaced by the axis points on
                // the separator faces wherever a plane was found.
                Vector3 ptOrg = new Vector3(aRay.Org);
                Vector3 ptEnd = new Vector3(aRay.End);

                if (pn1 != null)
                    ptOrg = aRay.InterSection(pn1);

                if (pn2 != null)
                    ptEnd = aRay.InterSection(pn2);

                // Lambdas are measured along the line between the two crossing points, starting at
                // sp1.
                RayXYZ rayNeu = new RayXYZ(true, sps.sp1.interPt, sps.sp2.interPt);

                double lambda1 = RayXYZ.GetLambdaPlumb(rayNeu, ptOrg);
                double lambda2 = RayXYZ.GetLambdaPlumb(rayNeu, ptEnd);

                // When the trimmed start lies past the trimmed end, the separator faces overlap
                // the segment and no piece is made. Example: axis crossings at 1000 and 1100 with
                // separators 120 wide put ptOrg at 60 and ptEnd at 40 along rayNeu, so the result
                // is null. Pieces shorter than 0.01 are dropped as well.
                if (lambda1 > lambda2)
                {
                    return null;
                }

                double dif_dist__ = lambda2 - lambda1;
                if (dif_dist__ < 0.01)
                {
                    return null;
                }

                NcPage page_ = aRay.Tag as NcPage;
                double theDist = aRay.Dir.Length;

                // The clone of the beam's node becomes the new piece's geometry, so the original
                // beam's node is left unchanged.
                NcNode ret_node = page_.Parent.Clone() as NcNode;
                ret_node.ComputeMovementsAndParameter();

                // Fallback planes pass through the segment's end points with the segment direction
                // as normal, giving a square cut where no separator face was found.
                if (pn1 == null)
                {
                    pn1 = new PlanePN(rayNeu.Org, Vector3.Normalize(rayNeu.Dir));
                }

                if (pn2 == null)
                {
                    pn2 = new PlanePN(rayNeu.End, Vector3.Normalize(rayNeu.Dir));
                }

                // Both cuts are placed on the clone: pn1 with the axis origin and pn2 with the
                // axis end.
                CncSaws.CNC_PlaceSaw(ret_node, aRay.Org, pn1, null, 0, false);
                CncSaws.CNC_PlaceSaw(ret_node, aRay.End, pn2, null, 0, false);

                return ret_node;
            }
            catch (Exception excep)
            {
                Logging.Log(null, excep.StackTrace, LoggingType.Debug);
            }
            return null;
        }

        /// <summary>
        /// Splits one beam at every separator ray that crosses it and adds the pieces to
        /// m_seperatedObjects. An exception stops work on this beam only after the pieces already
        /// added, and is logged.
        /// </summary>
        private void SeperateOneBeamWithRays(AECNcNodeElement origBeam, RayXYZ oneRayBeam, ArrayList rayOffOtherBeam)
        {
            try
            {
                double epsilon = 0.0001;
                NcPage page = oneRayBeam.Tag as NcPage;
                // r1 and r2 are the two edge lines of the beam face, offset by half its width on
                // each side of the axis. A separator counts when it meets either edge, even if it
                // misses the axis line inside the beam.
                RayXYZ r1 = page.GetRay(-0.5 * page.sizeY, 0);
                RayXYZ r2 = page.GetRay(0.5 * page.sizeY, 0);

                ArrayList otherOrdered = new ArrayList();

                // catch all Intersection Points
                foreach (RayXYZ ray in rayOffOtherBeam)
                {
                    Vector3 uptr_ = RayXYZ.InterSectionTwoLines(r1, ray);
                    Vector3 mtr_ = RayXYZ.InterSectionTwoLines(r2, ray);

                    if (uptr_ != null || mtr_ != null)
                    {
                        // The recorded point is the crossing with the axis ray itself, with lambda
                        // as its position along the axis. Separators that meet an edge but not the
                        // axis ray are skipped.
                        Vector3 vec1 = RayXYZ.InterSectionTwoRays(oneRayBeam, ray);

                        if (vec1 != null)
                        {
                            otherOrdered.Add(new AxisIntersectionPoint(vec1, ray, RayXYZ.GetLambdaPlumb(oneRayBeam, vec1)));
                        }
                    }
                }

                // With no crossings the beam is left whole and nothing is added for it.
                if (otherOrdered.Count < 1)
                    return;

                // sort ray
                int count = otherOrdered.Count;

                // Shell sort by lambda, with gaps halving from count / 2. Swaps copy the contents
                // of the points through a temporary copy, so the ArrayList slots keep the same
                // objects.
                for (int gaps = count / 2; gaps > 0; gaps /= 2)
                {
                    for (int i = gaps; i < count; i++)
                    {
                        for (int j = i - gaps; j >= 0 && ((AxisIntersectionPoint)otherOrdered[j]).lambda > ((AxisIntersectionPoint)otherOrdered[j + gaps]).lambda; j -= gaps)
                        {
                            AxisIntersectionPoint left = otherOrdered[j] as AxisIntersectionPoint;
                            AxisIntersectionPoint rigt = otherOrdered[j + gaps] as AxisIntersectionPoint;

                            AxisIntersectionPoint help = new AxisIntersectionPoint(left);
                            left.copyFrom(rigt);
                            rigt.copyFrom(help);
                        }
                    }
                }

                // Removes near-duplicates after sorting by comparing each point with the last one
                // kept. Example with epsilon 0.0001: lambdas 1200, 3000 and 3000.00005 become 1200
                // and 3000.
                ArrayList sortRet = new ArrayList();
                sortRet.Add(otherOrdered[0]);
                int x_ = 1;
                int w_ = 0;

                for (;x_ < otherOrdered.Count; x_++)
                {
                    AxisIntersectionPoint tp1 = sortRet[w_] as AxisIntersectionPoint;
                    AxisIntersectionPoint tp2 = otherOrdered[x_] as AxisIntersectionPoint;

                    if (tp2.lambda > tp1.lambda + epsilon)
                    {
                        sortRet.Add(tp2);
                        w_++;
                    }
                }

                otherOrdered.Clear();
                // first point
                if (((AxisIntersectionPoint)sortRet[0]).lambda > epsilon)
                {
                    otherOrdered.Add(new AxisIntersectionPoint(oneRayBeam.Org, null, 0.0));
                }

                foreach (AxisIntersectionPoint tptpt in sortRet)
                {
                    otherOrdered.Add(tptpt);
                }

                int laengecounter = otherOrdered.Count - 1;

                // Likewise adds the beam end, with lambda equal to the axis length, unless a
                // crossing already lies there. Example with length 5000: the points 0, 1200, 3000
                // and 5000 yield three segments.
                if (((AxisIntersectionPoint)otherOrdered[laengecounter]).lambda < oneRayBeam.Dir.Length - epsilon)
                {
                    otherOrdered.Add(new AxisIntersectionPoint(oneRayBeam.End, null, oneRayBeam.Dir.Length));
                }

                ArrayList sps = new ArrayList();

                // Each pair of neighbouring points becomes one segment, with sp1 at the lower
                // lambda.
                for (x_ = 0;x_ < otherOrdered.Count - 1; x_++)
                {
                    sps.Add(new tmp_sp(otherOrdered[x_] as AxisIntersectionPoint, (otherOrdered[x_ + 1] as AxisIntersectionPoint)));
                }

                foreach (tmp_sp sp in sps)
                {
                    NcNode node_ = GetSeperatedNode(oneRayBeam, sp);

                    if (node_ == null)
                        continue;

                    // Each piece is a clone of the original beam, given the trimmed node and a
                    // rebuilt solid. Segments that yield no node are skipped.
                    AECNcNodeElement theBeam = (origBeam.Clone() as AECNcNodeElement);
                    if (theBeam == null)
                        continue;

                    theBeam.NcBeamProperties.Bough = node_;
                    theBeam.ConstructSolidGeometry();

                    m_seperatedObjects.Add(new SeperatedNcBeam(theBeam, origBeam));
                }
            }
            catch (Exception excep)
            {
                Logging.Log(null, excep.StackTrace, LoggingType.Debug);
            }
        }


        /// <summary>
        /// Runs the split for all selected beams. The result list is replaced first, so it holds
        /// only this run's pieces, including those made before any exception that stops the run.
        /// </summary>
        public void SeperateBeams()
        {
            m_seperatedObjects = new List<SeperatedNcBeam>();

            try
            {
                ArrayList orgBeams = new ArrayList();
                ArrayList seperatingRays = new ArrayList();

                // Get Ray from the Orig - Beams
                foreach (IBaseObject bObj in m_selectedObjects)
                {
                    // A hard cast: a selected object of any other type throws here, and the run
                    // ends with an empty result.
                    AECNcNodeElement theNcbEle = (AECNcNodeElement)bObj;

                    NcPage p = new NcPage(theNcbEle.Bough, eRefPageTyp.Orig);
                    RayXYZ r = p.GetRay(0, 0);
                    // The Tag carries the page so that later steps can reach its size, its matrix
                    // and the parent node.
                    r.Tag = p;
                    orgBeams.Add(r);
                }

                // Get Ray of the seperating Elements
                foreach (IBaseObject bObj in m_seperatingObjects)
                {
                    BaseObject separator = (BaseObject)bObj;

                    AECNcNodeElement ncebEle = separator as AECNcNodeElement;
                    if (ncebEle != null)
                    {
                        NcPage p = new NcPage(ncebEle.Bough, eRefPageTyp.Orig);
                        RayXYZ r = p.GetRay(0, 0);
                        r.Tag = p;
                        seperatingRays.Add(r);
                    }
                    else
                    {
                        // Guide lines give a bare ray with no Tag, so GetPlaneForSeperate returns
                        // null for them and their cuts are square.
                        BGuide3D line_3d = separator as BGuide3D;
                        if (line_3d != null)
                        {
                            RayXYZ r = new RayXYZ(true, line_3d.P1, line_3d.P2);
                            if (line_3d.Endless == false)
                            {
                                /* Gerade hat nur abschnittsenden. Für den Algorithmus muss sie aber endlos sein.
                                 * Daher werden am Anfgan und am Ende zusätzlich 1000mm hinzugefügt um sicherzustellen, dass der Balken auch in den Abschnittspunkten getrennt wird.
                                 */
                                Vector3 vecDirNorm = Vector3.Normalize(r.Dir);
                                Vector3 neuOrg = r.Org - vecDirNorm * 1000;
                                Vector3 neuEnd = r.End + vecDirNorm * 1000;
                                r = new RayXYZ(true, neuOrg, neuEnd);
                            }
                            seperatingRays.Add(r);
                        }
                    }
                }

                // orgBeams[i] was built from m_selectedObjects[i] in the same order, which keeps
                // each beam paired with its own axis ray.
                for (int i = 0; i < orgBeams.Count; i++)
                {
                    SeperateOneBeamWithRays(m_selectedObjects[i] as AECNcNodeElement, orgBeams[i] as RayXYZ, seperatingRays);
                }
            }
            catch (Exception excep)
            {
                Logging.Log(null, excep.StackTrace, LoggingType.Debug);
            }
        }


        /// <summary>
        /// The result list is copied into a new list that shares its entries, while the separating
        /// list is shared by reference.
        /// </summary>
        private static void CopyValuesFrom(BeamSeperateProperties destination, BeamSeperateProperties source)
        {
            destination.m_seperatedObjects = source.m_seperatedObjects != null ? new List<SeperatedNcBeam>(source.m_seperatedObjects) : null;
            destination.m_seperatingObjects = source.m_seperatingObjects;
        }

        #endregion Private Methods

        #region Public methods
        /// <summary>
        /// Rejects null and wrong types, returns early when copying to itself, then copies the base
        /// state before this class's fields.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null)) throw new BaseArgumentNullException("destination");
            if (Object.ReferenceEquals(destination, this)) return;
            BeamSeperateProperties dest = destination as BeamSeperateProperties;
            if (dest == null) throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "destination");
            base.CopyValuesTo(destination);
            CopyValuesFrom(dest, this);
        }

        /// <summary>
        /// Same checks and order as CopyValuesTo, with this instance as the target.
        /// </summary>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (Object.ReferenceEquals(source, null)) throw new BaseArgumentNullException("source");
            if (Object.ReferenceEquals(source, this)) return;
            BeamSeperateProperties src = source as BeamSeperateProperties;
            if (src == null) throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "source");
            base.CopyValuesFrom(source);
            CopyValuesFrom(this, src);
        }


        /// <summary>
        /// Adds no pages of its own. It only raises the adding and added events with the same
        /// arguments, so that handlers can add pages.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
            FireAddingDialogPages(eventArgs);

            FireAddedDialogPages(eventArgs);
            return true;
        }
        #endregion Public Methods
        #endregion Methods

        #region ICyDialogPreviewProvider Member

        public BrivelinPreview Preview3D
        {
            get
            {
                return this.m_Preview3D;
            }
            set
            {
                this.m_Preview3D = value;
            }
        }

        public object PreviewObject
        {
            get
            {
                return this.m_BaseBeamForPreview;
            }
        }

        /// <summary>
        /// Does nothing until Preview3D is set. Each call rebuilds the scene from the one preview
        /// object, which is created on first use.
        /// </summary>
        public void CreatePreviewObject()
        {
            if( this.m_Preview3D != null )
            {
                if( this.m_BaseBeamForPreview == null )
                {
                    this.m_BaseBeamForPreview = new BaseBeamSeperate(this);
                    this.m_Preview3D.Tag = this.m_BaseBeamForPreview;
                }

                this.m_Preview3D.Scene.ClearScene();
                this.m_Preview3D.Scene.AddObject(this.m_BaseBeamForPreview.CreateVisualizationObject());
                this.m_Preview3D.ShowAll();
            }
        }



        /// <summary>
        /// A newly created preview object is built from the current data, while an existing one
        /// gets the change applied through ApplyDataToObject. Exceptions are caught here and not
        /// rethrown.
        /// </summary>
        public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {
            try
            {
                if (this.m_Preview3D != null)
                {
                    if (this.m_BaseBeamForPreview == null)
                    {
                        this.m_BaseBeamForPreview = new BaseBeamSeperate(this);
                        this.m_Preview3D.Tag = this.m_BaseBeamForPreview;
                    }
                    else
                    {
                        this.m_BaseBeamForPreview.ApplyDataToObject(this, eventArgs);
                    }
                    this.m_Preview3D.Scene.ClearScene();
                    this.m_Preview3D.Scene.AddObject(this.m_BaseBeamForPreview.CreateVisualizationObject());
                    this.m_Preview3D.Refresh();
                }
            }
            catch (Exception excep) {
                excep.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Same as SeperateBeams, so calling it again replaces the earlier results.
        /// </summary>
        public void CutBeams()
        {
            SeperateBeams();
        }


        void taf_MouseUp(object sender, IObjectPickedEventArgs e)
        {
        }

        void PreviewerNcNode_DoubleClick(object sender, IObjectPickedEventArgs e)
        {
        }

        public Brivelin.CyCore.Collections.BaseObjectCollList Objects
        {
            get { return m_selectedObjects; }
            set { m_selectedObjects = value; }
        }

        public List<SeperatedNcBeam> ObjectsBuffer
        {
            get { return m_seperatedObjects; }
            set { m_seperatedObjects = value; }
        }

        /// <summary>
        /// Builds a new list of just the new elements on each call. SeperateBeams must have run
        /// first, because a null result list makes the foreach throw.
        /// </summary>
        public BaseObjectCollList ObjectsBufferColl
        {
            get
            {
                BaseObjectCollList list = new BaseObjectCollList();
                foreach (SeperatedNcBeam item in m_seperatedObjects)
                {
                    list.Add(item.theNewElement);
                }
                return list;
            }
        }

        public BaseObjectCollList SeperatingObjs
        {
            get { return m_seperatingObjects; }
            set { m_seperatingObjects = value; }
        }


        /// <summary>
        /// Goes through the copy constructor, so the clone shares the separating list and has no
        /// results.
        /// </summary>
        public override object Clone()
        {
            return new BeamSeperateProperties(this); ;
        }
    }

    /// <summary>
    /// One segment of a beam axis between two neighbouring crossing points, where sp1 has the lower
    /// lambda. A point with a null crossing ray marks the beam's own start or end.
    /// </summary>
    public class tmp_sp
    {
        private AxisIntersectionPoint m_sp1 = null;
        private AxisIntersectionPoint m_sp2 = null;

        public tmp_sp(AxisIntersectionPoint pt1, AxisIntersectionPoint pt2)
        {
            m_sp1 = pt1;
            m_sp2 = pt2;
        }

        public AxisIntersectionPoint sp1
        {
            get { return m_sp1; }
            set { m_sp1 = value; }
        }

        public AxisIntersectionPoint sp2
        {
            get { return m_sp2; }
            set { m_sp2 = value; }
        }
    }
}
