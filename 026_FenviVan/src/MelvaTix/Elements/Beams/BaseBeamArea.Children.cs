using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;

namespace FenviVan.MelvaTix.Elements.Beams
{
    public partial class BaseBeamArea
    {
        /// <summary>
        /// Takes all beams from the area (without undo entries), so that a rebuild places its beams
        /// anew.
        /// </summary>
        protected void RemoveChildren()
        {
            List<IAECElement> children = new List<IAECElement>();
            foreach (IBaseObject obj in Children)
            {
                IAECElement child = obj as IAECElement;
                if (child != null)
                    children.Add(child);
            }
            foreach (IAECElement child in children)
                RemoveChildElement(child, false);
        }
    }
}
