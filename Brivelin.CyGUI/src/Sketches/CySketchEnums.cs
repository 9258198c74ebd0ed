namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// Distinguishes between any angles
    /// that are aligned primarily
    /// </summary>
    public enum AngleAlignment
    {
        /// <summary>
        /// Horizontal
        /// </summary>
        Horizontal = 0,

        /// <summary>
        /// Horizontal right-wards
        /// </summary>
        HorizontalRight = 180,

        /// <summary>
        /// Vertical
        /// </summary>
        Vertical = 270,

        /// <summary>
        /// Vertical down-wards
        /// </summary>
        VerticalDown = 90,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        BottomLeft = Horizontal
    }

    /// <summary>
    /// Distinguishes between move directions
    /// </summary>
    public enum MoveDirection
    {
        /// <summary>
        /// The values are the sign of the step, so a direction can multiply an offset: Left gives
        /// -1, Right gives 1.
        /// </summary>
        Left = -1,
        Right = 1
    }
}
