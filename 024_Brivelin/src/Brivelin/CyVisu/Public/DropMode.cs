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
	Snap
}
