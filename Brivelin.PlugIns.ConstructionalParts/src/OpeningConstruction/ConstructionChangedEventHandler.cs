/*
 * Defines the handler signature for construction-changed events: sender plus
 * ConstructionChangedEventArgs.
 */
namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    public delegate void ConstructionChangedEventHandler(object sender, ConstructionChangedEventArgs e);
}
