/*
 * Plain data classes for the wooden parts list, nested as story, part, material and beam. A
 * WoodenListStory holds WoodenListParts, each holding WoodenListMaterials with length, surface and
 * volume sums and a list of WoodenListBeam rows. Sorting works from the part down:
 * WoodenListPart.SortWooden sorts the beams of each of its materials by name through
 * WoodenBeamComperer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyVisu;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyCore.Collections;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Export;
using Brivelin.CyNcStruct.Solids;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyRoof;
using Brivelin.CyNcStruct.Lib3D;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Beams;

namespace FenviVan.MelvaTix.IxreTia
{
    #region Public member classes
    /// <summary>Represents a timber item in the list.</summary>
    public class WoodenListBeam
    {
        #region Public members
        public int                          position;
        public string                       name = "";
        public string                       comment = "";
        /// <summary>
        /// Link back to the timber part a row came from; being internal, it is not visible outside
        /// this assembly.
        /// </summary>
        internal TimberPart                 part;
        public int                          count;
        public double                       width;
        public double                       thickness;
        public double                       length;
        public double                       totalLen;
        public double                       surface;
        public double                       volume;
        #endregion

        #region Constructors
        public WoodenListBeam(string name)
        {
            this.name = name;
        }
        #endregion
    }

    /// <summary>Represents a coll of timber items in the list.</summary>
    public class WoodenListMaterial
    {
        #region Public members
        public string                   name = "";
        /// <summary>
        /// The three sums are plain fields and are not updated when beams change.
        /// </summary>
        public double                   sumLen;
        public double                   sumSur;
        public double                   sumVol;
        public List<WoodenListBeam>     beams = new List<WoodenListBeam>();
        #endregion

        public WoodenListMaterial(string name)
        {
            this.name = name;
        }

        public void SortWooden()
        {
            // Sort the list
            WoodenBeamComperer comperer = new WoodenBeamComperer();

            // List.Sort is not stable, so beams with equal names may change their relative order.
            this.beams.Sort(comperer);
        }
    }

    internal class WoodenBeamComperer : IComparer<WoodenListBeam>
    {
        #region IComparer<WoodenListBeam> Members

        public int Compare(WoodenListBeam x, WoodenListBeam y)
        {
            // Compares names ignoring case under the current culture, so "rafter" and "Rafter"
            // compare as equal. A null name sorts before any other name.
            return string.Compare(x.name, y.name, true);
        }

        #endregion
    }

    /// <summary>Represents a  partCollection of a story.</summary>
    public class WoodenListPart
    {
        #region Public members
        public string                   name = "";
        public string                   story = "";
        public List<WoodenListMaterial> materials = new List<WoodenListMaterial>();
        #endregion

        public WoodenListPart(string name, string story)
        {
            this.name = name;
            this.story = story;
        }
        /// <summary>
        /// Leaves the order of the materials themselves unchanged; only each material's beam list
        /// is sorted.
        /// </summary>
        public void SortWooden()
        {
            foreach (WoodenListMaterial material in materials)
            {
                material.SortWooden();
            }
        }
    }

    /// <summary>Represents a storyCollection in the list.</summary>
    public class WoodenListStory
    {
        #region Public members
        public string                   name = "";
        public List<WoodenListPart>     parts = new List<WoodenListPart>();
        #endregion

        public WoodenListStory(string name)
        {
            this.name = name;
        }
    }
    #endregion
}
