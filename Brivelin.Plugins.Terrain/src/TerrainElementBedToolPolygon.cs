/*
 * Turns a clicked polygon outline into a terrain bed element and inserts it into the document.
 * Points are collected by the inherited ToolPolygon handling in closed polygon mode. Finish,
 * TransferPoint and OnKeyDown each call the base first; depending on the outcome they call
 * InsertBed. InsertBed assigns the current Poly to the shared properties, inserts the bed on the
 * terrain object's foil and empties the point list. The same properties instance is exposed
 * through Properties for editing.
 */
namespace Brivelin.Plugins.Terrain
{
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements.Terrain;
    using Brivelin.CyAEC.Model;
    using Brivelin.CyCore;
    using Brivelin.CyCore.Collections;
    using Brivelin.CyCore.Cursors;
    using Brivelin.CyCore.Tools;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyMath;
    using Brivelin.PrilaZo.Windows.Forms;

    public class TerrainElementBedToolPolygon : ToolPolygon
    {
        /// <summary>
        /// Holds the settings for every bed this tool inserts; it may be the instance registered in
        /// Application.BaseProps, so edits made through Properties land there.
        /// </summary>
        private TerrainElementBedProperties properties;
        public TerrainElementBedToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Poly)
        {
            if (cursor == null)
            {
                // A null cursor is replaced by the one CreateDefaultCursor builds.
                this.CreateDefaultCursor(true);
            }

            // Uses the registered bed properties at index 0; if none are registered, a fresh
            // instance loaded with its defaults is used instead.
            properties = (TerrainElementBedProperties)Application.BaseProps.FindBaseProperties(typeof(TerrainElementBed), 0);

            if (properties == null)
            {
                properties = new TerrainElementBedProperties(false);
                properties.ReadDefaults(new CyDialogDefaultsEventArgs(properties, false));
            }
        }
        private void InsertBed()
        {
            // Duplicate points are removed before the outline is handed to the properties.
            Poly.RemoveDuplicates();

            properties.Poly = Poly;
            TerrainElementBed bed = new TerrainElementBed(document, properties);
            BEnvironment env = AECManager.GetEnvironment(document);
            // The bed goes onto the terrain object's foil of the document's environment, not the
            // foil passed to the constructor, under a localized undo text.
            document.Insert(bed, env.Terrain.TerrainObject.Foil, ResourceHelper.GetString("strInsertBed"));

            // Emptying the points lets the next outline start from scratch while the tool stays
            // active.
            Poly.Points.Clear();
        }
        /// <summary>
        /// A finish that is not aborted inserts and reports Success only when the outline is a
        /// valid closed polygon (at least three points).
        /// </summary>
        public override Result Finish(bool aborted)
        {
            // The base Finish runs even when aborted; its result is returned unchanged unless a
            // bed is inserted here.
            var result = base.Finish(aborted);

            if (!aborted && Poly.IsValid)
            {
                InsertBed();
                // Success replaces whatever the base returned once the bed exists.
                return Result.Success;
            }

            return result;
        }

        protected override Result TransferPoint(Vector3 point)
        {
            var result = base.TransferPoint(point);

            // Only a Success from the base triggers insertion; every other result passes through
            // untouched.
            if (result == Result.Success)
            {
                InsertBed();
            }

            return result;
        }

        public override Result OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e, Brivelin.CyCore.IViewMapGeo viewMap)
        {
            var result = base.OnKeyDown(sender, e, viewMap);

            if (result == Result.Success)
            {
                InsertBed();
                // After the key press has produced a bed, the caller sees Nothing rather than
                // Success.
                return Result.Nothing;
            }

            return result;
        }

        public override BasePropertiesCollList Properties
        {
            get
            {
                BasePropertiesCollList baseProps;
                // A new list is built on each get, always holding just the one properties
                // instance.
                baseProps = new BasePropertiesCollList();
                baseProps.Add(properties);
                return baseProps;
            }
        }
    }
}
