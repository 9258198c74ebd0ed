/*
 * Describes a 3D line for display, with a normal and a selected color, an endless flag, an
 * optional reference plane, a stay-on-top flag and a width. The public constructors and Clone copy
 * the line, both colors and the plane into new objects, so a copy does not share them with its
 * source; ParentNode is not carried over. GetObjectData and the protected constructor write and
 * read the same named entries, where ReferencePlane is stored only when set and Width may be
 * absent.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Floating87;

namespace Brivelin.CyVisu.Public {
	/// <summary>
	/// a line with RGB color values
	/// </summary>
	[Serializable]
	public class ColoredLine3: ICloneable
	{
		/// <summary>
		/// copy constructor
		/// </summary>
		public ColoredLine3( ColoredLine3 l2 ) {
			// A null source throws before any field is set.
			if (l2 == null) { throw new BaseArgumentNullException("l2", "trying to initialize a 'ColoredLine3' object"); }
			_line = new CyMath.Geo3D.Line3(l2.Line);
			_endless = l2.Endless;
			_color = new Color4(l2.Color);
			_selectedColor = new Color4(l2.SelectedColor);
			_selected = l2.Selected;
			// A null plane stays null; otherwise a new Plane is built from it.
			_referencePlane = (l2.ReferencePlane != null) ? new Plane(l2.ReferencePlane) : null;
			_stayOnTop = l2._stayOnTop;
			_width = l2._width;
		}

		/// <summary>
		/// line
		/// </summary>
		public CyMath.Geo3D.Line3 Line {
			get { return _line; }
			set { _line=value; }
		}
		private CyMath.Geo3D.Line3 _line;

		public Boolean Endless {
			get { return _endless; }
			set { _endless=value; }
		}
		private Boolean _endless;
		/// <summary>
		/// Color value
		/// </summary>
		public Color4 Color {
			get { return _color; }
			set { _color=value; }
		}
		private Color4 _color;

		/// <summary>
		/// if true the line will be drawn with <c>SelectedColor</c>,
		/// <c>Color</c> else.
		/// </summary>
		public Boolean Selected {
			get { return _selected; }
			set { _selected=value; }
		}

		private Boolean _selected;
		/// <summary>
		/// the color used while this Selected = <c>true</c>
		/// </summary>
		public Color4 SelectedColor {
			get { return _selectedColor; }
			set { _selectedColor=value; }
		}
		private Color4 _selectedColor;

		public ISceneNode ParentNode {
			get { return _parentNode; }
			set { _parentNode=value; }
		}

		private ISceneNode _parentNode;

		public Plane ReferencePlane {
			get { return _referencePlane; }
			set { _referencePlane=value; }
		}
		private Plane _referencePlane;

		public Boolean StayOnTop {
			get { return _stayOnTop; }
			set { _stayOnTop=value; }
		}
		private Boolean _stayOnTop;

		public Single Width {
			get { return _width; }
			set { _width=value; }
		}
		/// <summary>
		/// Starts at 1. Neither the default nor the parameterized constructor sets it, so they keep
		/// 1, as does deserialized data that has no Width entry.
		/// </summary>
		private Single _width = 1;

		public ColoredLine3() {
			_line = new CyMath.Geo3D.Line3();
			_endless = false;
			// Default colors are green (0,1,0) for normal drawing and yellow (1,1,0) while
			// selected.
			_color = new Color4(0d, 1d, 0d);
			_selectedColor = new Color4(1d, 1d, 0d);
			_selected = false;
			_referencePlane = null;
			_stayOnTop = false;
		}

		/// <summary>
		/// srcLine, srcColor and selColor must not be null, while referencePlane may be null.
		/// </summary>
		public ColoredLine3( CyMath.Geo3D.Line3 srcLine, Boolean endless, Color4 srcColor, Color4 selColor, Boolean selected, Plane referencePlane, Boolean stayOnTop ) {
			if (srcLine == null) { throw new BaseArgumentNullException("srcLine", "trying to initialize a 'ColoredLine3' object"); }
			if (srcColor == null) { throw new BaseArgumentNullException("srcColor", "trying to initialize a 'ColoredLine3' object"); }
			if (selColor == null) { throw new BaseArgumentNullException("selColor", "trying to initialize a 'ColoredLine3' object"); }
			_line = new CyMath.Geo3D.Line3(srcLine);
			_endless = endless;
			_color = new Color4(srcColor);
			_selectedColor = new Color4(selColor);
			_selected = selected;
			_referencePlane = (referencePlane != null) ? new Plane(referencePlane) : null;
			_stayOnTop = stayOnTop;
		}

		protected ColoredLine3( SerializationInfo info, StreamingContext context ) {
			_line = (CyMath.Geo3D.Line3)info.GetValue("Line", typeof(CyMath.Geo3D.Line3));
			_endless = (Boolean)info.GetValue("Endless", typeof(Boolean));
			_color = (Color4)info.GetValue("Color", typeof(Color4));
			_selectedColor = (Color4)info.GetValue("SelectedColor", typeof(Color4));
			_selected = (Boolean)info.GetValue("Selected", typeof(Boolean));
			// The presence of a ReferencePlane entry decides whether it is read at all. When it is
			// absent, the plane is null.
			Boolean f = false;
			// SerializationInfo.GetValue throws for a missing name, so the entries are scanned
			// first. Data written while the plane was null has no such entry.
			foreach (SerializationEntry e in info) { if (e.Name == "ReferencePlane") { f = true; } }
			_referencePlane = f ? (Plane)info.GetValue("ReferencePlane", typeof(Plane)) : null;
			_stayOnTop = (Boolean)info.GetValue("StayOnTop", typeof(Boolean));
			// When GetValue throws here, the exception is swallowed and the width keeps its
			// initial value of 1.
			try { // Exception raised if missing
				_width = (Single)info.GetValue("Width", typeof(Single));
			}
			catch { }
		}

		#region ICloneable Members
		public object Clone() {
			// Goes through the copy constructor, so the clone has its own line, colors and plane.
			return new ColoredLine3(this);
		}
		#endregion

		#region ISerializable Members
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context ) {
			info.AddValue("Line", _line);
			info.AddValue("Endless", _endless);
			info.AddValue("Color", _color);
			info.AddValue("SelectedColor", _selectedColor);
			info.AddValue("Selected", _selected);
			// Skipped when null. The deserialization constructor detects this by the missing
			// entry.
			if (_referencePlane != null) { info.AddValue("ReferencePlane", _referencePlane); }
			info.AddValue("StayOnTop", _stayOnTop);
			info.AddValue("Width", _width);
		}
		#endregion

	}
}
