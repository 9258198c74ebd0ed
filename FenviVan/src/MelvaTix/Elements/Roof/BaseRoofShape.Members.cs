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
		/// A roof copied and pasted (also copied by point or by Multiple copy) is a roof as its
		/// source: its copy (Clone, without the tree) takes copies of the source's sections with
		/// what stands on them, each part with a Guid of its own (ReplaceRoof), and of its roof
		/// windows (its own children, which ReplaceRoof leaves to the roof), the copy in the copy
		/// buffer from the roof copied.
		/// </summary>
		public override bool PrepareForCopying(bool notifyDereferencedObjects, BaseObjectCollList origs, BaseObjectCollList copies)
		{
			int index = copies.IndexOf(this);
			BaseRoofShape source = index < 0 ? null : origs[index] as BaseRoofShape;
			if (source != null)
				ReplaceRoof(TakeRoofWindows((BaseRoofShape)source.CloneWithChildren(null, true, null, false)), false);
			return base.PrepareForCopying(notifyDereferencedObjects, origs, copies);
		}

		// Hangs the copy's roof windows under this roof in place of those it took before (a roof
		// copied by point or by Multiple copy is prepared for copying and pasting), which it
		// places on its own creases once computed (ReplaceRoof), and returns the copy.
		private BaseRoofShape TakeRoofWindows(BaseRoofShape copy)
		{
			foreach (Brivelin.CyAEC.Elements.BaseOpening opening in Openings)
				opening.Parent = null;
			foreach (Brivelin.CyAEC.Elements.BaseOpening opening in copy.Openings)
				opening.Parent = this;
			return copy;
		}

		/// <summary>
		/// The pasted copy takes them from the copy in the copy buffer (by Multiple copy from the
		/// roof copied) and is computed and built as its source is (Replace).
		/// </summary>
		public override bool PrepareForPasting(Brivelin.CyCore.Document document, Brivelin.CyCore.BFoil foil, BaseObjectCollList copyObjects, BaseObjectCollList pasteObjects)
		{
			bool success = base.PrepareForPasting(document, foil, copyObjects, pasteObjects);
			int index = pasteObjects.IndexOf(this);
			BaseRoofShape source = index < 0 ? null : copyObjects[index] as BaseRoofShape;
			if (success && source != null)
				Replace(TakeRoofWindows((BaseRoofShape)source.CloneWithChildren(null, true, null, false)));
			return success;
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
