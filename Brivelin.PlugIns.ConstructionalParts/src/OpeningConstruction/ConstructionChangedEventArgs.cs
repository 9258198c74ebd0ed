/*
 * Hands event handlers a construction plus a set of bits saying what changed about it, and each
 * boolean property tests one of those bits in the stored flags. The bool constructor maps true to
 * the rebuild bit alone and false to no bits at all.
 */
using System;

namespace Brivelin.PlugIns.ConstructionalParts.OpeningConstruction
{
    public class ConstructionChangedEventArgs : EventArgs
    {
        private readonly Brivelin.CyAEC.Elements.OpeningConstruction.Construction construction;

        private readonly ConstructionChangedFlags flags;

        /// <summary>
        /// Forwards to the flags constructor, so passing false stores 0 and all four properties
        /// then read false.
        /// </summary>
        internal ConstructionChangedEventArgs(Brivelin.CyAEC.Elements.OpeningConstruction.Construction construction, bool rebuild) : this(construction, (rebuild ? ConstructionChangedFlags.RebuildConstruction : ((ConstructionChangedFlags)0)))
        {
        }

        internal ConstructionChangedEventArgs(Brivelin.CyAEC.Elements.OpeningConstruction.Construction construction, ConstructionChangedFlags flags)
        {
            this.construction = construction;
            this.flags = flags;
        }

        public Brivelin.CyAEC.Elements.OpeningConstruction.Construction Construction
        {
            get
            {
                return this.construction;
            }
        }

        public bool RebuildConstruction
        {
            get
            {
                return Brivelin.PrilaZo.FlagSet.AllFlagsSet(this.flags, ConstructionChangedFlags.RebuildConstruction);
            }
        }

        public bool MaterialCountChanged
        {
            get
            {
                return Brivelin.PrilaZo.FlagSet.AllFlagsSet(this.flags, ConstructionChangedFlags.MaterialCountChanged);
            }
        }

        public bool MaterialChanged
        {
            get
            {
                return Brivelin.PrilaZo.FlagSet.AllFlagsSet(this.flags, ConstructionChangedFlags.MaterialChanged);
            }
        }

        public bool TextureTransformed
        {
            get
            {
                return Brivelin.PrilaZo.FlagSet.AllFlagsSet(this.flags, ConstructionChangedFlags.TextureTransformed);
            }
        }

        [Flags]
        public enum ConstructionChangedFlags
        {
            /// <summary>
            /// Each value is its own power of two, so values can be OR-combined into one field; for
            /// example RebuildConstruction | MaterialChanged gives 5, which holds bits 1 and 4.
            /// </summary>
            RebuildConstruction = 1,
            MaterialCountChanged = 2,
            MaterialChanged = 4,
            TextureTransformed = 8
        }
    }
}
