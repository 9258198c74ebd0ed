using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.Elements.Roof
{
	public partial class BaseRoofShape
	{
		/// <summary>
		/// The visibility sub types of the roof shape (see Visibility.IsObjectSubTypeVisible).
		/// </summary>
		public static class typeVisi
		{
			/// <summary>The roof shape itself (its replacement drawing in the plan).</summary>
			public const int BaseObjectVisibility = 0;
		}

		/// <summary>
		/// The timber tree of a standard roof: the bough of every beam the statics placed from the
		/// sections' data, tagged with its material name.
		/// </summary>
		private NcTree CreateTree()
		{
			NcTree tree = new NcTree();
			foreach (IBaseObject child in FindChildren(typeof(AECNcNodeElement), true))
			{
				AECNcNodeElement beam = (AECNcNodeElement)child;
				NcNode node = tree.Root.InsertBough(beam.Bough);
				node.Attributes.SetValue("Material", beam.Material.Name, false);
			}
			return tree;
		}

		/// <summary>
		/// A roof moved, turned or mirrored (also by Undo and Redo) has its dormers put their walls
		/// on their sections where they now stand: its Mirror keeps its tree in the document, so no
		/// dormer is put in anew, which places them.
		/// </summary>
		public override void FinalizeTransform()
		{
			base.FinalizeTransform();
			foreach (BaseDormerShape dormer in FindChildren(typeof(BaseDormerShape), true))
				dormer.PlaceWalls(null, false);
		}
	}
}
