/*
 * A horizontal rectangle tool that takes two corners, turns them into the plateau's rectangle and
 * opens the plateau dialog. If the dialog returns OK, it inserts the result into the terrain foil.
 * For the And combine mode it inserts height points built from the plateau's vertices; for any
 * other mode it inserts the plateau itself. One properties object is looked up or created in the
 * constructor. It is reused for every placement and is what Properties exposes.
 */
namespace Brivelin.Plugins.Terrain
{
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.CyMath.Collections;
    using Brivelin.CyMath.Geo2D;
    using System;

    public class TerrainFormPlateauToolRect : ToolRectangle
    {
        /// <summary>
        /// The base is asked for exactly 2 points forming a horizontal rectangle, so TransferPoint
        /// can index Points[0] and Points[1] once it reports Finished.
        /// </summary>
        public TerrainFormPlateauToolRect(Document doc, BFoil foil, string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode) : base(doc, foil, undoText, cursor, exclusiveMode, 2, ToolRectangle.RectType.HorizontalRect)
        {
            if (cursor == null)
            {
                base.CreateDefaultCursor(true);
            }

            // Shared base properties for the plateau type are reused when present, so values
            // edited earlier carry over. Otherwise a fresh instance is filled from its defaults.
            this.plateauProperties = (TerrainFormPlateauProperties) Application.BaseProps.FindBaseProperties(typeof(TerrainFormPlateau), 0);
            if (this.plateauProperties == null)
            {
                this.plateauProperties = new TerrainFormPlateauProperties();
                this.plateauProperties.ReadDefaults(new CyDialogDefaultsEventArgs(this.plateauProperties, false));
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // The base records the point first. The dialog work runs only once both corners exist,
            // and the base result is returned unchanged whether the dialog is accepted or
            // cancelled.
            Result result = base.TransferPoint(point);
            if (result == Result.Finished)
            {
                // The corners may be picked in any order, so they are normalised to the lower-left
                // corner plus positive size. For example, (5,8) and (2,3) give x=2, y=3, width=3,
                // height=5.
                double x = Math.Min(base.Points[0].x, base.Points[1].x);
                double y = Math.Min(base.Points[0].y, base.Points[1].y);
                double width = Math.Abs(base.Points[1].x - base.Points[0].x);
                double height = Math.Abs(base.Points[1].y - base.Points[0].y);
                this.plateauProperties.Rect = new Rect2(x, y, width, height);
                // The flag is set before the dialog opens and cleared on the accepted plateau
                // after OK.
                this.plateauProperties.EditInDialog = true;
                TerrainFormPlateau plateau = new TerrainFormPlateau(this.document, this.plateauProperties);
                if (plateau.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    plateau.Props.EditInDialog = false;
                    if (plateau.CombineMode != BTerrain.TerrainOp.And)
                    {
                        BEnvironment environment = AECManager.GetEnvironment(this.document);
                        this.document.Insert(plateau, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPlateau"));
                    }
                    else
                    {
                        // Each vertex of the plateau becomes a separate height point with its own
                        // default properties. The plateau object itself is not inserted in this
                        // branch.
                        BaseObjectCollList values = new BaseObjectCollList();
                        foreach (Vertex3 vertex in plateau.HeightPoints)
                        {
                            TerrainFormHeightPointProperties props = new TerrainFormHeightPointProperties(vertex.Position);
                            props.ReadDefaults(new CyDialogDefaultsEventArgs(props, false));
                            TerrainFormHeightPoint heightPoint = new TerrainFormHeightPoint(this.document, props);
                            values.Add(heightPoint);
                        }
                        // When the plateau yields no height points, nothing is inserted.
                        if (values.Count > 0)
                        {
                            BEnvironment environment = AECManager.GetEnvironment(this.document);
                            // The 3D editor and viewer managers are switched off for the bulk
                            // insert. They are switched back on in the finally block only if this
                            // call turned them off.
                            bool viewMansDisabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Editor3D | ViewManEnableToggleFlags.Viewer3D);
                            try
                            {
                                // Terrain updates are held back while all height points go in as
                                // one insert.
                                environment.Terrain.TerrainObject.LockUpdate();
                                this.document.Insert(values, environment.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertPlateau"));
                                environment.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally
                            {
                                if (viewMansDisabled)
                                {
                                    this.document.EnableAllViewMans(true);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Each read builds a new list holding the single shared properties object.
                BasePropertiesCollList list = new BasePropertiesCollList();
                list.Add(this.plateauProperties);
                return list;
            }
        }

        private TerrainFormPlateauProperties plateauProperties;
    }
}
