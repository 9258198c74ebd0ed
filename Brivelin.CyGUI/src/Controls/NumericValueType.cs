using System.Windows.Forms;
using System.ComponentModel.Design.Serialization;

using Brivelin.CyMath;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// Tells the numeric text box what kind of quantity it holds, and so how the value is shown and
    /// read.
    /// </summary>
    public enum NumericValueType
    {
        Common, Length, Angle, Percentage, Density, WeightDensity, 
        ThermalConductivity, ThermalCapacity, Stress, Ratio, Area, Volume,
        Power, PeakPower, Currency, Energy,
        Percent = Percentage, Distance = Length, Metric = Length, xUnits = Length, Linear = Length, AngleDeg = Angle, Angular = Angle,
        // Plain numbers without a unit.
        Double = Common, Number = Common, Raw = Common, Static = Common, Float = Common, FloatDec = Common,
        Factor = Common, Constant = Common, DoublePoint = Common,
        Integer = Common, Positive = Length, Dimension = Length,
        // Real numbers the pages edit are lengths: coordinates, heights, widths, distances.
        Real = Length,
        Decimal = Common, UnitValue = Common,
        BaseLength = Length, LengthInputValue = Length,
        LengthLinear = Length, ldDistanceMed = Length,
        // Name of the surface pages.
        UnitlessPositiveOrZero = Common,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        CurrentLengthValueType = Length, Absolute = Length, eDistance = Length, General = Common, Angle360 = Angle,
        // Name of the opening constructions.
        LengthUnit = Length,
        // No unit chosen: shown as a plain number.
        Nothing = Common,
        // Names of the eaves page.
        DISTANCE = Length, ANGLE = Angle,
        // Name of the timber construction page: a plain positive number.
        PositiveFloat = Common, Meter = Length,
        // Name of the quantities' settings page.
        UNITLength = Length,
        // Names of the RoofConsEx plug-in (007 DortaRo)
        PositiveValue = Length,
        // Names of the roof window and solar panel pages.
        eLength = Length, eAngle = Angle, Size = Length
    }
}
