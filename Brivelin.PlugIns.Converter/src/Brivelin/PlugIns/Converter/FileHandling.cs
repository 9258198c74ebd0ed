/*
 * Overwrite policies for existing output files; NotOverwrite aliases Keep.
 */
namespace Brivelin.PlugIns.Converter {
    internal enum FileHandling {
        Keep = 0,
        Replace = 1,
        Ask = 2,
        NotOverwrite = Keep,
    }
}
