using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A panel laid on a roof surface (a solar panel): it stands on a roof crease, which places it
	/// on its surface.
	/// </summary>
	[Serializable]
	public abstract class BaseRoofPanel : AECElement, IRoofElement
	{
		[NonSerialized]
		private RoofCrease parentRoofCrease;

		protected BaseRoofPanel(Document doc)
			: base(doc)
		{
		}

		protected BaseRoofPanel(BaseRoofPanel source)
			: base(source)
		{
			parentRoofCrease = source.parentRoofCrease;
		}

		protected BaseRoofPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The roof crease the panel stands on, or null while it follows the cursor.
		/// </summary>
		public RoofCrease ParentRoofCrease
		{
			get { return parentRoofCrease; }
		}

		public void SetParentRoofCrease(RoofCrease crease)
		{
			parentRoofCrease = crease;
		}

		/// <summary>
		/// The panel was hung under another parent (its roof was rebuilt): its solid follows.
		/// </summary>
		public virtual void OnParentChanged()
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The roof was computed again: the solid follows its surfaces.
		/// </summary>
		public virtual void OnParentRebuilt()
		{
			ConstructSolidGeometry();
		}
	}
}
