using System;
using System.Text;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Serialization;
using Brivelin.CyCore.Text;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Sections
{
	/// <summary>
	/// The tool that defines a straight section.
	/// This tool is an editing tool.  Before instantiating this class,
	/// the document should call AbortAllTools in order to remove and delete all
	/// current editing tools.
	/// </summary>
	public class ToolStraightSection: ToolRectangle
	{
		/// <summary>
		/// Minimum length accepted for the section's direction and depth.
		/// </summary>
		private const double MinLength = 1e-5;

		/// <summary>
		/// These are resolved once per tool, so changes to the registered properties after the tool
		/// starts are not picked up.
		/// </summary>
		private readonly SectionProperties sectionProps;

		/// <summary>
		/// Class constructor
		/// </summary>
		/// <param name="viewMap">
		///		View map in which the section is defined
		///	</param>
        /// <param name="doc">
        /// 	Document to which this tool belongs.
        /// </param>
		/// <param name="foil">
		/// 	<see cref="BFoil"/> instance to whose coordinate-system the section
		/// 	be relative.
		/// </param>
        /// <param name="undoText">
        /// 	The label that will be used for the undo command.
        /// </param>
        /// <param name="exclusiveMode">
        /// 	The exclusivity mode to be used for this tool.
        /// </param>
        /// <param name="cursor">
        /// 	The cursor that will represent this tool.
        /// </param>
        /// <param name="nPoints">
        ///     The maximum number of points to be inserted into this tool.
        ///     If <see langword="0"/> is specified, then an infinite number of
        ///     points can be inserted.
        /// </param>
		public ToolStraightSection(IViewMap viewMap, Document doc, BFoil foil, string undoText,
			Cursor cursor, CyCore.Tools.Tool.ExclusiveMode exclusiveMode, int nPoints,
			RectType rectType): base(doc, foil, undoText, cursor, exclusiveMode, nPoints,
			rectType)
		{
            // When no cursor is given, the tool creates its own default.
            if (cursor == null)
            {
                this.CreateDefaultCursor(false);
            }

            // A registered entry of another type makes this cast throw.
            this.sectionProps = (SectionProperties)Application.BaseProps.FindBaseProperties(
                typeof(BSection), 0, typeof(SectionProperties));
            // The fallback instance is filled from stored defaults but is not registered anywhere.
            if (this.sectionProps == null)
            {
                this.sectionProps = new SectionProperties(typeof(BSection), 0);
                this.sectionProps.ReadDefaults(new CyDialogDefaultsEventArgs(
                    this.sectionProps, false));
            }

            // The view map is kept so the finished section is built in the view where picking
            // started.
            this.startViewMap = viewMap;
		}

		/// <summary>
		/// Transfers a point into the tool for tool use.
		/// </summary>
		/// <param name="point">The point to be transferred</param>
		/// <returns>The result of transferring the points</returns>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			// The base stores the point first, so Count already includes it.
			Tool.Result result = base.TransferPoint(point);

			// With three points these are start, end and depth point, in that order.
			if (this.Count >= this.NumberOfPoints)
			{
				// Any failure still ends the tool through finally. Library exceptions are dropped
				// silently and others are logged.
				try
				{
					// We go ahead and create the section.
                    ToolStraightSection.CreateAndInsertSection(this.startViewMap.View, 
                        this.Points, this.sectionProps, this.undoText);
				}
                catch (BaseException)
                {
                }
                catch (Exception e)
                {
                    Logging.Log(this, "TransferPoint", e, LoggingType.Error);
                }
                finally
                {
                    // Tool is done
                    result = CyCore.Tools.Tool.Result.Done;
                }
			}
			return result;
		}

        /// <summary>
        /// Creates a section and inserts it into a document.
        /// </summary>
        /// <param name="topView">
        ///     The <see cref="IView"/> the defines the overall rotation matrix for the section.
        /// </param>
        /// <param name="points">
        ///     Set of points that will determine the section(start, direction, section).
        /// </param>
        /// <param name="sectionProperties">
        ///     The properties of the section, or <see langword="null"/> to use the
        ///     default section properties.
        /// </param>
        /// <param name="undoText">
        ///     The label that will be used for the undo command.
        /// </param>
        /// <remarks>
        /// The top view must be of type ViewManTopView.
        /// </remarks>
        public static void CreateAndInsertSection(IView topView, 
            Vector3List points, SectionProperties sectionProperties, string undoText)
        {
            if (topView == null)
            {
                throw new BaseArgumentNullException("topView");
            }

            if (points == null)
            {
                throw new BaseArgumentNullException("points");
            }

            if ((topView.ViewMap == null) || (topView.Document == null))
            {
                throw new BaseArgumentException("topView", "Invalid view.");
            }

            // The section frame is built from this view's plane and orientation, so only top views
            // are accepted.
            if (!(topView.ViewMap.ViewMan is ViewManTopView))
            {
                throw new BaseArgumentException("topView", "This method only works " +
                    "for top views!");
            }

            // This uses the same lookup and default fallback as the tool constructor.
            if (sectionProperties == null)
            {
                sectionProperties = (SectionProperties)
                    Application.BaseProps.FindBaseProperties(
                    typeof(BSection), 0, typeof(SectionProperties));

                if (sectionProperties == null)
                {
                    sectionProperties = new SectionProperties(typeof(BSection), 0);
                    sectionProperties.ReadDefaults(new CyDialogDefaultsEventArgs(
                        sectionProperties, false));
                }
            }            

            // Go ahead and create our project window
            try
            {
                // A null result means the points are degenerate or the view has no plane. In that
                // case nothing is inserted.
                SectionData sectionData = ToolStraightSection.CreateSectionFrame(points, topView.ViewMap);
                if (sectionData != null)
                {
                    // Create the section for this project window
                    BSection section = new BSection(topView.Document, sectionData,
                        sectionProperties, (BFoil)topView.ViewMap.ViewFoil);

                    // Label text properties are read from the stored defaults on every call.
                    TextProperties secTextProps = new TextProperties(typeof(BSectionText), 0);
				    secTextProps.ReadDefaults(new CyDialogDefaultsEventArgs(secTextProps, false));

                    // Index 0 is the end label and index 1 the start label. Both share one
                    // TextProperties instance.
                    BSectionText endText = new BSectionText(topView.Document,
                        section, topView, secTextProps, 0);

                    BSectionText startText = new BSectionText(topView.Document,
                        section, topView, secTextProps, 1);

                    // Insert it exclusively
                    topView.Document.InsertExclusively(section,
                        topView.ViewMap, undoText);

                    // Check to see if we've created a section view
                    IView activeView = Application.ActiveView;
                    // The section view opened by CreateSectionFrame is named only if it is the
                    // active view after insertion.
                    if ((activeView != null) && (activeView.ViewMap.ViewMan is ViewManSection))
                    {
                        BView2D viewFoil = activeView.ViewMap.ViewFoil as BView2D;

                        if (viewFoil != null)
                        {
                            // The name is the singular resource string, a space, the start label,
                            // a hyphen and the end label.
                            StringBuilder viewName = new StringBuilder(
                                ResourceHelper.GetString("strSectionSingular"));
                            viewName.Append(" ");
                            viewName.Append(startText.TextProps.Text);
                            viewName.Append("-");
                            viewName.Append(endText.TextProps.Text);
                            viewFoil.ViewProps.ObjectName = viewName.ToString();
                            // This notifies listeners that the view's properties changed, so the
                            // new name is shown.
                            viewFoil.FireAppliedData(null);
                        }
                    }
                }
            }
			catch(Exception e)
			{
				Logging.Log(null, "CreateAndInsertSection", e, LoggingType.Error);
			}
		}

        /// <summary>
        /// Computes the section box from the given points, opens a section view for it
        /// and returns the section data.
        /// </summary>
        /// <param name="points">
        ///     The start point, the end point and the depth point of the section.
        /// </param>
        /// <param name="viewMap">
        ///     The view map in which the points were given.
        /// </param>
        /// <returns>
        ///     The data of the new section, or <see langword="null"/> if the points
        ///     do not define a valid section.
        /// </returns>
        private static SectionData CreateSectionFrame(IVector3List points, IViewMap viewMap)
        {
            ViewMan2D viewMan = viewMap.ViewMan as ViewMan2D;
            if ((viewMan == null) || (viewMan.ViewPlane == null))
            {
                return null;
            }

            Vector3 normal = new Vector3(viewMan.ViewPlane.Normal);
            Vector3 direction = new Vector3(points[1] - points[0]);
            // Squared lengths are compared to avoid a square root, so 1e-5 becomes 1e-10.
            if (direction.LengthSquared < MinLength * MinLength)
            {
                return null;
            }

            // Project the depth point onto the line perpendicular to the section
            Vector3 perpendicular = Vector3.CrossProduct(direction, normal);
            // The cross product lies in the view plane and is at right angles to the section. The
            // line runs through the end point.
            Line3 depthLine = new Line3(points[1], points[1] + perpendicular);
            if (depthLine.Length < MinLength)
            {
                return null;
            }

            // Example with normal (0,0,1), start (0,0,0), end (10,0,0) and depth point (3,4,0).
            // The projection is (10,4,0), so depth is (0,4,0).
            Vector3 projected = depthLine.Project(points[2]);
            Vector3 depth = new Vector3(projected - points[1]);
            if (depth.LengthSquared < MinLength * MinLength)
            {
                return null;
            }

            // Flip the direction so that the depth lies on the expected side
            Vector3 side = Vector3.CrossProduct(normal, direction);
            // In that example side is (0,10,0) and the dot product is 40, so there is no flip. A
            // depth point of (3,-4,0) gives -40, which swaps the start to (10,0,0).
            if (Vector3.DotProduct(depth, side) < 0.0)
            {
                // This writes back into the caller's point list, so the stored start point
                // changes.
                points[0] = points[0] + direction;
                direction *= -1.0;
            }

            // The axes are unit length, while the box below keeps the full picked length and
            // depth.
            Vector3 xAxis = direction.Normalized();
            Vector3 zAxis = depth.Normalized();
            Matrix4 matrix = new Matrix4();
            matrix.SetCoordinateSystem(points[0], xAxis, normal, zAxis);

            Document doc = viewMap.View.Document;
            SectionBox box = new SectionBox(points[0], direction, depth);
            SectionData sectionData = new SectionData(box);
            ViewMan2D sectionViewMan = new ViewManSection(doc, matrix, sectionData);
            BFoil activeFoil = viewMap.ActiveFoil;
            // The section view is opened here, before the section itself is inserted into the
            // document.
            IView sectionView = Application.CreateView(doc, sectionViewMan, activeFoil, false);

            ViewMapGeo sectionViewMap = sectionView.ViewMap as ViewMapGeo;
            if (sectionViewMap != null)
            {
                // The view is zoomed to its contents only when its map is a ViewMapGeo.
                sectionViewMap.ShowAll();
            }

            return sectionData;
        }
	}
}
