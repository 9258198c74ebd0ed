using System;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class RoofShapeProperties
	{
		/// <summary>
		/// True while the properties belong to a copy of the roof made to clamp it (to apply the
		/// dialog's data): the copy does not build its surfaces on its own.
		/// </summary>
		[NonSerialized]
		internal bool isCopyForClampingUse;
	}
}
