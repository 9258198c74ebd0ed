using System;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class RoofShapeProperties
	{
		/// <summary>
		/// True while the roof's dialog works on a copy of the roof (its buffer): the sections are
		/// loaded from and saved to the buffer (SaveRoofSectionsToBuffer), and the copy does not
		/// build its surfaces on its own.
		/// </summary>
		internal bool isCopyForClampingUse
		{
			get { return SaveRoofSectionsToBuffer; }
			set { SaveRoofSectionsToBuffer = value; }
		}
	}
}
