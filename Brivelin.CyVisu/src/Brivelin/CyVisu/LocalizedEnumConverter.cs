using System;
using Brivelin.PrilaZo.Globalization;

namespace Brivelin.CyVisu
{
    /// <summary>
    ///     A component model type converter to convert enum values from/to multi-lingual, localized form.
    /// </summary>
    public sealed class LocalizedEnumConverter : ResourceEnumConverter
    {
        /// <summary>
        ///     Standard constructor initializing the instance with a type
        /// </summary>
        public LocalizedEnumConverter( Type type )
            : base( type, ResourceHelper.Instance )
        { 
        }
    }
}
