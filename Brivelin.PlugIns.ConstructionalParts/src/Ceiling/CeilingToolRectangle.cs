/*
 * Draws a rectangular ceiling from two clicked opposite corners. It fetches or creates the ceiling
 * base properties in the same way as the polygon tool. When the second point completes the
 * rectangle, it inserts a BaseCeiling with a closed four-point outline and resets the points for
 * the next rectangle.
 */
using System;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Ceiling;
using Brivelin.CyAEC.Elements.Layer;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.ConstructionalParts.Ceiling {
	public class CeilingToolRectangle : ToolRectangle {
		public CeilingToolRectangle(Document doc, BFoil foil, string undoText, Cursor cursor,
				ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, 2, ToolRectangle.RectType.Surface) {
			this.properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseCeiling), 0);
			if (this.properties.Count == 0) {
				Logging.Log(this, "CeilingToolRectangle", "No base properties registered!", LoggingType.Warning);
				this.properties.Add(new BaseCeilingProperties(true));
				this.properties.Add(new BaseLayoutProperties(typeof(BaseCeiling), 0, true));
			}
			AECProperties aecProps;
			foreach (BaseProperties props in this.properties) {
				aecProps = props as AECProperties;
				aecProps.Materials.InstantiateVisuMaterials(true);
			}
			if (cursor == null)
				CreateDefaultCursor(true);
		}

		#region public properties
		public override BasePropertiesCollList Properties {
			get { return properties; }
		}
		#endregion

		#region public methods
		/// <summary>
		/// After the second point, the ceiling is inserted, then both Points and Count are reset,
		/// so the next click starts a new rectangle.
		/// </summary>
		protected override Result TransferPoint(Vector3 point) {
			Result result = base.TransferPoint(point);

			if (result == Result.Finished) {
				InsertElement();
				this.Points.Clear();
				this.Count = 0;
				return Result.None;
			}
			return result;
		}
		#endregion

		#region private methods
		private void InsertElement() {
			// View managers are disabled during the insert and re-enabled only if this call
			// disabled them; a failed insert is logged and not rethrown.
			bool enabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Suppress2DObjectViewMan);
			try {
				// Builds the four corners in order around the rectangle, for example corners (0,0)
				// and (4,3) give (0,0), (4,0), (4,3), (0,3); the direction of travel depends on
				// which corner was clicked first.
				Poly2 poly = new Poly2();
				poly.Closed = true;
				poly.Points.Add(new Vector2(this.Points[0]));
				poly.Points.Add(new Vector2(this.Points[1].x, this.Points[0].y));
				poly.Points.Add(new Vector2(this.Points[1]));
				poly.Points.Add(new Vector2(this.Points[0].x, this.Points[1].y));
				BaseCeiling ceiling = new BaseCeiling(document, foil, poly, null, this.properties);
				document.Insert(ceiling, foil, undoText);
			}
			catch (Exception ex) {
				Logging.Log(this, ex);
			}
			finally {
				if (enabled)
					document.EnableAllViewMans(true);
			}
		}
		#endregion

		#region instance fields
		private readonly BasePropertiesCollList properties;
		#endregion
	}
}
