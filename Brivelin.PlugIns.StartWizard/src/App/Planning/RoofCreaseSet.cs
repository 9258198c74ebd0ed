/*
 * Keeps a roof section type together with a list of CreaseInfo values that mirror the creases a
 * section of that type has.
 */
using System.Collections.Generic;
using Brivelin.CyAEC.Elements.Roof;

namespace App.Planning
{
    /// <summary>
    /// Holds the crease values of a roof section type.
    /// </summary>
    internal class RoofCreaseSet
    {
        private List<CreaseInfo> _creaseInfos;
        private RoofSectionType _sectionType;

        /// <summary>
        /// With initialType true, the setter fills the list from the type. With false, only the
        /// type is stored and the list starts empty.
        /// </summary>
        internal RoofCreaseSet(RoofSectionType type, bool initialType)
        {
            _creaseInfos = new List<CreaseInfo>();
            if (initialType)
                SectionType = type;
            else
                _sectionType = type;
        }

        internal List<CreaseInfo> CreaseInfoList
        {
            get { return _creaseInfos; }
        }

        internal RoofSectionType SectionType
        {
            get { return _sectionType; }
            // Every assignment clears the list and rebuilds it from a temporary RoofSection on a
            // default line, so any edits to earlier entries are lost.
            set
            {
                _sectionType = value;
                _creaseInfos.Clear();
                var section = new RoofSection(new Brivelin.CyMath.Geo3D.Line3());
                section.Type = _sectionType;
                foreach (RoofCrease rc in section.RoofCreases)
                {
                    _creaseInfos.Add(new CreaseInfo(rc.Pitch, rc.Overhang, rc.Height));
                }
            }
        }
    }
}
