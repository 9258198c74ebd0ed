/*
 * Provides a two-point terrain tool that, once both points are placed, builds a bank along the
 * line between them and opens its dialog. When the dialog returns OK, it inserts the bank into the
 * terrain object's foil. If the combine mode is CombineMap, it inserts one height point object per
 * bank height point instead. The bank properties are resolved once in the constructor and the same
 * instance is reused for every placement and returned by Properties.
 */
using System.Text;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.Plugins.Terrain
{
    public class TerrainFormBankToolLine: ToolNPoints
    {
        /// <summary>
        /// The trailing 2 is passed to ToolNPoints, and the Finish branch later reads Points[0] and
        /// Points[1].
        /// </summary>
        public TerrainFormBankToolLine(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode):
        base(doc, foil, undoText, cursor, exclusiveMode, 2)
        {
            // With no cursor supplied, a TerrainFormBankCursor bound to this tool is used.
            if (cursor == null)
                this.cursor = new TerrainFormBankCursor(this);

            this.bankProperties = (TerrainFormBankProperties)Application.BaseProps.FindBaseProperties(typeof(Brivelin.CyAEC.Elements.Terrain.TerrainFormBank), 0);
            // If the application holds no base properties for TerrainFormBank, a new instance is
            // filled from stored defaults instead.
            if (this.bankProperties == null)
            {
                this.bankProperties = new TerrainFormBankProperties();
                this.bankProperties.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(this.bankProperties, false));
            }
        }

        #region Handle points
        protected override Result TransferPoint(Vector3 point)
        {
            // The base class does the point collection, and this method's result is returned
            // unchanged, so the bank work only adds a side effect on Result.Finish.
            Result res = base.TransferPoint(point);

            // All points are in and world consistent do some work here
            if (res == Result.Finish)
            {
                this.bankProperties.Line = new Line2(new Vector2(Points[0]), new Vector2(Points[1]));
                // EditInDialog is set before the dialog is shown and cleared only when the user
                // confirms with OK.
                this.bankProperties.EditInDialog = true;
                TerrainFormBank bank = new TerrainFormBank(this.document, this.bankProperties);
                System.Windows.Forms.DialogResult dialogResult = bank.ShowDialog();
                if (dialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    bank.Props.EditInDialog = false;

                    // In CombineMap mode the bank object itself is never inserted; only its height
                    // points become terrain objects.
                    if (bank.CombineMode != BTerrain.TerrainOp.CombineMap)
                    {
                        BEnvironment env = AECManager.GetEnvironment(this.document);

                        this.document.Insert(bank, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBank"));
                    }
                    else
                    {
                        BaseObjectCollList list = new BaseObjectCollList();

                        Vertex3List hps = bank.HeightPoints;
                        foreach (Vertex3 v3 in hps)
                        {
                            // Each height point gets its own properties at the vertex position,
                            // filled from defaults.
                            TerrainFormHeightPointProperties props = new TerrainFormHeightPointProperties(v3.Position);
                            props.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(props, false));
                            TerrainFormHeightPoint hp = new TerrainFormHeightPoint(this.document, props);
                            list.Add(hp);
                        }

                        // If there are no height points, nothing is inserted and the views are
                        // left untouched.
                        if (list.Count > 0)
                        {
                            BEnvironment env = AECManager.GetEnvironment(this.document);

                            // Here disabled records whether this call actually turned the views
                            // off, so the finally block only re-enables them in that case.
                            bool disabled = this.document.DisableAllViewMans(ViewManEnableToggleFlags.Wfs);

                            try
                            {
                                // The terrain object is locked for the whole batch insert and
                                // unlocked after it.
                                env.Terrain.TerrainObject.LockUpdate();

                                this.document.Insert(list, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBank"));

                                env.Terrain.TerrainObject.UnlockUpdate();
                            }
                            finally
                            {
                                if (disabled)
                                    this.document.EnableAllViewMans(true);
                            }
                        }
                    }
                }
            }

            return res;
        }
        #endregion

        #region BTool implementation
        public override BasePropertiesCollList Properties
        {
            get
            {
                // A new single-item list wrapping the shared bankProperties is built on every get.
                BasePropertiesCollList ret = new BasePropertiesCollList();

                ret.Add(this.bankProperties);

                return ret;
            }
        }
        #endregion
        private TerrainFormBankProperties bankProperties;
    }
}
