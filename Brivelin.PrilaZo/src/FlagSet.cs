using System;

namespace Brivelin.PrilaZo {
    /// <summary>
    /// Provides the most commonly used flag routines to make it more convenient. Feel free to make more routines
    /// that may be useful for your kind of applications.
    /// </summary>
    public sealed class FlagSet {
        private FlagSet() {}

        public static void SetFlag(ref int flagSet, int flags) {
            flagSet = flagSet | flags;
        }

        public static void SetFlag(ref uint flagSet, uint flags) {
            flagSet = flagSet | flags;
        }

        public static void SetFlag(ref object flagSet, object flags) {
            try {
                // Unboxing works only when the object holds an int exactly. Enums, uint and long
                // fail with InvalidCastException, which is wrapped in BaseInvalidCastException.
                int ourFlagSet = (int)flagSet;
                SetFlag(ref ourFlagSet, (int)flags);
                // The result is reboxed as an int, so an enum passed in comes back as a plain int.
                flagSet = ourFlagSet;
            }
            catch(Exception ex) {
                throw new BaseInvalidCastException("SetFlag: given type not supported.", ex);
            }
        }

        public static void RemoveFlag(ref int flagSet, int flags) {
            flagSet = flagSet & ~flags;
        }

        public static void RemoveFlag(ref uint flagSet, uint flags) {
            flagSet = flagSet & ~flags;
        }

        public static void RemoveFlag(ref object flagSet, object flags) {
            try {
                int ourFlagSet = (int)flagSet;
                RemoveFlag(ref ourFlagSet, (int)flags);
                flagSet = ourFlagSet;
            }
            catch(Exception ex) {
                throw new BaseInvalidCastException("RemoveFlag: given type not supported.", ex);
            }
        }

        public static bool AllFlagsSet(int flagSet, int flags) {
            // Empty flags (0) always return true.
            return (flagSet & flags) == flags;
        }

        public static bool AllFlagsSet(uint flagSet, uint flags) {
            return (flagSet & flags) == flags;
        }

        public static bool AllFlagsSet(object flagSet, object flags) {
            try {
                return AllFlagsSet((int)flagSet, (int)flags);
            }
            catch(Exception ex) {
                throw new BaseInvalidCastException("AllFlagsSet: given type not supported.", ex);
            }
        }

        /// <summary>
        /// Returns true if at least one of the flags specified in the mask
        /// are set (ie this flag and that flag).
        /// </summary>
        /// <param name="flagSet">The existing flags.</param>
        /// <param name="flags">The flags to check.</param>
        /// <returns></returns>
        public static bool AnyFlagsSet(int flagSet, int flags) {
            // Empty flags (0) always return false.
            return (flagSet & flags) != 0;
        }

        public static bool AnyFlagsSet(uint flagSet, uint flags) {
            return (flagSet & flags) != 0;
        }

        public static bool AnyFlagsSet(object flagSet, object flags) {
            try {
                return AnyFlagsSet((int)flagSet, (int)flags);
            }
            catch(Exception ex) {
                throw new BaseInvalidCastException("AnyFlagsSet: given type not supported.", ex);
            }
        }

        /// <summary>
        /// This is strict. Returns true if ONLY the flags given are set.
        /// </summary>
        /// <param name="flagSet"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static bool OnlyFlagsSet(int flagSet, int flags) {
            // This is plain equality. For example, flagSet 0b0110 with flags 0b0010 gives false.
            return flagSet == flags;
        }

        /// <summary>
        /// This is strict. Returns true if ONLY the flags given are set.
        /// </summary>
        /// <param name="flagSet"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static bool OnlyFlagsSet(uint flagSet, uint flags) {
            return flagSet == flags;
        }

        /// <summary>
        /// This is strict. Returns true if ONLY the flags given are set.
        /// </summary>
        /// <param name="flagSet"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static bool OnlyFlagsSet(object flagSet, object flags) {
            try {
                return OnlyFlagsSet((int)flagSet, (int)flags);
            }
            catch(Exception ex) {
                throw new BaseInvalidCastException("OnlyFlagsSet: given type not supported.", ex);
            }
        }
    }
}
