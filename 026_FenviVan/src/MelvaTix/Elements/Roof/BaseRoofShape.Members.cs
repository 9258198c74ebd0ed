using System;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyCore.Collections;
using Brivelin.CyVisu.Public;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofShape
	{
		/// <summary>
		/// The flags of RoofShapeProperties.IsMergeGroupElement.
		/// </summary>
		[Flags]
		public enum EnumIsMergeGroupElement
		{
			None = 0,
			/// <summary>The roof's creases were merged with the other roofs of its group.</summary>
			MergeCrease = (int)MergeGroupFlags.merged_3D
		}

		[NonSerialized]
		private bool isPreview;

		/// <summary>
		/// True while the roof is built as the preview of a dialog.
		/// </summary>
		public bool IsPreview
		{
			get { return isPreview; }
		}

		public void SetAsPreview(bool preview)
		{
			isPreview = preview;
		}

		/// <summary>
		/// Shows the surfaces of the given section transparent, those of the other sections not;
		/// a null section makes all opaque.
		/// </summary>
		public virtual bool SetTransparent(RoofSection section)
		{
			IxreTia.Section data = section as IxreTia.Section;
			BaseObjectCollList sections = FindChildren(typeof(BaseRoofSection), false);
			foreach (BaseRoofSection roofSection in sections)
			{
				ISceneNode node = roofSection.GetVisualizationObject();
				if (node != null)
					node.Transparent = data != null && roofSection.ObjectGuid == data.BaseObjectReference;
			}
			return true;
		}
	}
}
