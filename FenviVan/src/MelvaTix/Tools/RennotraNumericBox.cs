/*
 * Wraps the library numeric editor and exposes its value type through the
 * eRennotraNumericValueType enum, translating Nothing, Angle and Length in both directions so
 * callers never touch the library enum directly.
 */
using System;
using System.Windows.Forms;
using Brivelin.CyGUI.Controls;

namespace FenviVan.MelvaTix.Tools
{
    /// <summary>
    /// Defines the value type a NumericBox allows
    /// </summary>
    public class RennotraNumericBox : Brivelin.CyGUI.Controls.NumericEditor
    {
        public RennotraNumericBox()
        {
            // Construct has an empty body, so construction adds nothing beyond what the base
            // editor sets up.
            this.Construct();
        }

        private void Construct()
        {
        }

        public eRennotraNumericValueType RennotraValueType
        {
            get
            {
                switch (this.ValueType)
                {
                    // Any library value type other than Angle or Length reads back as Nothing, so
                    // a round trip through this property can lose the original type.
                    default:
                        return eRennotraNumericValueType.Nothing;
                    case Brivelin.CyGUI.Controls.NumericValueType.Angle:
                        return eRennotraNumericValueType.Angle;
                    case Brivelin.CyGUI.Controls.NumericValueType.Length:
                        return eRennotraNumericValueType.Length;
                }
            }
            set
            {
                // An enum value outside the three listed cases matches no branch, leaving the
                // current ValueType unchanged.
                switch (value)
                {
                    case eRennotraNumericValueType.Nothing:
                        this.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Nothing;
                        break;
                    case eRennotraNumericValueType.Angle:
                        this.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
                        break;
                    case eRennotraNumericValueType.Length:
                        this.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
                        break;
                }
            }
        }
    }
}
