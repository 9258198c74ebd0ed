/*
 * A serializable subclass of MeasureProperties that adds no state; each constructor passes its
 * argument straight to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace Brivelin.CyCore.Measurement
{
#region From PlugIns

    [Serializable()]
    public class MeasureCumulativeProperties : MeasureProperties
    {
        public MeasureCumulativeProperties(MeasureType measureType)
            : base(measureType)
        {
        }

        public MeasureCumulativeProperties(MeasureProperties source)
            : base(source)
        {
        }

        /// <summary>
        /// Runtime deserialization entry point; every persisted value is read by the base.
        /// </summary>
        protected MeasureCumulativeProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

#endregion
}
