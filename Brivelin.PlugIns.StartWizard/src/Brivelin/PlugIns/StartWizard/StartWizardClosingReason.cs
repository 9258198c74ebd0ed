/*
 * Enumerates why the start dialog closed; StartWizardDialog records it and exposes it through
 * ClosingReason.
 */
namespace Brivelin.PlugIns.StartWizard
{
	internal enum StartWizardClosingReason
	{
		RunVideos,
		LoadProject,
		ProjectWizard,
		RoofSectionWizard,
		Cancel
	}
}
