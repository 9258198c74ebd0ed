/*
 * Forwards lookups of bitmaps, strings and Guids by name to ResourceHelper, with one static call
 * for each kind.
 */
namespace ResourceHelpers
{
    using System;
    using System.Drawing;
    using Brivelin.PlugIns.RoofConsEx;

    internal class AppResources
    {
        public static Bitmap LoadBitmap(string name) { return ResourceHelper.LoadBitmap(name); }
        public static string GetString(string name) { return ResourceHelper.GetString(name); }
        public static System.Guid GetGuid(string guidName) { return ResourceHelper.GetGuid(guidName); }
    }
}
