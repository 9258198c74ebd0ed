/*
 * Enumerates room outline shapes, internal to this assembly, numbered from zero in order.
 */
namespace Brivelin.PlugIns.StartWizard
{
	internal enum RoomType
	{
		Rectangle,
		LShapedLeft,
		LShapedRight,
		UShaped,
		Porched,
		Free
	}
}
