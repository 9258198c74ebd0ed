/*
 * A two-point rectangle tool that turns a dragged rectangle into a terrain hollow. Once both
 * corners are picked, it opens the hollow dialog preloaded with that rectangle. On OK, it either
 * inserts the hollow into the terrain's foil or, when the combine mode is SELECT, inserts one
 * height point per height point of the hollow. One properties object is found or created in the
 * constructor, reused by every hollow this tool makes, and exposed through Properties.
 */
namespace Brivelin.Plugins.Terrain {
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Geo2D;
    using System;
    using DialogResult = System.Windows.Forms.DialogResult;

    public class TerrainFormHollowToolRect : ToolRectangle {
        private TerrainFormHollowProperties hollowProperties;

        public TerrainFormHollowToolRect(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, 2, RectType.Normal) {
            if (cursor == null) {
                base.CreateDefaultCursor(true);
            }
            // Reuses the registered hollow properties so earlier settings carry into each new
            // hollow; a fresh instance read from defaults is made only when none is registered.
            this.hollowProperties = (TerrainFormHollowProperties) Application.BaseProps.FindBaseProperties(typeof(TerrainFormHollow), 0);
            if (this.hollowProperties == null) {
                this.hollowProperties = new TerrainFormHollowProperties();
                this.hollowProperties.ReadDefaults(new CyDialogDefaultsEventArgs(this.hollowProperties, false));
            }
        }

        /// <summary>
        /// Only when the base reports EndTool, with both points collected, is the rectangle built
        /// and the dialog shown; the base result is returned unchanged in every case.
        /// </summary>
        protected override Result TransferPoint(Vector3 point) {
            Result result = base.TransferPoint(point);
            if (result == Result.EndTool) {
                // Uses the lower corner and absolute extents so the rectangle is valid whichever
                // way the user drags, e.g. points (5,8) and (2,3) give x=2, y=3, width 3, height
                // 5.
                double x = Math.Min(base.Points[0].x, base.Points[1].x);
                double y = Math.Min(base.Points[0].y, base.Points[1].y);
                double width = Math.Abs(base.Points[1].x - base.Points[0].x);
                double height = Math.Abs(base.Points[1].y - base.Points[0].y);
                this.hollowProperties.Rect = new Rect2(x, y, width, height);
                this.hollowProperties.EditInDialog = true;
                TerrainFormHollow replacee = new TerrainFormHollow(this.document, this.hollowProperties);
                if (replacee.ShowDialog() == DialogResult.OK) {
                    // EditInDialog is set only for the dialog session and reset before insertion.
                    replacee.Props.EditInDialog = false;
                    if (replacee.CombineMode != BTerrain.TerrainOp.SELECT) {
                        BEnvironment environment = AECManager.GetEnvironment(this.document);
                        this.document.Insert(replacee, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHollow"));
                    } else {
                        // In SELECT mode the hollow itself is not inserted; each of its height
                        // points becomes a separate height point object with default properties.
                        BaseObjectCollList objList = new BaseObjectCollList();
                        foreach (Vertex3 vertex in replacee.HeightPoints) {
                            TerrainFormHeightPointProperties props = new TerrainFormHeightPointProperties(vertex.Position);
                            props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
                            TerrainFormHeightPoint heightPoint = new TerrainFormHeightPoint(this.document, props);
                            objList.Add(heightPoint);
                        }
                        // Nothing is inserted when the hollow yields no height points.
                        if (objList.Count > 0) {
                            BEnvironment environment = AECManager.GetEnvironment(this.document);
                            // Terrain updates are locked around the batch insert, and view
                            // managers are re-enabled in finally only if this call disabled them.
                            bool viewMansDisabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Area | ViewManEnableToggleFlags.AnalyticalSelectMode);
                            try {
                                environment.Terrain.TerrainObject.LockUpdate();
                                this.document.Insert(objList, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHollow"));
                                environment.Terrain.TerrainObject.UnlockUpdate();
                            } finally {
                                if (viewMansDisabled) {
                                    this.document.EnableAllViewMans(true);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call holding the single shared properties instance.
        /// </summary>
        public override BasePropertiesCollList Properties {
            get {
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(this.hollowProperties);
                return list;
            }
        }
    }
}
