using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyRoof;

namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// A surface of the second roof under a crease with a double roof (BaseRoofDoubleCrease):
	/// computed from the double roof's layer, it carries the double rafters.
	/// </summary>
	[Serializable]
	public class BaseRoofDoubleSurface : BaseRoofSurface
	{
		public BaseRoofDoubleSurface(Document doc, RoofSurfaceProperties props, CyRoofSurface surPoly)
			: base(doc, props, surPoly)
		{
		}

		public BaseRoofDoubleSurface(BaseRoofDoubleSurface src)
			: base(src)
		{
		}

		public BaseRoofDoubleSurface(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			BaseRoofDoubleSurface surface = new BaseRoofDoubleSurface(this);
			surface.objectGuid = Guid.NewGuid();
			return surface;
		}

		public override object CloneUndo()
		{
			return new BaseRoofDoubleSurface(this);
		}
	}
}
