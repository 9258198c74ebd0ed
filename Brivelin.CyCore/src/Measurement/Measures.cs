/*
 * Static handlers turn a menu key into either a measuring tool, pushed onto the active document's
 * tool stack, or a properties dialog for one measurement type. The three left-click handlers first
 * require a graphic view that has a document, then compare the key with fixed strings; each
 * matching branch builds one tool and pushes it with true as the second argument. The right-click
 * handlers look up the MeasureProperties registered for BMeasure under a MeasureType value and
 * show its dialog. An unrecognised key, or a lookup that returns null, does nothing. The class
 * holds no fields, so no state carries over between calls.
 */
using System;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Measurement
{
    /// <summary>
    /// Sealed, with only a private constructor, so it serves purely as a holder for static
    /// handlers.
    /// </summary>
    public sealed class Measures
    {
        /// <summary>
        /// Keeps code outside the class from creating instances.
        /// </summary>
        private Measures()
        {
        }
        /// <summary>
        /// Handles the first group of measurement keys by building a MeasureTool, or a
        /// MeasureAngleTool for the angle key. The checks are separate ifs rather than else-ifs,
        /// but the keys are distinct, so at most one branch runs per call.
        /// </summary>
        public static void OnMeasureHow1Click(IView activeView, String parentKey)
        {
            // The null test on activeView comes first so the later property reads never
            // dereference null. If the guard passes, parentKey must be non-null, because CompareTo
            // is called on it.
            if (activeView == null || !activeView.IsGraphicView || activeView.Document == null)
                return;
            if (parentKey.CompareTo("SingleMeasurement") == 0)
            {
                // The integer argument differs by branch: 3 for single and multi, 2 for both
                // height types and cumulative.
                MeasureTool singleTool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), null, 3, MeasureType.Single);
                activeView.Document.ToolStack.Push(singleTool, true);
            }
            if (parentKey.CompareTo("MultiMeasurement") == 0)
            {
                MeasureTool multiTool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), null, 3, MeasureType.MultiAuto);
                activeView.Document.ToolStack.Push(multiTool, true);
            }
            if (parentKey.CompareTo("HeightMeasurement1") == 0)
            {
                MeasureTool height1Tool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), null, 2, MeasureType.Height1);
                activeView.Document.ToolStack.Push(height1Tool, true);
            }
            if (parentKey.CompareTo("HeightMeasurement2") == 0)
            {
                MeasureTool height2Tool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), null, 2, MeasureType.Height2);
                activeView.Document.ToolStack.Push(height2Tool, true);
            }
            if (parentKey.CompareTo("CumulativeMeasurement") == 0)
            {
                MeasureTool cumulativeTool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), null, 2, MeasureType.CumulativeAuto);
                activeView.Document.ToolStack.Push(cumulativeTool, true);
            }
            if (parentKey.CompareTo("AngleMeasurement") == 0)
            {
                // The angle tool takes only the document and the active foil, with no caption or
                // type.
                MeasureAngleTool angleTool = new MeasureAngleTool(activeView.Document, activeView.ActiveFoil);
                activeView.Document.ToolStack.Push(angleTool, true);
            }
        }
        /// <summary>
        /// Handles the second group of keys. Single uses MeasureTool3D with both flags false, while
        /// multi and cumulative use MeasureTool with the N-points types. All three use the
        /// strMeasure3DSingular caption. Height and angle keys match no branch here.
        /// </summary>
        public static void OnMeasureHow2Click(IView activeView, String parentKey)
        {
            if (activeView == null || !activeView.IsGraphicView || activeView.Document == null)
                return;
            if (parentKey.CompareTo("SingleMeasurement") == 0)
            {
                MeasureTool3D singleTool = new MeasureTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure3DSingular"), false, false);
                activeView.Document.ToolStack.Push(singleTool, true);
            }
            if (parentKey.CompareTo("MultiMeasurement") == 0)
            {
                MeasureTool multiTool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure3DSingular"), null, 3, MeasureType.MultiNPoints);
                activeView.Document.ToolStack.Push(multiTool, true);
            }
            if (parentKey.CompareTo("CumulativeMeasurement") == 0)
            {
                MeasureTool cumulativeTool = new MeasureTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure3DSingular"), null, 3, MeasureType.CumulativeNPoints);
                activeView.Document.ToolStack.Push(cumulativeTool, true);
            }
        }
        /// <summary>
        /// Handles the third group of keys, both with MeasureTool3D. Single passes the flags
        /// (false, true) and multi passes (true, false). Any other key is ignored.
        /// </summary>
        public static void OnMeasureHow3Click(IView activeView, String parentKey)
        {
            if (activeView == null || !activeView.IsGraphicView || activeView.Document == null)
                return;
            if (parentKey.CompareTo("SingleMeasurement") == 0)
            {
                MeasureTool3D singleTool = new MeasureTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), false, true);
                activeView.Document.ToolStack.Push(singleTool, true);
            }
            if (parentKey.CompareTo("MultiMeasurement") == 0)
            {
                MeasureTool3D multiTool = new MeasureTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strMeasure"), true, false);
                activeView.Document.ToolStack.Push(multiTool, true);
            }
        }
        /// <summary>
        /// Maps a key to the stored properties of one measurement type and shows its dialog;
        /// activeView is not read. The height cases match the spellings MeasurementHeight1 and
        /// MeasurementHeight2.
        /// </summary>
        public static void OnMeasureRightClick(IView activeView, String Key)
        {
            MeasureProperties properties = null;
            switch (Key)
            {
                case "SingleMeasurement":
                    // A direct cast, so an object of another type throws InvalidCastException. A
                    // null result passes through the cast and is stopped by the check below.
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Single);
                    break;
                case "MultiMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.MultiAuto);
                    break;
                case "MeasurementHeight1":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Height1);
                    break;
                case "MeasurementHeight2":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Height2);
                    break;
                case "CumulativeMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.CumulativeAuto);
                    break;
            }
            // Reached with null when no case matches or the lookup finds nothing.
            if (properties == null)
                return;
            properties.ShowDialog();
        }
        /// <summary>
        /// Same lookup as OnMeasureRightClick, with two differences: the height keys are spelled as
        /// in OnMeasureHow1Click, and there is an added angle case.
        /// </summary>
        public static void OnMeasureHow1RightClick(IView activeView, String parentKey)
        {
            MeasureProperties properties = null;
            switch (parentKey)
            {
                case "SingleMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Single);
                    break;
                case "MultiMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.MultiAuto);
                    break;
                case "HeightMeasurement1":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Height1);
                    break;
                case "HeightMeasurement2":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Height2);
                    break;
                case "CumulativeMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.CumulativeAuto);
                    break;
                case "AngleMeasurement":
                    // Angle properties are also looked up under the BMeasure type, keyed by
                    // MeasureType.Angle.
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Angle);
                    break;
            }
            if (properties == null)
                return;
            properties.ShowDialog();
        }
        /// <summary>
        /// Looks up the Single, MultiAuto and CumulativeAuto properties, the same types used by the
        /// first group.
        /// </summary>
        public static void OnMeasureHow2RightClick(IView activeView, String parentKey)
        {
            MeasureProperties properties = null;
            switch (parentKey)
            {
                case "SingleMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.Single);
                    break;
                case "MultiMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.MultiAuto);
                    break;
                case "CumulativeMeasurement":
                    properties = (MeasureProperties) Application.BaseProps.FindBaseProperties(typeof(BMeasure), (int)MeasureType.CumulativeAuto);
                    break;
            }
            if (properties == null)
                return;
            properties.ShowDialog();
        }
        /// <summary>
        /// Has no effect for any key.
        /// </summary>
        public static void OnMeasureHow3RightClick(IView activeView, String parentKey)
        {
        }
    }
}
