using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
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
}
