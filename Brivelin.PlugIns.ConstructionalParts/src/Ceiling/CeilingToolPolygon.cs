/*
 * Draws ceilings as polygons. The constructor fetches the registered ceiling base properties, adds
 * default ceiling and layout properties when none are registered, and instantiates visual
 * materials for each set. Drawing can finish through Finish, a transferred point or a key press.
 * Each time, the drawn points become a closed Poly2, a BaseCeiling is built from it with the
 * shared properties, and the ceiling is inserted into the document under the undo text. The point
 * list is then cleared and Result.None is returned instead of Finished.
 */
using System;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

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
	public class CeilingToolPolygon : ToolPolygon {
		public CeilingToolPolygon(Document doc, BFoil foil, string undoText, Cursor cursor,
				ExclusiveMode exclusiveMode)
            : base(doc, foil, undoText, cursor, exclusiveMode, ToolPolygon.PolyType.Surface) {
			// The same properties list is passed to every ceiling this tool creates.
			this.properties = Application.BaseProps.FindBasePropertiesList(typeof(BaseCeiling), 0);
			if (this.properties.Count == 0) {
				Logging.Log(this, "CeilingToolPolygon", "No base properties registered!", LoggingType.Warning);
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
		/// A finish that is not aborted inserts the polygon drawn so far; an aborted finish returns
		/// the base result unchanged.
		/// </summary>
		public override Result Finish(bool aborted) {
			Result result = base.Finish(aborted);

			if (!aborted) {
				InsertElement();
				Poly.Points.Clear();
				return Result.None;
			}
			return result;
		}

		protected override Result TransferPoint(Vector3 point) {
			Result result = base.TransferPoint(point);

			if (result == Result.Finished) {
				// Duplicate points are removed only on this path, before the ceiling is built.
				Poly.RemoveDuplicates();
				InsertElement();
				Poly.Points.Clear();
				return Result.None;
			}
			return result;
		}

		public override Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap) {
			Result result = base.OnKeyDown(sender, e, viewMap);

			if (result == Result.Finished) {
				InsertElement();
				Poly.Points.Clear();
				return Result.None;
			}
			return result;
		}
		#endregion

		#region private methods
		/// <summary>
		/// View managers are disabled during the insert and re-enabled only if this call disabled
		/// them. Exceptions are logged and not rethrown, so the caller still clears the points.
		/// </summary>
		private void InsertElement() {
			bool enabled = document.DisableAllViewMans(ViewManEnableToggleFlags.Suppress2DObjectViewMan);
			try {
				Poly2 poly = new Poly2(Poly);
				// Closing the outline joins the last drawn point back to the first.
				poly.Closed = true;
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
