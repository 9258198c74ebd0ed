/*
 * Places supports with one click each. The base class keeps a shared properties object and a
 * cursoring BaseSupport that previews the support in the cursor. The elliptical and rectangular
 * subclasses load stored properties (index 1 or 0) or defaults, set the height from the foil and
 * then call CreateCursor; props must be set before CreateCursor and TransferPoint run. Each click
 * builds a new support from props at the point plus the toggle offset, with an optional automatic
 * height. Confirmed dialog changes refresh the preview, and deactivation disposes it.
 */
using System;

using Brivelin.CyGUI;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CySolid;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Support;

namespace Brivelin.PlugIns.ConstructionalParts.Support
{
    /// <summary>
    /// Support-tool. It places columns, pillars and posts.
    /// </summary>
    public class SupportToolOnePoint : ToolOnePoint
    {
        /// <summary>
        /// Support to be placed by the tool.
        /// </summary>
        protected BaseSupport cursoringSupport;

        /// <summary>
        /// Properties to be used by the tool.
        /// </summary>
        protected BaseSupportProperties props;


        public SupportToolOnePoint( Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode ) :
            base( doc, foil, undoText, cursor, exclusiveMode )
        {
        }

        /// <summary>
        /// Exposes the preview support's own properties, or null before CreateCursor has run.
        /// </summary>
        public override BasePropertiesCollList Properties
        {
            get
            {
                if ( cursoringSupport != null )
                {
                    return cursoringSupport.Properties;
                }
                return null;
            }    
        }

        protected override Tool.Result TransferPoint( Brivelin.CyMath.Vector3 point )
        {
            base.TransferPoint( point );

            // Only UI view managers are switched off; the finally block restores them only if they
            // were on before.
            bool viewmanEnabled = document.DisableAllViewMans( ViewManEnableToggleFlags.UIView );
            try
            {
                // Applies the toggle offset to the current point
                currentPoint += ToggleOffset;

                // With AutoHeight, the height becomes the global story level at the point's x/y
                // minus the foil's level, e.g. level 3.0 and foil level 0.5 give 2.5; without an
                // AEC foil no level is subtracted.
                if ( props.AutoHeight )
                {
                    BStory story = AECManager.GetStoryFromFoil( document, foil );
                    props.Height = story.LevelAtPos( new Vector2( currentPoint ), StoryLevelType.Global, true );

                    BFoilAEC foilAEC = foil as BFoilAEC;
                    if ( foilAEC != null )
                    {
                        props.Height -= foilAEC.Props.Level;
                    }
                }

                // Every click builds a new support from the same props object, so an automatic
                // height set here also stays in props for later supports.
                BaseSupport column = new BaseSupport( document, currentPoint, props );
                document.Insert( column, foil, undoText );
            }
            catch ( Exception e )
            {
                Logging.Log( this, e );
                // Cancelled drops the point: the tool stays for the next column.
                return Result.Cancelled;
            }
            finally
            {
                if ( viewmanEnabled )
                {
                    document.EnableAllViewMans( true );
                }
            }

            return Result.OK;
        }

        /// <summary>
        /// The preview support is disposed after base deactivation and cleared, so it is not
        /// reused.
        /// </summary>
        public override void OnDeactivate( Tool.Result result )
        {
            base.OnDeactivate( result );
            if ( cursoringSupport != null )
            {
                cursoringSupport.Dispose();
                cursoringSupport = null;
            }
        }

        public override void OnPropertiesChanged( int caseID, DialogEventArgs e )
        {
            if ( e.DialogResult == System.Windows.Forms.DialogResult.OK )
            {
                // On OK only, the preview's properties are applied back to it, toggle offsets are
                // rebuilt from the changed support and the cursor is redrawn; any other result
                // changes nothing.
                cursoringSupport.ApplyDataToObject( Properties, null );
                ResetToggleOffsets();
                cursoringSupport.AddToggleOffsets( toggleOffsets, Modifications.UpdateRepresentation | Modifications.UpdateProperties | Modifications.UpdateGeometry );

                UpdateCursor();
            }
        }

        protected void CreateCursor ()
        {
            // The preview sits at the origin; its toggle offsets are collected here before the
            // first draw.
            cursoringSupport = new BaseSupport( document, Vector3.zeroVector, props );

            cursoringSupport.AddToggleOffsets( toggleOffsets, Modifications.UpdateRepresentation | Modifications.UpdateProperties | Modifications.UpdateGeometry );

            UpdateCursor();
        }

        protected void UpdateCursor ()
        {
            // A cursor that is not a CursorStandard is left alone; otherwise it shows the
            // preview's visualization plus the face outlines of every solid.
            CursorStandard cursorStandard = cursor as CursorStandard;
            if ( cursorStandard != null )
            {
                cursorStandard.TypeOfCursor = CursorStandard.CursorType.SnapFeedback;
                cursorStandard.Lines3DClear();
                cursorStandard.Cursor3D = cursoringSupport.GetVisualizationObject();

                foreach ( Solid solid in cursoringSupport.Solids )
                {
                    Poly3ExList polys = solid.FacesPolys();
                    cursorStandard.Lines3DAddPolys( polys );
                }
            }
        }
    }

    /// <summary>
    /// Tool for drawing elliptical columns.
    /// </summary>
    public class SupportEllipticalToolOnePoint : SupportToolOnePoint
    {
        public SupportEllipticalToolOnePoint( Document doc, BFoil foil,  string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode ) :
			base( doc, foil, undoText, cursor, exclusiveMode )
        {
			// Load support properties
			props = (BaseSupportProperties)Application.BaseProps.FindBaseProperties( typeof( BaseSupport ), 1 );
			// Without stored elliptical properties, defaults are created; in both cases the height
			// is then overwritten with the foil's height.
			if ( props == null )
			{
                props = new BaseSupportProperties( SupportType.Elliptical, true );
			}
            props.Height = CyAEC.AECManager.GetHeightFromFoil( document, this.foil );
            CreateCursor();
        }
    }

    /// <summary>
    /// Tool for drawing rectagular columns.
    /// </summary>
    public class SupportRectToolOnePoint: SupportToolOnePoint
    {
        public SupportRectToolOnePoint( Document doc, BFoil foil,  string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode ) :
			base( doc, foil, undoText, cursor, exclusiveMode )
			
        {
            // Load support properties
            props = (BaseSupportProperties)Application.BaseProps.FindBaseProperties( typeof( BaseSupport ), 0 );
			// Same as the elliptical tool, but reading index 0 with rectangular defaults.
			if ( props == null )
			{
                props = new BaseSupportProperties( SupportType.Rectangular, true );
			}
            props.Height = CyAEC.AECManager.GetHeightFromFoil( document, this.foil );
            CreateCursor();
        }
    }

}
