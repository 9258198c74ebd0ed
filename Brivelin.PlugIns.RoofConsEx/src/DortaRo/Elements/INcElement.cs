/*
 * Contract for elements that carry an NcNode in Bough and a list of diff element GUIDs. It also
 * provides manual-state flags and hooks for change notification, clone initialisation and removing
 * diff references from a document.
 */
using Brivelin.CyMath;
using DortaRo.Elements.BarElements;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

using FenviVan.MelvaTix.Elements.Common;

namespace DortaRo.Elements
{
    public interface INcElement
    {
        void SetManuel(ComponentManuelFlags flag);
        void CallUpdateModifiedObjectChanged();
        void RemoveDiffElementReferences(Document doc);
        void OnInitClonedElement(BaseObject srcObj);

        Brivelin.CyNcStruct.NcNode Bough { get; set; }
        Brivelin.CyCore.Collections.GuidCollList DiffElementGuids { get; }
    }


}
