/*
 * Enumerates three wizard outcomes, internal to this assembly, numbered from zero in order.
 */
namespace Brivelin.PlugIns.StartWizard
{
	internal enum StartWizardResult
	{
		ShowVideos,
		RunProjectAssistant,
		RunRoofSectionAssistant
	}
}
