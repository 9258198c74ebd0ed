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
	// The names the placing tools and object properties use; not offered as values of their own (the
	// localized converter takes one display string per value, and a repeat made it throw). The option
	// sets of the place tool and the object page hold the first four in this order (free, at a fixed
	// height above the floor, on the floor, under the ceiling) and cast their index to the mode.
	[Browsable(false)] ToFloor = Floor,
	[Browsable(false)] Inc = Floor,
	[Browsable(false)] Smart = Snap,
	[Browsable(false)] Absolute = None,
	[Browsable(false)] Free = Fixed,
	[Browsable(false)] DropMaximum = Ceiling,
	// On the floor, raised by the object's floor height (HeightFloor).
	[Browsable(false)] FloorInc = Fixed,
	[Browsable(false)] FloorHeight = Fixed,
	[Browsable(false)] FixedHeight = Fixed,
	[Browsable(false)] AboveObject = Fixed,
	// The mode whose default height (HeightFloor) the object info page edits.
	[Browsable(false)] Standard = Fixed,
	[Browsable(false)] Bottom = Floor,
	[Browsable(false)] Ground = Floor
}
