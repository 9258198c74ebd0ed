using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Brivelin.CyVisu.Public;

/// <summary>
/// Shown in the UI through a localized converter; the member names act as resource keys.
/// </summary>
[ComVisible(true)]
[TypeConverter(typeof(LocalizedEnumConverter))]
public enum DropMode
{
	None,
	Fixed,
	Floor,
	Ceiling,
	Snap,
	// On the floor, raised by the object's floor height (HeightFloor).
	FloorInc,
	// The names the placing tools and object properties use.
	ToFloor = Floor,
	Inc = Floor,
	Smart = Snap,
	Absolute = Fixed,
	Free = Fixed,
	DropMaximum = Ceiling,
	FloorHeight = FloorInc,
	FixedHeight = FloorInc,
	AboveObject = FloorInc,
	// The mode whose default height (HeightFloor) the object info page edits.
	Standard = FloorInc,
	Bottom = Floor,
	Ground = Floor
}
