/*
 * Holds the entry points for the measuring commands. Each click handler checks that the active
 * view is a graphic view with a document, creates the matching measuring tool on the view's active
 * foil, and pushes it onto the document's tool stack. The right-click handler opens the dialog for
 * the base properties registered for BMeasuring, or for a new default instance when none are
 * found. RemoveExistingMeasuring deletes every BMeasuring from a foil with UndoMode.None while
 * view managers are disabled.
 */
using System.Windows.Forms;
using System.Collections.Generic;

using Brivelin.CyMath;
using Brivelin.PrilaZo;

using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Measuring
{
    public class Measuring
    {
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private Measuring()
        {
        }

        #region Event_Handlers

        /// <summary>
        /// Distance and LinePoint share MeasuringTool and differ only in the type passed in;
        /// polygon and angle measuring use their own tool classes.
        /// </summary>
        public static void OnMeasuringHow1Click(IView activeView)
        {
            if (activeView != null &&
                activeView.IsGraphicView && activeView.Document != null)
            {
                MeasuringTool tool = new MeasuringTool
                    (activeView.Document, activeView.ActiveFoil, MeasuringType.Distance);
                activeView.Document.ToolStack.Push (tool, true);
            }
        }

        public static void OnMeasuringHow2Click(IView activeView)
        {
            if (activeView != null &&
                activeView.IsGraphicView && activeView.Document != null)
            {
                MeasuringTool tool = new MeasuringTool
                    (activeView.Document, activeView.ActiveFoil, MeasuringType.LinePoint);
                activeView.Document.ToolStack.Push (tool, true);
            }
        }

        public static void OnMeasuringHow3Click(IView activeView)
        {
            if (activeView != null &&
                activeView.IsGraphicView && activeView.Document != null)
            {
                MeasuringToolPolygon tool = new MeasuringToolPolygon (activeView.Document, activeView.ActiveFoil);
                activeView.Document.ToolStack.Push (tool, true);
            }
        }

        public static void OnMeasuringHow4Click(IView activeView)
        {
            if (activeView != null &&
                activeView.IsGraphicView && activeView.Document != null)
            {
                MeasuringToolAngle tool = new MeasuringToolAngle (activeView.Document, activeView.ActiveFoil);
                activeView.Document.ToolStack.Push (tool, true);
            }
        }

        public static void OnMeasuringRightClick(IView activeView)
        {
            MeasuringProperties properties =
                (MeasuringProperties)Application.BaseProps.FindBaseProperties(typeof(BMeasuring), 0);

            // When nothing is registered, the dialog edits a new instance that this method does
            // not store anywhere.
            if (properties == null)
                properties = new MeasuringProperties();

            properties.ShowDialog();
        }

        #endregion

        public static void RemoveExistingMeasuring(Document document, IViewMap startViewMap, BFoil foil)
        {
            // View managers are re-enabled in finally only when the disable call returned true.
            bool enableFlag = document.DisableAllViewMans (ViewMan.DefaultViewManUpdateFlags);
            try
            {
                BaseObjectCollList objectsToRemove = new BaseObjectCollList();
                ViewMap2D vm2d = startViewMap as ViewMap2D;
                // A 2D view map's own view foil is searched instead of the foil passed in.
                BFoil foil2a = vm2d != null ? vm2d.ViewFoil : foil;

                // Matches are collected first and removed after the loop, so the foil's list is
                // not changed while it is being enumerated.
                foreach (BaseObject b in foil2a.BaseObjectList)
                {
                    if (b is BMeasuring)
                        objectsToRemove.Add (b);
                }
                document.Remove (objectsToRemove, Document.UndoMode.None);
            }
            finally
            {
                if (enableFlag)
                    document.EnableAllViewMans (true);
            }
        }
    }
}
