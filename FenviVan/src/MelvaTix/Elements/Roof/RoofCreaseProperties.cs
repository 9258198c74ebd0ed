/*
 * Dialog data for a roof crease, holding the crease's geometry object next to the base partial
 * properties. The copy constructor clones that object, so a copy can be edited without touching
 * the source, and serialization stores it under the key "data".
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyGUI.Base;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// RoofCreaseProperties.
	/// Extended dialog data for roof crease
	/// </summary>
	[Serializable]
	public class RoofCreaseProperties : AECRoofPartialProperties
	{
		// data
		private IxreTia.Crease m_data = null;

		// construction
		public RoofCreaseProperties(Type baseObjectType, IxreTia.Crease data, int subType)
			: base(baseObjectType, subType, false)
		{
			this.m_data = data;
		}
		public RoofCreaseProperties(RoofCreaseProperties source)
			: base(source)
		{
			Init(this, source);
		}

		// ISerializable (for save&load)
		protected RoofCreaseProperties(SerializationInfo info, StreamingContext context) 
			: base(info, context) 
		{
			this.m_data = (IxreTia.Crease)info.GetValue("data", typeof(IxreTia.Crease));
		}
		private static void Init(RoofCreaseProperties target, RoofCreaseProperties source)
		{
			// If Equals reports target and source as equal, nothing is copied; otherwise the
			// crease data is cloned rather than shared.
			if (target.Equals(source)) return;
			target.m_data = source.m_data.Clone() as IxreTia.Crease;
		}
		// clone
		public override object Clone()
		{
			return new RoofCreaseProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info,context);
			info.AddValue("data", m_data);
		}

		// accessors
		public IxreTia.Crease Data
		{
			// Returns the held object itself, so changes made through it change these properties
			// directly.
			get { return this.m_data; }
		}
	}
}
