/*
 * Builds a roof shape from an outline, lets the user edit it in its dialog and, on OK, inserts the
 * finished roof. A plugin check event chooses between the extended and the plain shape type.
 * Listeners on BeforeRoofInserted see the shape before the dialog opens. After OK, the dialog's
 * settings are copied into the shape's roof buffer, and that buffer becomes the inserted object.
 * Any exception is logged and swallowed, and view managers disabled during insertion are enabled
 * again in finally.
 */
namespace Brivelin.PlugIns.RoofConstruction
{
    using System;
    using System.Windows.Forms;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyMath.Geo3D;
    using Brivelin.PrilaZo;
    using FenviVan.MelvaTix;
    using FenviVan.MelvaTix.Elements.Roof;

    /// <summary>
    /// Has only static members, and the private constructor keeps it from being instantiated.
    /// </summary>
    public sealed class RoofToolUtil
    {
        /// <summary>
        /// A public static delegate field, raised with the new shape as sender and null event args
        /// before the dialog is shown.
        /// </summary>
        public static EventHandler BeforeRoofInserted;

        private RoofToolUtil()
        {
        }

        public static void CreateAndInsertRoof(Brivelin.CyCore.Document doc, BFoil foil, string undoText, Poly3 roofPoly, RoofShapeProperties defaultProperties)
        {
            // Set only when DisableAllViewMans reports that it disabled them, so finally
            // re-enables them only in that case.
            bool disabled = false;
            try
            {
                BStory storyFromFoil = AECManager.GetStoryFromFoil(doc, foil);
                BaseRoofShape shape = null;
                // A probe event: any handler that sets returnedData to a non-null value selects
                // BaseRoofShapeEx; otherwise the plain BaseRoofShape is built.
                FenviVan.MelvaTix.AECEventArgs e = new FenviVan.MelvaTix.AECEventArgs(null, eAECEventArgsDescription.CheckRoofConsExPlugin);
                AECEvents.FireOnInsertBaseObject("CreateAndInsertRoof.CheckRoofConsExPlugin", e);
                if (e.returnedData != null)
                {
                    shape = new BaseRoofShapeEx(doc, storyFromFoil, roofPoly, defaultProperties);
                }
                else
                {
                    shape = new BaseRoofShape(doc, storyFromFoil, roofPoly, defaultProperties);
                }
                if (BeforeRoofInserted != null)
                {
                    BeforeRoofInserted(shape, null);
                }
                // The dialog is modal and owned by the MDI window. Any result other than OK
                // disposes the shape and inserts nothing.
                if (DialogResult.OK == shape.ShowDialog(Brivelin.CyCore.Application.MDIWindow))
                {
                    disabled = doc.DisableAllViewMans(ViewManEnableToggleFlags.BaseCommands);
                    // Writes the chosen materials back into the caller's defaults, so the tools
                    // reuse them next time.
                    defaultProperties.Materials.CopyValuesFrom(shape.RoofProps.Materials);
                    // The dialog edits shape.RoofProps and ShapeProps, but the buffer is what gets
                    // inserted. These settings must therefore be copied into it before the swap
                    // below.
                    shape.ShapeProps.TheRoofBuffer.RoofProps.Materials.CopyValuesFrom(shape.RoofProps.Materials);
                    shape.ShapeProps.TheRoofBuffer.RoofProps.TextureTransformList.CopyValuesFrom(shape.RoofProps.TextureTransformList);
                    shape.ShapeProps.TheRoofBuffer.RoofProps.DefaultRafterDivideType = shape.RoofProps.DefaultRafterDivideType;
                    shape.RoofProps.DefaultCrease.CopyValuesTo(shape.ShapeProps.TheRoofBuffer.RoofProps.DefaultCrease);
                    shape.ShapeProps.TheRoofBuffer.ShapeProps.IsHallConstruction = shape.ShapeProps.IsHallConstruction;
                    // From here on, shape refers to the buffer, not the edited dialog shape.
                    shape = shape.ShapeProps.TheRoofBuffer;
                    shape.UpdateVisuMaterials();
                    // The inserted roof keeps no buffer of its own.
                    shape.ShapeProps.TheRoofBuffer = null;
                    shape.Document = doc;
                    shape.RebuildSurfaces(true);
                    AECEvents.FireOnInsertBaseObject(shape, new FenviVan.MelvaTix.AECEventArgs(null, eAECEventArgsDescription.InsertBaseObject));
                    shape.ConstructSolidGeometryEx(true, true);
                    // The story is null when the foil has none; the roof is then only inserted
                    // into the document.
                    if (storyFromFoil != null)
                    {
                        storyFromFoil.AddRoof(shape);
                    }
                    doc.Insert(shape, foil, undoText);
                }
                else
                {
                    shape.Dispose();
                }
            }
            catch (Exception exception)
            {
                // Failures are logged and not rethrown, so callers always see a normal return.
                Logging.Log(null, exception);
            }
            finally
            {
                if (disabled)
                {
                    doc.EnableAllViewMans(true);
                }
            }
        }
    }
}
