/*
 * Runs a two-point drain tool: once both points are collected, it turns them into a drain line,
 * shows the drain dialog and, on OK, inserts the result into the terrain object's foil. The drain
 * properties are kept in one field across uses and exposed through Properties. With SUBTRACT as
 * combine mode, the drain itself is not inserted. Instead, its height points become separate
 * height point objects, inserted as one batch while views are disabled and terrain updates are
 * locked.
 */
using System.Text;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Collections ;
using Brivelin.CyCore.Cursors;
using  Brivelin.CyMath ;
using  Brivelin.CyAEC ;
using  Brivelin.CyAEC.Elements.Terrain ;
using Brivelin.CyMath.Geo2D;
using System.Windows.Forms;


namespace Brivelin.Plugins.Terrain
{
    /// <summary>
    /// Summary description for TerrainFormDrainToolLine.
    /// </summary>
    public class TerrainFormDrainToolLine : ToolNPoints
    {
        /// <summary>
        /// One properties object kept for the life of the tool, so each drawn drain starts from the
        /// last settings used.
        /// </summary>
        private TerrainFormDrainProperties drainProps;

        /// <summary>
        /// The base receives 2 as the point count, which is why TransferPoint reads exactly
        /// Points[0] and Points[1].
        /// </summary>
        public TerrainFormDrainToolLine(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, 2)
        {
            // With no cursor given, a drain cursor bound to this tool is used.
            if (cursor == null)
            {
                this.cursor = new TerrainFormDrainCursor(this);
            }

            // Stored properties for TerrainFormDrain are reused; if none exist or they are of
            // another type, the `as` cast yields null and new properties are filled from defaults.
            drainProps = Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(TerrainFormDrain), 0) as TerrainFormDrainProperties;
            if (drainProps == null)
            {
                drainProps = new TerrainFormDrainProperties();
                drainProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(drainProps, false));
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {

            Tool.Result res = base.TransferPoint(point);

            // Only a Success result from the base leads on to reading both points and showing the
            // dialog.
            if (res == Tool.Result.Success)
            {
                drainProps.Line = new Line2(new Vector2(Points[0]), new Vector2(Points[1]));
                // EditInDialog stays true only while the dialog is open; it is cleared once the
                // user confirms with OK.
                drainProps.EditInDialog = true;

                TerrainFormDrain drain = new TerrainFormDrain(document, drainProps);

                if (drain.ShowDialog() == DialogResult.OK)
                {
                    drain.Props.EditInDialog = false;

                    // Every mode other than SUBTRACT inserts the drain as one object.
                    if (drain.CombineMode != BTerrain.TerrainOp.SUBTRACT)
                    {
                        BEnvironment env = AECManager.GetEnvironment(document);
                        document.Insert(drain, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertDrain"));
                    }
                    else
                    {
                        // Each drain height point becomes a TerrainFormHeightPoint with default
                        // properties at that position; if there are none, nothing is inserted.
                        BaseObjectCollList list = new BaseObjectCollList();
                        foreach (Vertex3 v in drain.HeightPoints)
                        {
                            TerrainFormHeightPointProperties hProps = new TerrainFormHeightPointProperties(v.Position);
                            hProps.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(hProps, false));
                            TerrainFormHeightPoint heightPoint = new TerrainFormHeightPoint(document, hProps);

                            list.Add(heightPoint);
                        }
                        if (list.Count > 0)
                        {
                            BEnvironment environment = AECManager.GetEnvironment(document);
                            // Views are re-enabled in the finally block only if this call disabled
                            // them, so an insert that throws still leaves the views enabled.
                            bool disableAllViewMans = document.DisableAllViewMans(ViewManEnableToggleFlags.Ui2D
                                                                                  | ViewManEnableToggleFlags.UiPerspective);
                            try
                            {
                                environment.Terrain.TerrainObject.LockUpdate();
                                document.Insert(list, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertDrain"));
                                environment.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally
                            {
                                if (disableAllViewMans)
                                {
                                    document.EnableAllViewMans(true);
                                }
                            }
                        }
                    }
                }
            }

            // The base result is returned unchanged, also when the dialog is cancelled.
            return res;
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Each get builds a new list holding the shared drainProps.
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(drainProps);
                return list;
            }
        }

    }
}
