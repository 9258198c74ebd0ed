/*
 * Two serializable property sets share the BeamAngleValleyProperties base and differ only in
 * IsValley, which is false for the first class and true for the second. Each constructor only
 * passes its arguments to the base. Clone copies through the class's own copy constructor, so a
 * clone keeps its concrete type and therefore its flag.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.Elements.Beams
{
    /// <summary>
    /// The properties of a hip rafter (a BeamAngleValley on a hip edge).
    /// </summary>
    [Serializable]
    public class BeamAngleProperties : BeamAngleValleyProperties
    {
        public BeamAngleProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(baseObjectType, createDefaultMaterials)
        {
        }

        public BeamAngleProperties(BeamAngleProperties source)
            : base(source)
        {
        }

        public BeamAngleProperties(BeamAngleProperties source, NcNode ncNode)
            : base(source, ncNode)
        {
        }

        /// <summary>
        /// The stream is read entirely by the base constructor, since these classes add no fields
        /// of their own.
        /// </summary>
        protected BeamAngleProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new BeamAngleProperties(this);
        }

        public override bool IsValley
        {
            get { return false; }
        }
    }

    /// <summary>
    /// The properties of a valley rafter (a BeamAngleValley on a valley edge).
    /// </summary>
    [Serializable]
    public class BeamValleyProperties : BeamAngleValleyProperties
    {
        public BeamValleyProperties(Type baseObjectType, bool createDefaultMaterials)
            : base(baseObjectType, createDefaultMaterials)
        {
        }

        public BeamValleyProperties(BeamValleyProperties source)
            : base(source)
        {
        }

        public BeamValleyProperties(BeamValleyProperties source, NcNode ncNode)
            : base(source, ncNode)
        {
        }

        protected BeamValleyProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override object Clone()
        {
            return new BeamValleyProperties(this);
        }

        /// <summary>
        /// The flag comes from the type rather than a field, so it needs no serialization entry and
        /// cannot be changed on an instance.
        /// </summary>
        public override bool IsValley
        {
            get { return true; }
        }
    }
}
