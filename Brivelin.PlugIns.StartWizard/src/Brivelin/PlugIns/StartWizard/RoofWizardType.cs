/*
 * Enumerates the roof kinds, numbered from zero in declaration order.
 */
namespace Brivelin.PlugIns.StartWizard
{
	public enum RoofWizardType
	{
		Hipped,
		Mansard,
		MansardEx,
		GableEnd,
		HippedGableEnd,
		HippedGableEndWithHole,
		Pitch,
		Flat,
		UserDefined,
		Attic
	}
}
