using System;
using System.Collections.Generic;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
	/// <summary>
	/// The plane a construction part gives its outlines in: the construction's own plane (x
	/// across, y up), laid flat.
	/// </summary>
	public enum PlaneType
	{
		XY,
		Horz
	}

	/// <summary>
	/// What frames and casements share: a name, a profile, the bars (elements) inside them and
	/// the shape of their outer contour.
	/// </summary>
	[Serializable]
	public abstract class FrameBase : ICloneable
	{
		[NonSerialized]
		private Construction parent;
		private string name = string.Empty;
		private Profile profile;
		private readonly ElementList elements = new ElementList();
		private Shape2 shape;

		protected FrameBase(Construction parent, Shape2 shape)
		{
			this.parent = parent;
			this.shape = shape;
			profile = parent != null ? parent.DefaultFrameProfile : new Profile(string.Empty);
		}

		protected FrameBase(FrameBase source)
		{
			parent = source.parent;
			shape = (Shape2)source.shape.Clone();
			CopyValuesFrom(source);
		}

		public Construction Parent
		{
			get { return parent; }
		}

		public string Name
		{
			get { return name; }
			set { name = value ?? string.Empty; }
		}

		public Profile Profile
		{
			get { return profile; }
		}

		public ElementList Elements
		{
			get { return elements; }
		}

		/// <summary>
		/// The outer contour, computed by <see cref="Construction.ComputeGeometry"/>.
		/// </summary>
		public Shape2 Shape
		{
			get { return shape; }
			protected set { shape = value; }
		}

		/// <summary>
		/// Gives the part the construction's profile of this size, adding one when there is none.
		/// </summary>
		public void SetProfile(double width, double depth)
		{
			profile = Construction.GetProfile(parent, width, depth);
		}

		public void SetProfile(Profile profile)
		{
			if (profile != null)
				this.profile = profile;
		}

		/// <summary>
		/// The contour of the opening inside the profile.
		/// </summary>
		public Poly2 CreateInnerContour()
		{
			if (shape.IsEmpty)
				return new Poly2();
			return shape.CreateInflatedContour(-profile.Width);
		}

		/// <summary>
		/// The outlines of the profile's pieces, one mitred piece along each side of the contour,
		/// in the plane of the construction; the opening inside stays free. A contour whose inner
		/// contour does not match it side by side gives its outer and inner contour.
		/// </summary>
		public Poly3List CreateSolidOutlines(PlaneType plane)
		{
			Poly3List outlines = new Poly3List();
			if (shape.IsEmpty)
				return outlines;
			Poly2 outer = shape.Contour;
			Poly2 inner = CreateInnerContour();
			if (!inner.IsValid || inner.Points.Count != outer.Points.Count)
			{
				outlines.Add(new Poly3(outer, 0.0));
				if (inner.IsValid)
					outlines.Add(new Poly3(inner, 0.0));
				return outlines;
			}
			int count = outer.Points.Count;
			for (int i = 0; i < count; i++)
			{
				int j = (i + 1) % count;
				Poly2 piece = new Poly2();
				piece.Closed = true;
				piece.Points.Add(new Vector2(outer.Points[i]));
				piece.Points.Add(new Vector2(outer.Points[j]));
				piece.Points.Add(new Vector2(inner.Points[j]));
				piece.Points.Add(new Vector2(inner.Points[i]));
				if (piece.IsValid)
					outlines.Add(new Poly3(piece, 0.0));
			}
			return outlines;
		}

		/// <summary>
		/// Points the part and its elements at construction and at its profiles.
		/// </summary>
		public virtual void ReconstructReferences(Construction construction)
		{
			parent = construction;
			if (construction != null)
			{
				int index = construction.Profiles.IndexOfReference(profile);
				if (index < 0 && profile != null)
					profile = Construction.GetProfile(construction, profile.Width, profile.Depth);
			}
			foreach (ElementBase element in elements)
				element.ReconstructReferences(this);
		}

		/// <summary>
		/// Takes over the values of source, its shape and a copy of its elements.
		/// </summary>
		public virtual void CopyValuesFrom(FrameBase source)
		{
			if (object.ReferenceEquals(source, this))
				return;
			name = source.name;
			profile = source.profile;
			shape.CopyValuesFrom(source.shape);
			elements.Clear();
			foreach (ElementBase element in source.elements)
			{
				ElementBase copy = (ElementBase)element.Clone();
				copy.ReconstructReferences(this);
				elements.Add(copy);
			}
		}

		public void CopyValuesTo(FrameBase destination)
		{
			destination.CopyValuesFrom(this);
		}

		public abstract object Clone();

		/// <summary>
		/// Computes the shape of the part and of its elements.
		/// </summary>
		internal abstract void Compute();

		protected void ComputeElements()
		{
			foreach (ElementBase element in elements)
				element.Compute();
		}
	}

	/// <summary>
	/// The outer frame of a construction: a rectangle of the construction's size.
	/// </summary>
	[Serializable]
	public class Frame : FrameBase
	{
		public Frame(Construction parent)
			: base(parent, new ShapeRect())
		{
		}

		public Frame(Frame source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new Frame(this);
		}

		internal override void Compute()
		{
			Shape.Compute(new Vector2(0.0, 0.0), new Vector2(Parent.Width, Parent.Height));
			ComputeElements();
		}
	}

	/// <summary>
	/// The bars of a frame or casement.
	/// </summary>
	[Serializable]
	public class ElementList : List<ElementBase>
	{
	}

	/// <summary>
	/// A bar of a frame or casement (mullion, transom, frame extension): a profile between two
	/// edges.
	/// </summary>
	[Serializable]
	public abstract class ElementBase : ICloneable
	{
		[NonSerialized]
		private FrameBase parent;
		private Profile profile;
		private Line2 edge1 = new Line2();
		private Line2 edge2 = new Line2();

		protected ElementBase(FrameBase parent, Profile profile)
		{
			this.parent = parent;
			this.profile = profile ?? (parent != null ? parent.Profile : new Profile(string.Empty));
		}

		protected ElementBase(ElementBase source)
		{
			parent = source.parent;
			CopyValuesFrom(source);
		}

		/// <summary>
		/// The frame or casement the element belongs to.
		/// </summary>
		/// <summary>
		/// The name of the element's kind (mullion, transom, frame extension) as the user reads it.
		/// </summary>
		public string GetTypeName()
		{
			string name = ResourceHelper.GetString("strElementType" + GetType().Name);
			return string.IsNullOrEmpty(name) ? GetType().Name : name;
		}

		public FrameBase Parent
		{
			get { return parent; }
		}

		public Profile Profile
		{
			get { return profile; }
		}

		/// <summary>
		/// One side of the bar.
		/// </summary>
		public Line2 Edge1
		{
			get { return edge1; }
		}

		/// <summary>
		/// The other side of the bar, beside Edge1 at the profile's width.
		/// </summary>
		public Line2 Edge2
		{
			get { return edge2; }
		}

		/// <summary>
		/// True when the bar has its edges: the view's copies of a bar take over only the edges.
		/// </summary>
		public bool IsComputed
		{
			get { return edge1.Length > 1e-9; }
		}

		public void SetProfile(double width, double depth)
		{
			profile = Construction.GetProfile(parent == null ? null : parent.Parent, width, depth);
		}

		public void SetProfile(Profile profile)
		{
			if (profile != null)
				this.profile = profile;
		}

		/// <summary>
		/// The outline of the bar between its edges, grown by offset on each side.
		/// </summary>
		public Poly2 CreateOutlinePoly2(double offset)
		{
			Poly2 poly = new Poly2();
			poly.Closed = true;
			if (!IsComputed)
				return poly;
			poly.Points.Add(new Vector2(edge1.p1));
			poly.Points.Add(new Vector2(edge1.p2));
			poly.Points.Add(new Vector2(edge2.p2));
			poly.Points.Add(new Vector2(edge2.p1));
			if (!Util.NearZero(offset))
				poly.Inflate(offset, false, true);
			return poly;
		}

		public virtual void ReconstructReferences(FrameBase frame)
		{
			parent = frame;
			if (frame != null && frame.Parent != null && frame.Parent.Profiles.IndexOfReference(profile) < 0 && profile != null)
				profile = Construction.GetProfile(frame.Parent, profile.Width, profile.Depth);
		}

		public virtual void CopyValuesFrom(ElementBase source)
		{
			if (object.ReferenceEquals(source, this))
				return;
			profile = source.profile;
			edge1.CopyValuesFrom(source.edge1);
			edge2.CopyValuesFrom(source.edge2);
		}

		public void CopyValuesTo(ElementBase destination)
		{
			destination.CopyValuesFrom(this);
		}

		public abstract object Clone();

		/// <summary>
		/// The centre line of the bar, or null when it has none.
		/// </summary>
		protected abstract Line2 ComputeAxis();

		internal void Compute()
		{
			Line2 axis = ComputeAxis();
			if (axis == null || axis.Length <= 1e-9)
			{
				edge1.CopyValuesFrom(new Line2());
				edge2.CopyValuesFrom(new Line2());
				return;
			}
			double half = 0.5 * profile.Width;
			axis.CreateParallel(half, edge1);
			axis.CreateParallel(-half, edge2);
		}

		/// <summary>
		/// The box inside the parent's profile that bars run across.
		/// </summary>
		protected BBox2 InnerBox
		{
			get
			{
				Poly2 inner = parent == null ? null : parent.CreateInnerContour();
				if (inner == null || !inner.IsValid)
					return null;
				return inner.GetBBox();
			}
		}
	}

	/// <summary>
	/// A bar between two raster nodes.
	/// </summary>
	[Serializable]
	public abstract class ElementFrame : ElementBase
	{
		private RasterNode node1;
		private RasterNode node2;

		protected ElementFrame(FrameBase parent)
			: this(parent, null, null)
		{
		}

		protected ElementFrame(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, parent == null ? null : parent.Profile)
		{
			Raster raster = parent != null && parent.Parent != null ? parent.Parent.Raster : null;
			this.node1 = node1 ?? new RasterNode(raster);
			this.node2 = node2 ?? new RasterNode(raster);
		}

		protected ElementFrame(ElementFrame source)
			: base(source)
		{
			node1 = (RasterNode)source.node1.Clone();
			node2 = (RasterNode)source.node2.Clone();
		}

		public RasterNode Node1
		{
			get { return node1; }
		}

		public RasterNode Node2
		{
			get { return node2; }
		}

		public override void ReconstructReferences(FrameBase frame)
		{
			base.ReconstructReferences(frame);
			if (frame != null && frame.Parent != null)
			{
				node1.Raster = frame.Parent.Raster;
				node2.Raster = frame.Parent.Raster;
			}
		}

		public override void CopyValuesFrom(ElementBase source)
		{
			base.CopyValuesFrom(source);
			ElementFrame frame = source as ElementFrame;
			if (frame != null && node1 != null)
			{
				node1.CopyValuesFrom(frame.node1);
				node2.CopyValuesFrom(frame.node2);
			}
		}

		/// <summary>
		/// The line between the nodes, cut to the inside of the parent's profile.
		/// </summary>
		protected override Line2 ComputeAxis()
		{
			BBox2 box = InnerBox;
			if (box == null || !node1.IsValid || !node2.IsValid)
				return null;
			Vector2 a = node1.Position, b = node2.Position;
			if (Util.NearEqual(a.x, b.x))
			{
				double y1 = Math.Max(Math.Min(a.y, b.y), box.min.y), y2 = Math.Min(Math.Max(a.y, b.y), box.max.y);
				if (a.x <= box.min.x || a.x >= box.max.x || y2 <= y1)
					return null;
				return new Line2(a.x, y1, a.x, y2);
			}
			double x1 = Math.Max(Math.Min(a.x, b.x), box.min.x), x2 = Math.Min(Math.Max(a.x, b.x), box.max.x);
			if (a.y <= box.min.y || a.y >= box.max.y || x2 <= x1)
				return null;
			return new Line2(x1, a.y, x2, a.y);
		}
	}

	/// <summary>
	/// A vertical bar.
	/// </summary>
	[Serializable]
	public class ElementFrameMullion : ElementFrame
	{
		public ElementFrameMullion(FrameBase parent)
			: base(parent)
		{
		}

		public ElementFrameMullion(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, node1, node2)
		{
		}

		public ElementFrameMullion(ElementFrameMullion source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new ElementFrameMullion(this);
		}
	}

	/// <summary>
	/// A horizontal bar.
	/// </summary>
	[Serializable]
	public class ElementFrameTransom : ElementFrame
	{
		public ElementFrameTransom(FrameBase parent)
			: base(parent)
		{
		}

		public ElementFrameTransom(FrameBase parent, RasterNode node1, RasterNode node2)
			: base(parent, node1, node2)
		{
		}

		public ElementFrameTransom(ElementFrameTransom source)
			: base(source)
		{
		}

		public override object Clone()
		{
			return new ElementFrameTransom(this);
		}
	}

	/// <summary>
	/// A profile added along one side of a frame: inside it, or outside it when External. PosID
	/// numbers the side: 1 bottom, 2 right, 3 top, 4 left.
	/// </summary>
	[Serializable]
	public class ElementFrameExtension : ElementBase
	{
		private int posID = 1;
		private bool external;

		public ElementFrameExtension(FrameBase parent, Profile profile)
			: base(parent, profile)
		{
		}

		public ElementFrameExtension(ElementFrameExtension source)
			: base(source)
		{
			posID = source.posID;
			external = source.external;
		}

		public int PosID
		{
			get { return posID; }
			set { posID = value; }
		}

		public bool External
		{
			get { return external; }
			set { external = value; }
		}

		public override void CopyValuesFrom(ElementBase source)
		{
			base.CopyValuesFrom(source);
			ElementFrameExtension ext = source as ElementFrameExtension;
			if (ext != null)
			{
				posID = ext.posID;
				external = ext.external;
			}
		}

		public override object Clone()
		{
			return new ElementFrameExtension(this);
		}

		/// <summary>
		/// The side of the frame's outer (External) or inner contour, moved by half the profile
		/// away from the frame.
		/// </summary>
		protected override Line2 ComputeAxis()
		{
			if (Parent == null || Parent.Shape.IsEmpty)
				return null;
			BBox2 box = external ? Parent.Shape.Contour.GetBBox() : InnerBox;
			if (box == null)
				return null;
			double h = 0.5 * Profile.Width * (external ? 1.0 : -1.0);
			switch (posID)
			{
				case 1: return new Line2(box.min.x, box.min.y - h, box.max.x, box.min.y - h);
				case 2: return new Line2(box.max.x + h, box.min.y, box.max.x + h, box.max.y);
				case 3: return new Line2(box.min.x, box.max.y + h, box.max.x, box.max.y + h);
				case 4: return new Line2(box.min.x - h, box.min.y, box.min.x - h, box.max.y);
			}
			return null;
		}
	}
}
