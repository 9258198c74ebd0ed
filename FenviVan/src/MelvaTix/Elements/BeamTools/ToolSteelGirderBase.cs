/*
 * Supplies the steel girder variant of the beam tool: the cursor preview, the vertical offset and
 * the dialog-driven insertion of one BaseSteelGirder between two picked points. A static property
 * set holds the current series and size. It is loaded lazily from the application's base
 * properties and shapes the cursor's unit box at construction and on key presses. It is updated
 * from each girder the user confirms. InsertBeam takes P1 and the current target point and shows a
 * dialog for a girder built on a clone of those properties. On OK it inserts a fresh girder made
 * from that clone. ResetTool clears the points, plane and edge so the next click starts over with
 * surface snapping.
 */
using System;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CySolid;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Tools;

using Brivelin.PrilaZo;
using Brivelin.CyAEC.Elements;
using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.Elements.BeamTools
{
    public class ToolSteelGirderBase : ToolBeamBase
    {

        #region Properties
        private BaseSteelGirderProperties SteelGirderProps
        {
            get
            {
                // The value lives in a static field, so every instance reads and changes the same
                // series and size. Base properties registered for BaseSteelGirder at index 0 are
                // used when they have the right type; otherwise a new set is created.
                if (sGirderProps == null)
                {
                    mProperties = (Brivelin.CyAEC.Elements.AECProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Beams.BaseSteelGirder), 0);

                    sGirderProps = mProperties as BaseSteelGirderProperties;
                    if (sGirderProps == null)
                    {
                        sGirderProps = new BaseSteelGirderProperties(typeof(FenviVan.MelvaTix.Elements.Beams.BaseSteelGirder), 0, true);
                    }
                }
                return sGirderProps;
            }
        }

        #endregion Properties

        #region Public Methods

        public ToolSteelGirderBase(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)
        {
            // Reading SteelGirderProps here loads the static field that SetCurrSeries, SetCurrSize
            // and InsertBeam use directly. A null unit box leaves the cursor's current box in
            // place.
            Solid unitBox = CreateSteelGirderUnitBox(SteelGirderProps.Series, SteelGirderProps.Size);
            if (unitBox != null)
            {
                MultiCursor3D.TheUnitBox = unitBox;
            }
        }

        public void SetCurrSeries(string val)
        {
            // Writes the static field directly, so it needs SteelGirderProps to have been read
            // first, as the constructor does.
            sGirderProps.Series = val;
        }

        public void SetCurrSize(string val)
        {
            sGirderProps.Size = val;
        }

        /// <summary>
        /// Shows the current steel profile on the cursor
        /// </summary>
        /// <param name="keyCode"></param>
        /// <returns></returns>
        public override bool ChangeCursorStyle(System.Windows.Forms.Keys keyCode)
        {
            bool res = base.ChangeCursorStyle(keyCode);
            // A key the base class handled keeps its result; otherwise the cursor shape is rebuilt
            // from the current profile, and true is returned only if a box was built.
            if (!res)
            {
                Solid unitBox = CreateSteelGirderUnitBox(SteelGirderProps.Series, SteelGirderProps.Size);
                if (unitBox != null)
                {
                    MultiCursor3D.TheUnitBox = unitBox;
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Lowers the beam by half of its cross section height
        /// </summary>
        /// <param name="axis"></param>
        /// <returns></returns>
        public override Matrix34 GetBeamMatrix(Line3 axis)
        {
            // Example: a CrossSectionHeight of 0.3 gives a translation of -0.15 in z, combined
            // with the matrix the base class computes for the axis.
            return Matrix34.Translation(0, 0, -0.5 * CrossSectionHeight) * base.GetBeamMatrix(axis);
        }
        protected override bool SetReferencePlane(Vector3 point)
        {
            bool planeSet = base.SetReferencePlane(point);
            // The rotation runs only while stepCount is 1 and the view manager is a section view.
            // Clearing autoRotateFlag after the two Canting calls limits it to the first such
            // plane for this tool object.
            if (this.stepCount == 1)
            {
                if (autoRotateFlag && base.CurrentViewMap.ViewMan is Brivelin.CyCore.ViewManSection)
                {
                    this.Canting(500.0);
                    this.Canting(270.0);
                    this.autoRotateFlag = false;
                }
            }
            return planeSet;
        }

        protected bool InsertBeam()
        {
            try
            {
                this.P2 = new Vector3(this.targetPoint);
                // Both the shared properties and the clone are set to horizontal posture before
                // any girder is built.
                sGirderProps.AxisPosture = eAxisPosture.eHorizontal;
                Line3 line3 = new Line3(this.P1, this.P2);

                Matrix34 beamMatrix = this.GetBeamMatrix(line3);

                // The girder shown in the dialog is built on a clone, so the shared properties
                // change only through the series and size copied back after OK.
                BaseSteelGirderProperties mClonedProps = sGirderProps.Clone() as BaseSteelGirderProperties;
                mClonedProps.AxisPosture = eAxisPosture.eHorizontal;
                BaseSteelGirder mPurlin = new BaseSteelGirder(base.Document, beamMatrix, AxisLength, mClonedProps);

                if (mPurlin != null)
                {
                
                    mPurlin.multiTool3D = this;



                    if (mPurlin.ShowDialog(Brivelin.CyCore.Application.MDIParent as System.Windows.Forms.IWin32Window) == System.Windows.Forms.DialogResult.OK)
                    {

                        // On OK the axis and matrix are recomputed from P1 and P2 and a new girder
                        // is built from the cloned properties; the girder used for the dialog is
                        // not the one inserted.
                        line3 = new Line3(this.P1, this.P2);
                        beamMatrix = this.GetBeamMatrix(line3);



                        mPurlin = new BaseSteelGirder(base.Document, beamMatrix, AxisLength, mClonedProps);

                        if (this.mAecParent != null)
                        {
                            this.mAecParent.AddChildElement(mPurlin, false);
                        }


                        mPurlin.ConstructSolidGeometry();
                        // Copying series and size back means the next girder and the cursor
                        // preview start from the profile just inserted.
                        base.Document.Insert(mPurlin, this.foil, "NoText");

                        sGirderProps.Series = mPurlin.SteelProperties.Series;
                        sGirderProps.Size = mPurlin.SteelProperties.Size;
                        return true;
                    }
                }
                //cancel
                else
                {
                    return false;
                }

                return false;
            }
            catch (System.Exception ex)
            {
                // An exception is logged and reported as false, the same result as a cancel.
                Brivelin.PrilaZo.Logging.Log(this, ex.StackTrace, LoggingType.Error);
                return false;
            }
        }

        protected bool InsertSteelGirder()
        {
            return InsertBeam();
        }
        #endregion Public Methods


        #region Protected Methods

        protected Tool.Result ResetTool()
        {
            // Clearing Referenceplane makes the next click pick a new plane, and the cursor goes
            // back to surface snapping for that pick.
            P1 = null;
            P2 = null;
            P3 = null;
            TargetPoint = null;
            stepCount = 0;

            Poly.Points.Clear();
            MultiCursor3D.cursorFlags = CursorMulti3DFlags.None;
            MultiCursor3D.cursorFlags = CursorMulti3DFlags.surfaceUnderCursor;

            Referenceplane = null;
            RefEdge = null;

            return Tool.Result.OK;
        }

        #endregion Protected Methods


        /// <summary>
        /// The step that SetReferencePlane checks; ResetTool puts it back to 0.
        /// </summary>
        protected int stepCount;
        /// <summary>
        /// Cleared after the first automatic rotation in a section view.
        /// </summary>
        private bool autoRotateFlag = true;
        /// <summary>
        /// Shared by all instances and filled on the first read of SteelGirderProps.
        /// </summary>
        private static BaseSteelGirderProperties sGirderProps;
    }

}
