/*
 * Implements a one-point tool that places a terrain form height point and a height label for it.
 * When the base TransferPoint reports Finish, the picked x and y go into a properties object that
 * stays alive between insertions. The tool then builds the element, applies the default
 * height-point text settings and shows its dialog. On OK, the elevation is formatted as the label
 * text, and both the element and a BHeightPointText label are inserted. Afterwards x and y are
 * reset to zero, while z keeps its last value, and NewPoly is returned.
 */
using System.Text;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Text;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Terrain;
using Brivelin.CyAEC.Model;

using Cursor = Brivelin.CyCore.Cursors.Cursor;
using Application = Brivelin.CyCore.Application;

namespace Brivelin.Plugins.Terrain
{
    public class TerrainFormHeightPointToolPoint : ToolOnePoint
    {
        readonly TerrainFormHeightPointProperties m_FormHeightPointProps;

        public TerrainFormHeightPointToolPoint(Document doc, BFoil foil,
            string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode)

        {
            // Reuses properties already registered for TerrainFormHeightPoint under index 0, or
            // else builds a zero point with the stored defaults.
            m_FormHeightPointProps = (TerrainFormHeightPointProperties)Application.BaseProps.FindBaseProperties(
                    typeof(TerrainFormHeightPoint), 0);
            if (m_FormHeightPointProps == null)
            {
                m_FormHeightPointProps = new TerrainFormHeightPointProperties(new Vector3());
                m_FormHeightPointProps.ReadDefaults(new CyDialogDefaultsEventArgs(m_FormHeightPointProps, false));
            }
        }

        protected override Tool.Result TransferPoint(Vector3 point)
        {
            Tool.Result result = base.TransferPoint(point);

            // Other results, such as an unfinished pick, pass through unchanged.
            if (result == Tool.Result.Finish)
            {
                // Insert into the terrain AEC object of the document

                m_FormHeightPointProps.Point.x = point.x;
                m_FormHeightPointProps.Point.y = point.y;

                TerrainFormHeightPoint fhp = new TerrainFormHeightPoint(this.document, m_FormHeightPointProps);

                // The default text settings for BHeightPointText are loaded and copied onto the
                // element before the dialog opens.
                TextProperties hpText = new TextProperties(typeof(BHeightPointText), 0);
                hpText.ReadDefaults(new CyDialogDefaultsEventArgs(hpText, false));

                hpText.CopyValuesTo(fhp.Props.TextProps);

                if (fhp.ShowDialog() == DialogResult.OK)
                {
                    // If a suitable text was chocen in the search command the used text format is
                    // only shown on the form height point, but not in the label editor
                    Brivelin.PrilaZo.Unit unit = GlobalConfig.Units[1];
                    TerrainFormHeightPointProperties props = fhp.Props;
                    // If no unit is configured at index 1, the fallback gives two decimals plus
                    // metres. For example, z = 12.5 becomes "12.50 m".
                    fhp.Props.TextProps.Text = unit != null ? unit.FormatValue(props.Point.z, true) : 
                                               string.Format("{0:F2} m", props.Point.z);

                    // Create the frame around the text
                    BHeightPointText hpt = new BHeightPointText(Document, fhp, currentViewMap.View, fhp.Props.TextProps);

                    BEnvironment env = AECManager.GetEnvironment(document);
                    // The point goes into the terrain object's foil, with the same undo text as
                    // the height line.
                    document.Insert(fhp, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));
                    // Copies the final text settings into the label after insertion. The label is
                    // then taken out of the view manager, rebuilt and inserted again.
                    fhp.Props.TextProps.CopyValuesTo(hpt.TextProps);
                    document.ViewManRemove(hpt, false);
                    hpt.RebuildText();
                    document.ViewManInsert(hpt, false);
                }
                // Always clear point after insertion ... this is important for next insertion of this command
                m_FormHeightPointProps.Point.x = 0.0;
                m_FormHeightPointProps.Point.y = 0.0;
                return Tool.Result.NewPoly;
            }
            return result;
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Each read builds a new list around the same shared properties object.
                BasePropertiesCollList coll = new BasePropertiesCollList();
                coll.Add(m_FormHeightPointProps);

                return coll;
            }
        }
    }
}
