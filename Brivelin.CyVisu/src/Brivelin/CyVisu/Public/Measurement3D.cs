/*
 * Holds a measurement between two scene nodes, with their positions, a label, a scale factor,
 * selection state, color and text height. Clone builds a default instance and fills it through
 * CopyValuesFrom, and CopyValuesTo runs the same copy in the other direction.
 */
using System;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Floating87;

namespace Brivelin.CyVisu.Public {
	public class Measurement3D: ICloneable {
		public ISceneNode Node1;
		public ISceneNode Node2;
		public Vector3 Position1 = new Vector3();
		public Vector3 Position2 = new Vector3();
		public String Label = "m";
		public Double Factor = 1;
		/// <summary>
		/// if true, the text-line of the Measurement will be highlighted, i.e. different colors will be used.
		/// </summary>
		public Boolean Selected;
		private Color4 _color = new Color4(0d, 0.67, 0.82);
		public Color4 Color {
			get { return _color; }
			set { _color=value; }
		}
		private Int32 _textHeight = 36;
		public Int32 TextHeight {
			get { return _textHeight; }
			set { _textHeight=value; }
		}
		#region Konstruktoren

		public Measurement3D() {
		}

		#endregion Konstruktoren
		#region Funktionen

		public object Clone() {
			Measurement3D m = new Measurement3D();
			m.CopyValuesFrom(this);
			return m;
		}

		/// <summary>
		/// Nodes, label and color are assigned directly, while the positions are copied into this
		/// object's own Vector3 instances. A null source throws before anything changes.
		/// </summary>
		public void CopyValuesFrom( Measurement3D other ) {
			if (other == null) { throw new BaseArgumentNullException(); }
			Node1 = other.Node1;
			Node2 = other.Node2;
			Label = other.Label;
			Factor = other.Factor;
			Selected = other.Selected;
			Color = other.Color;
			TextHeight = other.TextHeight;
			Position1.CopyValuesFrom(other.Position1);
			Position2.CopyValuesFrom(other.Position2);
		}

		public void CopyValuesTo( Measurement3D other ) {
			if (other == null) { throw new BaseArgumentNullException(); }
			other.CopyValuesFrom(this);
		}
		#endregion Funktionen
	}
}
