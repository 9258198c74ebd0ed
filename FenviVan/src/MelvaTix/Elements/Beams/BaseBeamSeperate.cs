/*
 * Splits beam elements into pieces chosen in a dialog and writes the result back into the document
 * with undo support. BaseBeamSeperate keeps a BeamSeperateProperties object in its property list
 * and builds its own solids from the new pieces in that object's buffer. CutObjects shows the
 * dialog and, if the buffer is still empty, lets the properties cut the beams. It then groups the
 * pieces by the element they came from and records two undo entries. Each original element takes
 * the first piece's bough, and every further piece is added under the same parent.
 * SeperatedBeamGroup and SeperatedNcBeam carry this grouping, while RayIntersection and
 * RayIntersectionPair hold rays, values and points.
 */
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.CAM;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.PrilaZo;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FenviVan.MelvaTix.Elements.Common;
using Brivelin.CyCore.UndoRedo;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    ///     BaseBeamSeperate beschreibt ein NcElement.
    /// </summary>
    public class BaseBeamSeperate : AECElement
    {
        #region Constructors and Destructor

        /// <summary>
        ///     Initialisiert eine neue Instanz der <see cref="BaseBeamSeperate" /> Klasse.
        /// </summary>
        public BaseBeamSeperate(BeamSeperateProperties props)
            : base(null)
        {
            // The properties are stored in the property list, where SeperateProps finds them again
            // by type; without a document the solids are built at once.
            objectProps.Add(props);
            ConstructSolidGeometry();
        }

        /// <summary>
        ///     Initialisiert eine neue Instanz der <see cref="BaseBeamSeperate" /> Klasse.
        /// </summary>
        public BaseBeamSeperate(Document doc, BeamSeperateProperties props)
            : base(doc)
        {
            // No geometry is built here; for elements created through the dialog that happens in
            // OnAppliedData once the data has been applied.
            objectProps.Add(props);
        }

        /// <summary>
        ///     Kopier Konstruktor.
        /// </summary>
        /// <param name="source">Das zu kopierenden Element</param>
        public BaseBeamSeperate(BaseBeamSeperate source)
            : base(source)
        {
        }

        /// <summary>
        ///     Erzeugt eine Kopie des Objektes ohne die MemberVariablen gleichzusetzen.
        /// </summary>
        /// <returns>Kopie des Objektes.</returns>
        public override Object Clone()
        {
            // Clone and CloneUndo both go through the copy constructor, which only passes the
            // source to the base class.
            return new BaseBeamSeperate(this);
        }

        protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
        {
            base.OnAppliedData(eventArgs);

            // Wenn wir durch die Dialogeingabe erstellt wurden, dann müssen wird das konstruieren hier aufrufen.
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();
                return;
            }
        }
        #endregion Constructors and Destructor

        #region Clone-Methoden

        /// <summary>
        ///     Erzeugt für den Redo/Undo bei Änderungen am Objekt eine gelöschte Kopie des Objektes.
        /// </summary>
        /// <returns>Gelöschte Kopie des Objektes.</returns>
        public override Object CloneUndo()
        {
            return new BaseBeamSeperate(this);
        }
        #endregion Clone-Methoden

        #region Member
        /// <summary>
        ///     Gibt den Titel des Objektes zurück.
        /// </summary>
        /// <param name="nameCase">Gewünschte Schreibweise des Namens</param>
        /// <returns> Liefert den Elementtypnamen.</returns>
        public override string GetTypeName(TypeNameCase nameCase)
        {
            // Both cases return the same resource string, so the singular and plural names are
            // identical.
            switch (nameCase)
            {
                case TypeNameCase.PLURAL:
                    return ResourceHelper.GetString("strSeperate");

                case TypeNameCase.SINGULAR:
                default:
                    return ResourceHelper.GetString("strSeperate");
            }
        }

        /// <summary>
        /// Rebuilds this element's solids as the union of the solids of every buffered piece; with
        /// an empty buffer the element ends up with no solids.
        /// </summary>
        public override void ConstructSolidGeometry()
        {
            if (visualizationObject != null)
            {
                DisposeVisualizationObject(false);
            }

            base.ClearSolidGeometry();

            foreach (SeperatedNcBeam s in SeperateProps.ObjectsBuffer)
            {
                // Each piece rebuilds its own geometry before its solids are copied, so the solids
                // added here match the piece's current bough.
                s.theNewElement.ConstructSolidGeometry();
                Solids.AddRange(s.theNewElement.Solids);
            }
        }

        #endregion

        /// <summary>
        /// Runs the separate operation end to end; a cancelled dialog, an empty selection or an
        /// empty buffer makes no undo entries and edits no elements.
        /// </summary>
        public static void CutObjects(Tool theTool, BeamSeperateProperties properties)
        {
            Document theDocument = theTool.Document;
            // View managers are switched off during the edit; the returned flag lets the finally
            // block re-enable them only if they were on before.
            Boolean wasEnabled = theDocument.DisableAllViewMans(ViewManEnableToggleFlags.selectionCounter);
            // Tracks roots taken out of the document and not yet put back, so the catch block
            // reinserts exactly those.
            List<AECElement> removedRoots = new List<AECElement>();

            try
            {
                BaseBeamSeperate elem = new BaseBeamSeperate(theDocument, properties);
                var diagres
                             = elem.ShowDialog(Brivelin.CyCore.Application.MDIParent as IWin32Window);
                if (DialogResult.OK == diagres)
                {
                    BeamSeperateProperties p = elem.SeperateProps;
                    if (p.Objects.Count > 0)
                    {
                        List<SeperatedBeamGroup> lists = new List<SeperatedBeamGroup>();

                        // The properties cut only when the dialog left no pieces in the buffer, so
                        // pieces already in the buffer are reused as they are.
                        if (p.ObjectsBuffer.Count < 1)
                        {
                            p.CutBeams();
                        }

                        if (p.ObjectsBuffer.Count > 0)
                        {
                            // Groups pieces by the element they were cut from, keyed by the first
                            // piece of each group; pieces A1, B1, A2 from originals A and B give
                            // [A1, A2] and [B1], in buffer order.
                            foreach (SeperatedNcBeam a in p.ObjectsBuffer)
                            {
                                SeperatedBeamGroup fitslist = null;
                                foreach (SeperatedBeamGroup b in lists)
                                {
                                    SeperatedNcBeam sbeam = b.list[0];                                    
                                    if (sbeam.theSeperatedElement.Equals(a.theSeperatedElement))
                                    {
                                        b.list.Add(a);
                                        fitslist = b;
                                    }
                                }
                                // A piece that matches no existing group starts a new one.
                                if (fitslist == null)
                                {
                                    fitslist = new SeperatedBeamGroup();
                                    fitslist.list.Add(a);
                                    lists.Add(fitslist);
                                }
                            }


                            string undoNameSaw = ResourceHelper.GetString("strSeperate") + " 1";

                            // The first entry records each original element before any change; its
                            // element list then decides which trees are taken out and later put
                            // back.
                            TreeUndoEntry undoSaws
                                = new TreeUndoEntry(theDocument, UndoManager.UndoType.COMMON, undoNameSaw);

                            foreach (SeperatedBeamGroup l in lists)
                            {
                                if (l.list.Count > 0)
                                {
                                    undoSaws.AddUndoElement(l.list[0].theSeperatedElement);
                                }
                            }

                            undoSaws.CloseEntry();
                            // Each affected tree is removed from the document by its root before
                            // its elements are edited, and remembered in removedRoots.
                            foreach (AECElement eu in undoSaws.AECElementList)
                            {
                                AECElement baum2 = eu.GetRoot();
                                if (baum2 != null)
                                {
                                    baum2.RemoveTreeFromDocument(TreeArgs.defaultTreeArgs);
                                    removedRoots.Add(baum2);
                                }
                            }

                            string undoNameSaw2 = ResourceHelper.GetString("strSeperate") + " 2";

                            // The second entry records the extra pieces, index 1 and up, as
                            // created elements, but only for groups whose original is the root of
                            // its tree.
                            TreeUndoEntry undoSaws2
                                = new TreeUndoEntry(theDocument, UndoManager.UndoType.CREATE, undoNameSaw2);


                            foreach (SeperatedBeamGroup l in lists)
                            {
                                if (l.list.Count > 1)
                                {
                                    if (l.list[0].theSeperatedElement.IsRootOfTree)
                                    {
                                        for (int v = 1; v < l.list.Count; v++)
                                        {
                                            undoSaws2.AddUndoElement(l.list[v].theNewElement);
                                        }

                                    }
                                }
                            }
                            undoSaws2.CloseEntry();

                            foreach (SeperatedBeamGroup l in lists)
                            {
                                for (int v = 0; v < l.list.Count; v++)
                                {
                                    SeperatedNcBeam itm = l.list[v];
                                    var elem1 =  itm.theSeperatedElement as AECNcNodeElement;

                                    //Balken und Pfleger bearbeiten
                                    if (v == 0)
                                    {
                                        // The original element keeps its identity but takes the
                                        // first piece's bough, inserted under the root of a fresh
                                        // NcTree, and then rebuilds its solids.
                                        NcTree newTree = new NcTree();
                                        elem1.Bough = newTree.Root.InsertBough(itm.theNewElement.Bough);
                                        elem1.ConstructSolidGeometry();
                                    }
                                    else
                                    {
                                        // Further pieces become children of the original's parent;
                                        // if the original has no parent, no child is added, yet
                                        // the piece is still marked below.
                                        if (elem1.Parent != null)
                                        {
                                            elem1.Parent.AddChildElement(itm.theNewElement, false);
                                        }
                                        elem1 = itm.theNewElement as AECNcNodeElement;
                                    }
                                    // The element now being handled and its enclosing
                                    // BaseBeamArea, if any, are flagged as manually changed in
                                    // geometry.
                                    elem1.SetManuel(ComponentManuelFlags.geometrical);
                                    BaseBeamArea beamArea = elem1.FindParent(typeof(BaseBeamArea)) as BaseBeamArea;
                                    if (beamArea != null)
                                    {
                                        beamArea.SetManuel(ComponentManuelFlags.geometrical);
                                    }


                                }

                            }

                            // Reinserts the removed trees on the tool's foil, dropping each from
                            // removedRoots so the catch block will not insert it a second time.
                            foreach (AECElement el in undoSaws.AECElementList)
                            {
                                AECElement baum2 = el.GetRoot();
                                if (baum2 != null)
                                {
                                    baum2.InsertTreeToDocument(TreeArgs.defaultTreeArgs, theTool.Foil, true);
                                    removedRoots.Remove(baum2);
                                }
                            }

                            // Roots of the elements in the second undo entry are inserted as well;
                            // they are not tracked in removedRoots.
                            foreach (AECElement el in undoSaws2.AECElementList)
                            {
                                AECElement baum2 = el.GetRoot();
                                if (baum2 != null)
                                {
                                    baum2.InsertTreeToDocument(TreeArgs.defaultTreeArgs, theTool.Foil, true);
                                }
                            }        
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Trees taken out but not yet put back are reinserted and the stack trace is
                // logged as an error; the view is still turned back on in finally.
                foreach (AECElement root in removedRoots)
                {
                    root.InsertTreeToDocument(TreeArgs.defaultTreeArgs, theTool.Foil, true);
                }
                Logging.Log(null, ex.StackTrace, LoggingType.Error);
            }
            finally
            {
                if (wasEnabled)
                {
                    theDocument.EnableAllViewMans(true);
                }
            }
        }

        #region Eigenschaften
        /// <summary>
        /// Looks the properties up by type in the property list; the as-cast yields null if no
        /// BeamSeperateProperties object is stored.
        /// </summary>
        public BeamSeperateProperties SeperateProps
        {
            get
            {
                return objectProps.GetTypedObject(typeof(BeamSeperateProperties)) as BeamSeperateProperties;
            }
        }
        #endregion
    }

    /// <summary>
    /// Pieces cut from the same element; CutObjects uses the first entry's theSeperatedElement as
    /// the grouping key.
    /// </summary>
    internal class SeperatedBeamGroup
    {
        public List<SeperatedNcBeam> list = new List<SeperatedNcBeam>();
    }

    /// <summary>
    /// Holds a ray, its lambda value and an intersection point.
    /// </summary>
    class RayIntersection
    {
        public RayXYZ crossRay;
        public double lambda;
        public Vector3 interPt;

        /// <summary>
        /// Stores the given ray and point by reference, without copying them.
        /// </summary>
        public RayIntersection(Vector3 interPt, RayXYZ r, double lamb)
        {
            this.interPt = interPt;
            this.crossRay = r;
            this.lambda = lamb;
        }

        public RayIntersection(RayIntersection src)
        {
            // Fresh instances are allocated so copyFrom has targets to copy values into; the copy
            // then shares no ray or point object with src.
            crossRay = new RayXYZ();
            interPt = new Vector3();

            copyFrom(src);

        }

        /// <summary>
        /// Copies values into the existing crossRay and interPt, so both must already be non-null
        /// on this instance.
        /// </summary>
        public void copyFrom(RayIntersection src)
        {
            this.crossRay.CopyValuesFrom(src.crossRay);
            this.lambda = src.lambda;
            this.interPt.CopyValuesFrom(src.interPt);
        }
    }

    /// <summary>
    /// Bundles two RayIntersection objects, stored by reference.
    /// </summary>
    class RayIntersectionPair
    {
        public RayIntersection sp1;
        public RayIntersection sp2;

        public RayIntersectionPair(RayIntersection inf1, RayIntersection inf2)
        {
            this.sp1 = inf1;
            this.sp2 = inf2;
        }
    }

    /// <summary>
    /// Links a new element produced by the cut with the element it was cut from; CutObjects groups
    /// by theSeperatedElement and uses theNewElement's bough and geometry.
    /// </summary>
    public class SeperatedNcBeam
    {
        public AECNcNodeElement theNewElement;
        public AECElement theSeperatedElement;

        public SeperatedNcBeam(AECNcNodeElement theNewElement, AECElement theSeperatedElement)
        {
            this.theNewElement = theNewElement;
            this.theSeperatedElement = theSeperatedElement;
        }
    }
}
