/*
 * Places a constructed window into a wall. Initialize prepares the window properties, optionally
 * loads a construction file, and builds a window element that is not inserted but serves as the
 * preview. That element's visualization, with the arrow attached, becomes the 3D cursor.
 * UpdateCursor draws the opening outline while a wall and a valid position exist, and otherwise
 * shows a plain or a blocking cursor. TransferPoint clones the preview and inserts the clone into
 * the document, the wall and the views as one undo entry, leaving the preview in place for further
 * placements.
 */
using System;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
	/// <summary>
	/// Tool for inserting a constructed window into a wall
	/// </summary>
	public class WindowConstructionTool : WallElementTool, IFileBasedTool
	{
		#region Constructor

        public WindowConstructionTool(Document doc, BFoil foil)
            : base(doc, foil, ResourceHelper.GetString("strWindowConstruction"), null, Tool.ExclusiveMode.Default, 1)
        {
        }

        /// <summary>
        /// Assigns cursoringObject and cursor, which UpdateCursor3D and TransferPoint read, so it
        /// runs before the tool draws or places a window.
        /// </summary>
        public void Initialize(string fileName)
        {
            // --------------------------
            // create a new cursor
            // ---------------------------
            BasePropertiesCollList basePropertiesCollList = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList(typeof(BaseWindowConstruction), 0);
            // An empty properties list gets one default WindowConstructionProperties, so the
            // preview element below always has properties to build from.
            if (basePropertiesCollList.Count == 0)
            {
                basePropertiesCollList.Add(new WindowConstructionProperties());
            }

            // A null or empty file name keeps the current properties; otherwise the file is
            // assigned and loaded into the window properties before the preview element is built
            // from them.
            if (!String.IsNullOrEmpty(fileName))
            {
                WindowConstructionProperties windowProperties = basePropertiesCollList.GetTypedObject(typeof(WindowConstructionProperties)) as WindowConstructionProperties;
                if (windowProperties != null)
                {
                    windowProperties.ConstructionFile = fileName;
                    windowProperties.LoadConstructionFile(true);
                }
            }

            // create a new cursoring element, but dont insert it. 
            BaseWindowConstruction newWindowConstruction = new BaseWindowConstruction(document, null, null, Vector3.zeroVector, basePropertiesCollList, true);
            cursoringObject = newWindowConstruction;

            //new window has been created, force a recalc of the toggle offsets
            base.UpdateToggleOffsets();

            // create the cursor and set its 3d-presentation
            WindowConstructionCursor cursor = new WindowConstructionCursor(this);
            // The 3D cursor shows the preview element itself, with the arrow attached as a child
            // when one exists.
            cursor.Cursor3D = newWindowConstruction.GetVisualizationObject();

            if (arrowObject != null)
                cursor.Cursor3D.AddChild(arrowObject);

            this.cursor = cursor;
        }

        /// <summary>
        /// Returns the width of the preview window when there is one; otherwise the base value is
        /// read, and a set has no effect.
        /// </summary>
        public override double ElementWidth
        {
            get
            {
                BaseWindowConstruction newWindowConstruction = this.CursoringObject as BaseWindowConstruction;
                if (newWindowConstruction != null)
                    return newWindowConstruction.Width;
                else
                    return base.ElementWidth;
            }
            set
            {
                BaseWindowConstruction newWindowConstruction = this.CursoringObject as BaseWindowConstruction;
                if (newWindowConstruction != null)
                    newWindowConstruction.Width = value;
            }
        }

        /// <summary>
        /// Gives the height of the window centre: working-plane z plus the window level plus half
        /// its height. A plane at 0 with level 0.9 and height 1.2 gives 1.5.
        /// </summary>
        public override double GetInsertionLevel()
        {
            BaseWindowConstruction newWindowConstruction = CursoringObject as BaseWindowConstruction;
            if (newWindowConstruction != null)
                return foil.WorkingPlane.PlanePoint.z + newWindowConstruction.Level + 0.5 * newWindowConstruction.Height;
            else
                return base.GetInsertionLevel();
        }

		#endregion //Constructor

		#region Tool Operation

		/// <summary>
		/// Update CStandardCursor cursor
		/// </summary>
		protected override void UpdateCursor()
		{
            WindowConstructionCursor wcCursor = cursor as WindowConstructionCursor;
            if (wcCursor == null)
                return;
            // Without a wall or a valid position the outline is cleared, and the form cursor shows
            // whether a wall was hit: the No cursor over a wall at an invalid position, and the
            // default cursor when there is no wall.
            if (InsertionWall == null || !ValidPosition)
            {
                wcCursor.Lines3DClear();
                wcCursor.TypeOfCursor = CursorStandard.CursorType.Form3D;

                if (InsertionWall != null)
                {
                    FormCursor = Cursors.No;
                }
                else
                {
                    FormCursor = Cursors.Default;
                }
                return;
            }

            BaseWindowConstruction windowConstruction = (cursoringObject as BaseWindowConstruction);
            if (windowConstruction == null)
                return;

            FormCursor = Cursors.Default;
            // The outline is built from the preview's opening polygons plus the copied arrow
            // edges.
            Poly3ExList cursorPolys = windowConstruction.GetOpeningPolys();
            
            if (arrowEdges != null)
                cursorPolys.AddRange(arrowEdges.Copy());

            if (cursorPolys != null)
            {
                // The outline is rotated first about X by the XY normal rotation and then about Z.
                // The two rotations do not commute, so this order decides the outline's
                // orientation.
                cursorPolys.Rotate(Vector3.zeroVector, Vector3.unitX, windowConstruction.RefNormalRotationXY);
                cursorPolys.Rotate(Vector3.zeroVector, Vector3.unitZ, windowConstruction.RefNormalRotationZ);
            }
            wcCursor.TypeOfCursor = CursorStandard.CursorType.DotLine3D;
            wcCursor.Lines3DClear();
            if (cursorPolys != null)
                wcCursor.Lines3DAddPolys(cursorPolys);
        }

        /// <summary>
        /// Fetches the preview's visualization again and re-attaches the arrow to that newly
        /// fetched object.
        /// </summary>
        protected override void UpdateCursor3D()
        {
            cursor.Cursor3D = cursoringObject.GetVisualizationObject();
            if (arrowObject != null)
                cursor.Cursor3D.AddChild(arrowObject);
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            // The base step runs first; an invalid placement then ends the step as completed
            // without inserting anything.
            base.TransferPoint(point);
            if (InsertionWall == null || !ValidPosition)
                return Result.Completed;

            // A clone is inserted so that the preview element stays available for the next
            // placement.
            BaseWindowConstruction windowConstruction = cursoringObject.Clone() as BaseWindowConstruction;
            if (windowConstruction == null)
                return Result.Error;

            // View updates are switched off during the insertion. The returned state says whether
            // they were enabled, and the finally block re-enables them only in that case.
            bool oldEnableAllViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.View2D | ViewManEnableToggleFlags.View3D);

            try
            {
                // All changes below form a single undo entry, which is closed after the views are
                // updated.
                document.DocUndoManager.OpenEntry(UndoManager.UndoType.UndoRedo, undoText);

                windowConstruction.SetInsertionParent(null);
                // The wall leaves the views before the window is added to it and is inserted into
                // them again afterwards.
                document.ViewManRemove(InsertionWall, false);

                // set up the transformation...
                windowConstruction.Transformation.Reset();
                // The transformation is built in order: reset, rotate about Z to the wall normal,
                // then move to currentPoint plus the toggle offset.
                windowConstruction.Transformation.RotateZ(windowConstruction.RefNormalRotationZ);
                windowConstruction.Transformation.Move(currentPoint + this.ToggleOffset);

                // start: sill text
                TextProperties sillTextProps = new TextProperties(typeof(BSillText), 0);
                sillTextProps.ReadDefaults(new CyDialogDefaultsEventArgs(sillTextProps, false));
                BSillText sillText = null;

                WindowRepresentationProperties windowRepProps = windowConstruction.WindowRepresentationProps;
                // The sill text is created only when the representation properties ask for it, and
                // it uses the view of the current view map.
                if (windowRepProps != null && windowRepProps.ShowSillText)
                {
                    sillText = new BSillText(document, windowConstruction, currentViewMap.View, sillTextProps);
                }
                document.Insert(windowConstruction, foil);
                // time to insert the window into the 3d-tree of the insertion-wall
                // doing this before its inserted into the model would result in undesired
                // side-effects when insertion 'bigger' elements into the wall like a staircase
                ((AECElement)InsertionWall).AddChildElement(windowConstruction, false);
                // Once the window sits in the wall, the sill text is taken out of the views,
                // rebuilt and inserted again.
                if (sillText != null)
                {
                    document.ViewManRemove(sillText, false);
                    sillText.RebuildText();
                    document.ViewManInsert(sillText, false);
                }

                // now insert it into all 2d/3d views
                document.ViewManInsert(InsertionWall, false); // update just in case
                document.ViewManRemove(windowConstruction, false);
                document.ViewManInsert(windowConstruction, false);
                document.DocUndoManager.CloseEntry();
            }
            finally
            {
                if (oldEnableAllViewMans)
                    document.EnableAllViewMans(true);
            }
            return Result.Completed;
        }
	
		#endregion Tool Operation
	}
}
