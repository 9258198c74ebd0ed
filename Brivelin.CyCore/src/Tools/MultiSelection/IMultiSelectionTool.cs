/*
 * Multi-selection tool contract: initialise a constrain point, get a point per
 * MultiSelectionModification, and read the modification list.
 */
using Brivelin.CyMath;
using Brivelin.CyCore.Tools;

namespace Brivelin.CyCore.Tools.MultiSelection
{
	public interface IMultiSelectionTool
	{
		void InitializeConstrainPoint(Vector3 point);

		Vector3 GetCurrentPoint(MultiSelectionModification selectionModification);

		bool WithReferencePoint
		{
			get;
		}

		MultiSelectionModificationList MultiSelection
		{
			get;
		}
	}
}
