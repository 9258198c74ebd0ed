/*
 * Runs a polygon tool that collects an open poly curve and turns it into a terrain form height
 * line. Finishing happens in three ways: a non-aborted Finish, a transferred point that the base
 * reports as Finish, or a key press that the base reports as Finish. Each of these calls
 * InsertLine and then returns NewPoly. InsertLine copies the drawn points into a properties object
 * that stays alive between insertions, so its point list must be emptied after every attempt.
 */
using System.Collections.Generic;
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
    public class TerrainFormHeightLineToolPolygon : ToolPolygon
    {
        TerrainFormHeightLineProperties m_FormHeightLineProps;

        public TerrainFormHeightLineToolPolygon(Document doc, BFoil foil,
            string undoText, Cursor cursor, Tool.ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.OpenPolyCurve)
        {
            // With no cursor given, the tool falls back to a CursorCatmullRoomSpline bound to
            // itself.
            if (cursor == null)
            {
                this.cursor = new CursorCatmullRoomSpline(this);
            }

            // Reuses properties already registered for TerrainFormHeightLine under index 0. If
            // there are none, it creates an empty set and fills it from the stored defaults.
            m_FormHeightLineProps = (TerrainFormHeightLineProperties)Application.BaseProps.FindBaseProperties(
                    typeof(TerrainFormHeightLine), 0);
            if (m_FormHeightLineProps == null)
            {
                m_FormHeightLineProps = new TerrainFormHeightLineProperties(new Vector3List());
                m_FormHeightLineProps.ReadDefaults(new CyDialogDefaultsEventArgs(m_FormHeightLineProps, false));
            }
        }

        void InsertLine()
        {
            // Remove duplicate points
            this.Poly.RemoveDuplicates();
            // AddRange appends, so this relies on Points having been cleared by the previous call.
            m_FormHeightLineProps.Points.AddRange(this.Poly.Points);

            TerrainFormHeightLine fhl = new TerrainFormHeightLine(this.document, m_FormHeightLineProps);

            if (fhl.ShowDialog() == DialogResult.OK)
            {
                BEnvironment env = AECManager.GetEnvironment(document);
                // The line goes into the foil of the environment's terrain object, not into the
                // tool's own foil.
                document.Insert(fhl, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertHill"));
                // The drawn polygon is cleared only on OK, so after a cancel the user's points
                // remain.
                this.Poly.Points.Clear();
            }
            // Always clear points after insertion ... this is important for next insertion of this command
            m_FormHeightLineProps.Points.Clear();
        }

        public override Result Finish(bool aborted)
        {
            // The base Finish always runs first, even when the tool is aborted.
            Result result = base.Finish(aborted);

            if (!aborted)
            {
                InsertLine();
                return Result.NewPoly;
            }
            else
            {
                return result;
            }
        }

        protected override Result TransferPoint(Vector3 point)
        {
            // The base decides whether this point completes the polygon.
            Result result = base.TransferPoint(point);

            if (result == Result.Finish)
            {
                InsertLine();
                return Result.NewPoly;
            }
            else
            {
                return result;
            }
        }

        public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
        {
            Result result = base.OnKeyDown(sender, e, viewMap);
            if (result == Result.Finish)
            {
                InsertLine();
                return Result.NewPoly;
            }
            else
            {
                return result;
            }
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                // Each read builds a new list around the same shared properties object.
                BasePropertiesCollList coll = new BasePropertiesCollList();
                coll.Add(m_FormHeightLineProps);
                return coll;
            }
        }
    }
}
