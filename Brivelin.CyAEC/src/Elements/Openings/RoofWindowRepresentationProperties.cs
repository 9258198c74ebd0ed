using System;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using System.Runtime.Serialization;

namespace Brivelin.CyAEC.Elements.Openings
{
	/// <summary>
	/// How a roof window is shown in the plan: the window's representation (its top view's line
	/// and fill styles) registered for roof windows.
	/// </summary>
	[Serializable]
	public class RoofWindowRepresentationProperties : WindowRepresentationProperties, ICyDialogPageProvider
	{
		public RoofWindowRepresentationProperties()
			: base(typeof(BaseRoofWindow), 0)
		{
		}

		public RoofWindowRepresentationProperties(RoofWindowRepresentationProperties source)
			: base(source)
		{
		}

		protected RoofWindowRepresentationProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		public override object Clone()
		{
			return new RoofWindowRepresentationProperties(this);
		}
	}
}
