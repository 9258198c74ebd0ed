using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using System.Text;

namespace Brivelin.CyCore.Quantities {
	/// <summary>
	/// Length result of the formula creator.
	/// </summary>
	public class LengthResult {
		private Poly3List polygons;
		private string formula;

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthResult"/> class based on the given polygon.
		/// </summary>
		/// <param name="polygon">The polygon.</param>
		public LengthResult(Poly3 polygon) {
			this.polygons = new Poly3List(1);
			this.polygons.Add((Poly3)polygon.Clone());
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LengthResult"/> class based on the given list of polygons.
		/// </summary>
		/// <param name="polygons">The list of polygons.</param>
		public LengthResult(Poly3List polygons) {
			this.polygons = polygons.Copy();
		}

		/// <summary>
		/// Gets the length polygons.
		/// </summary>
		/// <value>The length polygons.</value>
		public Poly3List Polygons {
			get {
				return this.polygons;
			}
		}

		/// <summary>
		/// Gets the length formula.
		/// </summary>
		/// <value>The length formula.</value>
		public string Formula {
			get {
				return this.formula;
			}
		}

		/// <summary>
		/// Writes each edge length joined by the Add symbol, across all polygons. For example, two
		/// triangles with Add "+" give six lengths joined by five "+". A null or empty list gives
		/// an empty string.
		/// </summary>
		internal void CreateFormula(FormulaCreatorSettings settings) {
			if (this.polygons == null || this.polygons.Count < 1) {
				this.formula = string.Empty;
				return;
			}

			StringBuilder result = new StringBuilder();
			// One Line3 is reused by GetEdge for every edge instead of allocating one per edge.
			Line3 line = new Line3();
			for (int i = 0; i < this.polygons.Count; i++) {
				Poly3 curPolygon = this.polygons[i];
				for (int k = 0; k < curPolygon.EdgeCount; k++) {
					curPolygon.GetEdge(k, line);
					// The raw double is written with the current culture's default formatting,
					// without the unit formatting used for volumes.
					result.AppendFormat("{0}", line.Length);
					if (k < curPolygon.EdgeCount - 1) {
						result.AppendFormat(" {0} ", settings.Add);
					}
				}
				if (i < this.polygons.Count - 1) {
					result.AppendFormat(" {0} ", settings.Add);
				}
			}

			this.formula = result.ToString();
		}
	}
}
