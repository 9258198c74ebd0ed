using System;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;

namespace Brivelin.CyAEC.Elements.OpeningConstruction
{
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
}
