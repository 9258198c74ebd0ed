/*
 * Contract for tools exposing a readable and writable current insertion BConstructionalElement.
 */
using Brivelin.CyCore;

namespace Brivelin.PlugIns.ConstructionalParts.Openings
{
    public interface IHoleTool
    {
        BConstructionalElement CurrentInsertionObject { get; set; }
    }
}
