/*
 * Lets the Windows Forms designer serialize a CLVColumn as a call to its public parameterless
 * constructor. The isComplete flag is false, so the serializer goes on to write the column's
 * properties as separate statements.
 */
namespace Brivelin.CyGUI.Controls.ControlListView {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;
    using System.Reflection;

    //Converts a CLVColumn to an InstanceDescriptor for designer serialization
    public class CLVColumnConverter : TypeConverter {
        /// <summary>
        /// Advertises InstanceDescriptor; any other target type falls back to the base
        /// TypeConverter rules.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType ==
                typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
                                         object value, Type destinationType) {
            if ((destinationType ==
                 typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) &&
                (value is CLVColumn)) {
                ConstructorInfo constructorInfo =
                    typeof (CLVColumn).GetConstructor(new Type[] {});
                if (constructorInfo != null) {
                    InstanceDescriptor desc = new InstanceDescriptor(constructorInfo, null, false);
                    return desc;
                }
            }
            // Reached for other target types or non-CLVColumn values. The base TypeConverter
            // handles string via ToString and throws NotSupportedException for anything else.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
