/*
 * Places windows into walls: Initialize builds a template BaseWindow (optionally sized from a
 * scene file) that serves both as the cursor preview and as the source for every inserted window.
 * UpdateCursor and UpdateCursor3D draw that template's opening outline, plus the optional arrow,
 * at the cursor. When the position is not valid, they switch the form cursor instead.
 * TransferPoint clones the template, places the clone at the current point and inserts it into the
 * document and the insertion wall inside one undo entry. All of these read cursoringObject, cursor
 * and arrowObject, which Initialize sets; UpdateCursor3D dereferences cursoringObject without a
 * check.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;
using Brivelin.CySolid;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Model;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    /// <summary>
    /// Class to represent a Window-tool.
    /// </summary>
    public class WindowTool : WallElementTool, IFileBasedTool
    {
        /// <summary>
        /// Window-tool constructor.
        /// </summary>
        /// <param name="doc">Document to be used.</param>
        /// <param name="foil">Foil to be used.</param>
        public WindowTool( Document doc, BFoil foil ) 
			: base( doc, foil, ResourceHelper.GetString( "strWindow" ), null, ExclusiveMode.None, 1 )
        {
        }


        #region IFileBasedTool interface

        /// <summary>
        /// Initializes filebased tool with window object from filename
        /// </summary>
        /// <param name="fileName">Filename</param>
        public void Initialize( string fileName )
        {
            // The property list registered for BaseWindow under index 0 is fetched, and a default
            // BaseWindowProperties is added when it is empty so the later lookup and the window
            // constructor always have a set to read.
            BasePropertiesCollList baseProps = Brivelin.CyCore.Application.BaseProps.FindBasePropertiesList( typeof( BaseWindow ), 0 );
            if ( baseProps.Count == 0 )
            {
                baseProps.Add( new BaseWindowProperties() );
            }
            // A null or empty file name skips file-based sizing, and the window is built from the
            // stored properties alone.
            if ( !string.IsNullOrEmpty( fileName ) )
            {
                object obj = baseProps.GetTypedObject( typeof( BaseWindowProperties ) );
                BaseWindowProperties baseProperties = obj as BaseWindowProperties;
                if ( baseProperties != null )
                {
                    baseProperties.ObjectFile = fileName;
                    // The scene node is loaded here only to measure it: its x extent becomes the
                    // window width and its z extent the height.
                    ISceneNode node = SceneManager.LoadSceneNode( fileName );
                    if ( node != null )
                    {
                        Vector3 extends = node.GetWorldExtends();
                        // Sizing is applied only when both extents are away from zero, so a flat
                        // or empty model keeps the previous size; e.g. extents (1.23456, 0.1, 1.5)
                        // give width 1.2346 and height 1.5 after rounding to four decimals.
                        if ( extends != null && !Util.NearZero( extends.x ) && !Util.NearZero( extends.z ) )
                        {
                            baseProperties.Width = Util.Round( extends.x, 4 );
                            baseProperties.Height = Util.Round( extends.z, 4 );
                        }
                    }
                }
            }
            // The window is built at the origin with no wall; it is never inserted itself, since
            // TransferPoint inserts clones of it.
            BaseWindow baseWindow = new BaseWindow( document, null, null, Vector3.zeroVector, baseProps, true );
            cursoringObject = baseWindow;
            // Runs only after cursoringObject holds the new window.
            UpdateToggleOffsets();
            WindowCursor cursor = new WindowCursor( this );
            cursor.Cursor3D = baseWindow.GetVisualizationObject();
            // The arrow is hung under the window's visualization, so the two are drawn together;
            // UpdateCursor3D repeats this step so a rebuilt cursor keeps the arrow.
            if ( arrowObject != null )
            {
                cursor.Cursor3D.AddChild( arrowObject );
            }
            base.cursor = cursor;
        }
        #endregion

        #region Compass implementation

        /// <summary>
        /// The width of the opening.
        /// </summary>
        public override double ElementWidth
        {
            get
            { 
                // Width is read from and written to the template window; without a template the
                // getter falls back to the base value and the setter does nothing.
                BaseWindow window = cursoringObject as BaseWindow;
                if ( window != null )
                {
                    return window.Width;
                }
                return base.ElementWidth; 
            }
            set
            {
                BaseWindow window = cursoringObject as BaseWindow;
                if ( window != null )
                {
                    window.Width = value;
                }
            }
        }
        
        /// <summary>
        /// Computes the height of the compass base point.
        /// </summary>
        /// <returns></returns>
        public override double GetInsertionLevel()
        {
            BaseWindow window = cursoringObject as BaseWindow;
            if ( window != null )
            {
                // Gives the vertical middle of the opening in world height, e.g. plane z 0, level
                // 0.9 and height 1.2 give 1.5.
                return ( foil.WorkingPlane.PlanePoint.z + window.Level + window.Height / 2.0 );
            }
            return base.GetInsertionLevel();
        }
        
        /// <summary>
        /// Initiates a repaint of the cursor.
        /// </summary>
        protected override void UpdateCursor()
        {
            WindowCursor windowCursor = cursor as WindowCursor;
            if ( windowCursor == null )
            {
                return;
            }

            // Without a wall, or at an invalid spot on it, line feedback is cleared and only the
            // form cursor changes: "No" when a wall is there, "Default" when none is.
            if ( InsertionWall == null || !ValidPosition )
            {
                windowCursor.Lines3DClear();
                windowCursor.TypeOfCursor = CursorStandard.CursorType.SimpleCursor;

                if ( InsertionWall != null )
                {
                    // Wall is available but we are not on it. Display the "no" cursor.
                    FormCursor = Cursors.No;
                }
                else
                {
                    // Display default cursor if no valid wall was found under current cursor position.
                    FormCursor = Cursors.Default;
                }

                return;
            }


            // Set cursor to default cursor to show compass.
            BaseWindow window = cursoringObject as BaseWindow;
            if ( window == null )
            {
                return;
            }

            // Show cursor
            FormCursor = Cursors.Default;

            // Compute edges.
            Poly3ExList polys = window.GetOpeningPolys();

            // Appending the arrow edges to the opening outline lets both go through the same
            // rotations below.
            if ( arrowEdges != null )
            {
                polys.AddRange( arrowEdges.Copy() );
            }

            // Rotate polygon edges to cursor position.
            if ( polys != null )
            {
                // Rotations turn about the origin: first about X by RefNormalRotationXY, then
                // about Z by RefNormalRotationZ; swapping the order would give a different
                // orientation, since such rotations do not commute.
                polys.Rotate( Vector3.zeroVector, Vector3.unitX, window.RefNormalRotationXY );
                polys.Rotate( Vector3.zeroVector, Vector3.unitZ, window.RefNormalRotationZ );
            }

            // Set cursor type to "snap-feedback"
            windowCursor.TypeOfCursor = CursorStandard.CursorType.SnapFeedback;

            // Clear cursor 3d data for new line data.
            windowCursor.Lines3DClear();
            if ( polys != null )
            {
                windowCursor.Lines3DAddPolys( polys );
            }
        }

        /// <summary>
        /// Replaces the 3D cursor with a fresh visualization of the template and attaches the arrow
        /// again.
        /// </summary>
        protected override void UpdateCursor3D()
        {
            cursor.Cursor3D = cursoringObject.GetVisualizationObject();
            if ( arrowObject != null)
            {
                cursor.Cursor3D.AddChild( arrowObject );
            }
        }

        protected override Tool.Result TransferPoint( Vector3 point )
        {
            // After base handling, a click with no wall or an invalid position inserts nothing and
            // still reports OK.
            base.TransferPoint( point );
            if ( InsertionWall == null || !ValidPosition )
            {
                return Result.OK;
            }

            // Cloning leaves the template in place as the cursor, so each click inserts a separate
            // window; a clone that is not a BaseWindow yields Error.
            BaseWindow window = cursoringObject.Clone() as BaseWindow;
            if ( window == null )
            {
                return Result.Error;
            }
            // Document and UI view managers stay off during insertion; the return value records
            // whether they were on, and the finally block turns them back on only in that case,
            // also when an exception is thrown.
            bool viewmanEnabled = document.DisableAllViewMans( ViewManEnableToggleFlags.Document | ViewManEnableToggleFlags.UIView );

            try
            {
                // Undo support
                document.DocUndoManager.OpenEntry( UndoManager.UndoType.RedoOn, undoText );

                // Remove a window from it´s insertion wall before insertion
                window.SetInsertionParent( null );
                // Remove visualization for insertion wall
                document.ViewManRemove( InsertionWall, false );
                // The clone's transformation is rebuilt from scratch: reset, rotate about Z, then
                // move to the current point plus the toggle offset, so the rotation happens about
                // the window's own origin before placement.
                window.Transformation.Reset();
                window.Transformation.RotateZ( window.RefNormalRotationZ );
                window.Transformation.Move( currentPoint + ToggleOffset );

                // Create symbol for door sill text.
                TextProperties textsymbol = new TextProperties( typeof( BSillText ), 0 );
                // Sill text defaults are read into the symbol; a text object is built only when
                // the window's representation asks for sill text.
                textsymbol.ReadDefaults( new CyDialogDefaultsEventArgs( textsymbol, false ) );
                BSillText textObj = null;
                WindowRepresentationProperties props = window.WindowRepresentationProps;
                if ( props != null && props.ShowSillText )
                {
                    textObj = new BSillText( document, window, currentViewMap.View, textsymbol );
                }
                // insert window
                document.Insert( window, foil, Document.UndoMode.WithUndo );

                // Insert window parameter to window
                InsertionWall.AddChildElement( window, false );
                // The sill text is inserted only after the window has joined the wall.
                if ( textObj != null )
                {
                    // The settings doesn´t work without visualization redesign
                    document.ViewManRemove( textObj, false );
                    textObj.RebuildText();
                    document.ViewManInsert( textObj, false );
                }
                // Computes settings, such as bore, to wall and reinsert wall
                document.ViewManInsert( InsertionWall, false );
                // Remove visualization for window
                document.ViewManRemove( window, false );
                // Insert visualization for window
                document.ViewManInsert( window, false );

                // Close undo entry
                document.DocUndoManager.CloseEntry();
            }
            finally
            {
                if ( viewmanEnabled )
                {
                    document.EnableAllViewMans( true );
                }
            }

            // OK is returned once the window is inserted.
            return Result.OK;
        }
        #endregion

    }
}
