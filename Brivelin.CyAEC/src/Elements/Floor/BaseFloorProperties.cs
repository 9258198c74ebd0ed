using System;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Materials;

namespace Brivelin.CyAEC.Elements.Floor
{
	/// <summary>
	/// Thickness of a floor build-up and the level of its underside above the story's level.
	/// </summary>
	[Serializable]
	public class BaseFloorProperties : SlabProperties
	{
		public BaseFloorProperties()
			: base(typeof(BaseFloor), 0.1, 0.0, false)
		{
		}

		public BaseFloorProperties(BaseFloorProperties source)
			: base(source)
		{
		}

		protected BaseFloorProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new BaseFloorProperties(this);
		}

		/// <summary>
		/// The material of the floor's surface: its first material, or the default material while
		/// it has none.
		/// </summary>
		public AECMaterial Material
		{
			get { return Materials.Count > 0 ? Materials[0] : AECMaterial.Default; }
		}
	}
}
