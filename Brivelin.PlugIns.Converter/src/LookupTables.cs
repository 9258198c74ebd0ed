/*
 * Declares two static dictionaries shared program-wide, each mapping string keys to integer
 * values.
 */
using System.Collections.Generic;
using Brivelin.CyGUI;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using System.Windows.Forms;
using System.Management;
internal class LookupTables
{
	internal static Dictionary<string, int> ExtensionIndex;
	internal static Dictionary<string, int> NameIndex;
}
