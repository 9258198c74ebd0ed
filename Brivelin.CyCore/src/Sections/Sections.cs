using Brivelin;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Text;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyCore.Sections
{
    /// <summary>
    /// Class with static variables and methods related to sections
    /// </summary>
    /// <permission cref="System.Security.Permissions.PublicIdentityPermission">
    /// Public for all code.
    /// </permission>
    public sealed class Sections
    {
        /// <summary>
        /// Only static members follow, so instances are never created.
        /// </summary>
        private Sections()
        {
        }

        /// <summary>
        /// Initiates the creation of a section
        /// </summary>
        /// <param name="startView">
        ///		The view with which the section will be associated.
        /// </param>
        public static void StartStraightSectionTool(IView startView)
        {

            // Silently stop any existing tools
            startView.Document.ToolStack.AbortAllTools();

            // Create the tool
            Tool rectTool = new ToolStraightSection(startView.ViewMap, startView.Document,
                startView.ActiveFoil, ResourceHelper.GetString("strUndoSection"), null,
                Brivelin.CyCore.Tools.Tool.ExclusiveMode.Exclusive,
                3, ToolRectangle.RectType.ThreePoints);

            // Add it
            startView.Document.ToolStack.Push(rectTool, true);
        }

        /// <summary>
        /// Method to show the session section dialog
        /// </summary>
        /// <param name="owner">
        ///		The object that own the modal dialog.
        /// </param>
        public static void ShowSectionDialog(System.Windows.Forms.IWin32Window owner)
        {
            // The registered section properties are looked up by BSection and subtype 0. This is
            // the same key the straight-section tool uses.
            BaseProperties baseProps = Application.BaseProps.FindBaseProperties(
                typeof(BSection), 0, typeof(SectionProperties));

            // If nothing is registered, or the entry is of another type, no dialog opens and no
            // error is raised.
            if (baseProps as SectionProperties != null)
            {
                SectionProperties sectionProps = (SectionProperties)baseProps;
                sectionProps.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Initiates the creation of an offset section
        /// </summary>
        /// <param name="startView">
        ///		The view with which the section will be associated.
        /// </param>
        public static void StartOffsetSectionTool(IView startView)
        {

            // Silently stop any existing tools
            startView.Document.ToolStack.AbortAllTools();
        }
    } // Class
} // Namespace
