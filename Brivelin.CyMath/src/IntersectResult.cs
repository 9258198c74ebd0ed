namespace Brivelin.CyMath {
    /// <summary>
    /// Classification result of 2 intersecting objects in 2D or 3D space.
    /// </summary>
    public struct IntersectResult {
        /// <summary>
        /// A value indicating whether the two intersecting objects collide.
        /// </summary>
        public bool Hit;

        /// <summary>
        /// The distance from the origin of one object to another, note that if the 'hit' property is false, then this is meaningless.
        /// </summary>
        public double Distance;

        /// <summary>
        /// Constructor. Just stores the given parameters.
        /// </summary>
        /// <param name="hit">Do the two intersecting objects collide.</param>
        /// <param name="distance">The distance from the origin of one object to another, meaningless if hit is false</param>
        public IntersectResult(bool hit, double distance) {
            // Distance is stored as given even when hit is false; callers must check Hit first.
            Hit = hit;
            Distance = distance;
        }
    }
}
