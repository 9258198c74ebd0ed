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
	// The names the placing tools and object properties use; not offered as values of their own (the
	// localized converter takes one display string per value, and a repeat made it throw).
	[Browsable(false)] ToFloor = Floor,
	[Browsable(false)] Inc = Floor,
	[Browsable(false)] Smart = Snap,
	[Browsable(false)] Absolute = Fixed,
	[Browsable(false)] Free = Fixed,
	[Browsable(false)] DropMaximum = Ceiling,
	[Browsable(false)] FloorHeight = FloorInc,
	[Browsable(false)] FixedHeight = FloorInc,
	[Browsable(false)] AboveObject = FloorInc,
	// The mode whose default height (HeightFloor) the object info page edits.
	[Browsable(false)] Standard = FloorInc,
	[Browsable(false)] Bottom = Floor,
	[Browsable(false)] Ground = Floor
}
