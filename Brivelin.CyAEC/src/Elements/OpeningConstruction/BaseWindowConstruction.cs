using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyMath;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A window built from a construction (frame, casements, glazing bars) designed in the
	/// construction editor; its frame closes the opening.
	/// </summary>
	[Serializable]
	public class BaseWindowConstruction : BaseOpening
	{
		/// <summary>
		/// Depth of the frame when the properties hold no construction.
		/// </summary>
		private const double DefaultDepth = 0.07;

		public BaseWindowConstruction(Document doc, BaseWall wall, BStory story, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, wall, story, insertionPoint, properties, cloneProperties)
		{
		}

		public BaseWindowConstruction(BaseWindowConstruction source)
			: base(source)
		{
		}

		protected BaseWindowConstruction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// Depth of the window across the wall: the depth of its construction's frame.
		/// </summary>
		public virtual double Depth
		{
			get
			{
				Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties props = ConstructionProps;
				if (props == null || props.Construction.Depth <= 0.0)
					return DefaultDepth;
				return props.Construction.Depth;
			}
		}

		/// <summary>
		/// The window's construction and its file, or null.
		/// </summary>
		public Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties ConstructionProps
		{
			get { return objectProps.GetTypedObject(typeof(Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties)) as Brivelin.CyAEC.Elements.OpeningConstruction.WindowConstructionProperties; }
		}

		/// <summary>
		/// How the window is shown in the plan, or null.
		/// </summary>
		public Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties WindowRepresentationProps
		{
			get { return objectProps.GetTypedObject(typeof(Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties)) as Brivelin.CyAEC.Elements.Openings.WindowRepresentationProperties; }
		}

		protected override double PaneThickness
		{
			get { return Depth; }
		}

		/// <summary>
		/// The window's area in the wall.
		/// </summary>
		public double GetArea()
		{
			return Width * Height;
		}

		/// <summary>
		/// The volume the window takes in the wall.
		/// </summary>
		public double GetVolume()
		{
			return Width * Height * Depth;
		}

		public override object Clone()
		{
			BaseWindowConstruction clone = new BaseWindowConstruction(this);
			clone.objectGuid = Guid.NewGuid();
			return clone;
		}

		public override object CloneUndo()
		{
			return new BaseWindowConstruction(this);
		}
	}
}
