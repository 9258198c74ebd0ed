using System;
using System.Drawing;
using System.Xml;
using Brivelin.CyMath.Interpolation;
using Brivelin.PrilaZo;

namespace Brivelin.CyMath {
    /// <summary>
    /// A class containing just static methods and variables.
    /// </summary>
    public sealed class Util {
        /// <summary>
        /// The wrapped <see cref="Random"/> instance.
        /// </summary>
        private static readonly Random _rnd = new Random();

        /// <summary>Pi (3.141592653589793)</summary>
        public const double PI = 3.141592653589793;
        /// <summary>2*Pi (6.283185307179586)</summary>
        public const double TwoPI = 6.283185307179586;
        /// <summary>4*Pi (12.566370614359172)</summary>
        public const double FourPI = 12.566370614359172;
        /// <summary>Pi2 (9.869604401089358)</summary>
        public const double SquaredPI = 9.869604401089358;
        /// <summary>Pi/2 (1.5707963267948966)</summary>
        public const double HalfPI = 1.5707963267948966;
        /// <summary>Same as HalfPI.</summary>
        public const double PI_DIV_2 = HalfPI;

        /// <summary>Default epsilon value of type float.</summary>
        public const float EpsDefaultF = 0.00001f;

        /// <summary>Default epsilon value.</summary>
        public const double EpsDefault = 0.00000001;

        /// <summary>Default epsilon to the power 2 value.</summary>
        public const double EpsPow2 = 0.00000000000001;

        /// <summary>Default 2d geometric epsilon value.</summary>
        public const double GeoEps2D = 0.00001;

        /// <summary>Default 3d geometric epsilon value.</summary>
        public const double GeoEps3D = 0.00001;

        /// <summary>Default epsilon value (the name the roof tools use).</summary>
        public const double const_epsilon = EpsDefault;

        /// <summary>Error value for failed parsing numeric strings.</summary>
        public const double ParseError = 47114711.4711471;

        /// <summary>Low geometric tolerance (1e-5) of the 2D line tests.</summary>
        public const double eps_low = 0.00001;

        /// <summary>Same as HalfPI.</summary>
        public const double half_pi = HalfPI;

        /// <summary>Initializes a new instance of the <see cref="Util" /> class. Use static memebers, instances are
        /// not needed.</summary>
        private Util() { }

        /// <summary>
        /// The radians per degree constant.
        /// </summary>
        /// <remarks>internaly used for convertion.</remarks>
        public static double RadiansPerDegree = 0.0174532925199432957692369076849;

        /// <summary>
        /// The degrees per radian constant.
        /// </summary>
        /// <remarks>internaly used for convertion.</remarks>
        public static double DegreesPerRadian = 57.2957795130823208767981548141;

        /// <summary>
        /// Converts the given value in degrees to radians.
        /// </summary>
        /// <param name="degrees">The value in degrees.</param>
        /// <returns>The value in radians.</returns>
        public static double DegreesToRadians(double degrees) {
            // For example 180 * 0.01745329... gives about 3.14159.
            return degrees * RadiansPerDegree;
        }

        /// <summary>
        /// Converts the given value in radians to degrees.
        /// </summary>
        /// <param name="radians">The value in radians.</param>
        /// <returns>The value in degrees.</returns>
        public static double RadiansToDegrees(double radians) {
            return radians * DegreesPerRadian;
        }
        #region Methods - general 1

        /// <summary>
        /// Calculates the sine of an angle.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>The sine of the angle.</returns>
        public static double Sin(double angle) {
            return Math.Sin(angle);
        }

        /// <summary>
        /// Calculates the cosine of an angle.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>The cosine of the angle.</returns>
        public static double Cos(double angle) {
            return Math.Cos(angle);
        }

        /// <summary>
        /// Calculates the tangent of an angle.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>The tangent of the angle.</returns>
        public static double Tan(double angle) {
            return Math.Tan(angle);
        }

        /// <summary>
        /// Returns the angle in radians whose Sine is the specified number.
        /// </summary>
        /// <param name="angle">The number representing a Sine.</param>
        /// <returns>The angle.</returns>
        public static double ASin(double angle) {
            return Math.Asin(angle);
        }

        /// <summary>
        /// Returns the angle in radians whose Cosine is the specified number.
        /// </summary>
        /// <param name="angle">The number representing a Cosine.</param>
        /// <returns>The angle.</returns>
        public static double ACos(double angle) {
            return Math.Acos(angle);
        }

        /// <summary>
        /// Returns the angle in radians whose Tangent is the specified number.
        /// </summary>
        /// <param name="tangens">The number representing a Tangent.</param>
        /// <returns>The angle.</returns>
        public static double Atan(double tangens) {
            return Math.Atan(tangens);
        }

        /// <summary>
        /// Returns the angle whose tangent is the quotient of two specified numbers.
        /// </summary>
        /// <param name="y">The y coordinate of a point.</param>
        /// <param name="x">The x coordinate of a point.</param>
        /// <returns>The angle.</returns>
        public static double Atan2(double y, double x) {
            return Math.Atan2(y, x);
        }
        #endregion      

        #region Methods - general 2

        /// <summary>
        /// Returns the larger of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The larger number or reference to the larger number.</returns>
        public static double Max(double value1, double value2) {
            return Math.Max(value1, value2);
        }

        /// <summary>
        /// Returns the larger of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The larger number or reference to the larger number.</returns>
        public static float Max(float value1, float value2) {
            return Math.Max(value1, value2);
        }

        /// <summary>
        /// Returns the larger of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The larger number or reference to the larger number.</returns>
        public static int Max(int value1, int value2) {
            return Math.Max(value1, value2);
        }

        /// <summary>
        /// Returns the smaller of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The smaller number or reference to the smaller number.</returns>
        public static double Min(double value1, double value2) {
            return Math.Min(value1, value2);
        }

        /// <summary>
        /// Returns the smaller of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The smaller number or reference to the smaller number.</returns>
        public static float Min(float value1, float value2) {
            return Math.Min(value1, value2);
        }

        /// <summary>
        /// Returns the smaller of the specified two real numbers.
        /// </summary>
        /// <param name="value1">The first real number or reference to a real number.</param>
        /// <param name="value2">The second real number or reference to a real number.</param>
        /// <returns>The smaller number or reference to the smaller number.</returns>
        public static int Min(int value1, int value2) {
            return Math.Min(value1, value2);
        }

        /// <summary>
        /// Returns just the value, if it is inside the boundaries, otherwise the boundary value returns.
        /// </summary>
        /// <param name="val">The value. </param>
        /// <param name="minVal">The min boudary.</param>
        /// <param name="maxVal">The max boudary. </param>
        /// <returns>The value or a boundary value.</returns>
        public static int Clamp(int val, int minVal, int maxVal) {
            if (val > maxVal) {
                return maxVal;
            }
            if (val < minVal) {
                return minVal;
            }
            return val;
        }
        #endregion

        #region Methods - general 3

        /// <summary>
        /// Determines whether the specified values are nearly equal.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        /// <returns>Returns <c>true</c> if both values are in range (default is 0.00001); otherwise, <c>false</c>.</returns>
        public static bool NearEqual(float a, float b) {
            return NearEqual(a, b, EpsDefaultF);
        }

        /// <summary>
        /// Determines whether the specified values are nearly equal.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>
        /// Returns <c>true</c> if both values are in range given by tolerance; otherwise,
        /// <c>false</c>.
        /// </returns>
        public static bool NearEqual(float a, float b, float tolerance) {
            // The comparison is inclusive, so a difference exactly equal to the tolerance counts
            // as equal.
            return Abs(b - a) <= tolerance;
        }
        #endregion

        #region Methods - general 4 (SizeF)

        /// <summary>
        /// Determines whether the specified sizes are nearly equal.
        /// </summary>
        /// <param name="a">The first size.</param>
        /// <param name="b">The second size.</param>
        /// <returns>
        /// Returns <c>true</c> if both sizes are in range; otherwise, <c>false</c>.
        /// </returns>        
        public static bool NearEqual(SizeF a, SizeF b) {
            // Width and height are each compared with the float default tolerance 0.00001.
            return Util.NearEqual(a.Width, b.Width) && Util.NearEqual(a.Height, b.Height);
        }
        #endregion

        #region Methods - general 7

        /// <summary>
        /// Determines whether the specified values are nearly equal.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        /// <returns>Returns <c>true</c> if both values are in range (default is 0.00000001); otherwise, <c>false</c>.</returns>
        public static bool NearEqual(double a, double b) {
            return NearEqual(a, b, EpsDefault);
        }

        /// <summary>
        /// Determines whether the specified values are nearly equal.
        /// </summary>
        /// <param name="a">The first value.</param>
        /// <param name="b">The second value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>
        /// Returns <c>true</c> if both values are in range given by tolerance; otherwise,
        /// <c>false</c>.
        /// </returns>
        public static bool NearEqual(double a, double b, double tolerance) {
            return Abs(b - a) <= tolerance;
        }

        /// <summary>
        /// Determines whether the specified value is nearly zero.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <returns>Returns <c>true</c> if the values is between -0.00000001 and 0.00000001; otherwise, <c>false</c>.</returns>
        public static bool NearZero(double a) {
            return NearZero(a, EpsDefault);
        }

        /// <summary>
        /// Determines whether the specified value is nearly zero.
        /// </summary>
        /// <param name="a">The value.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <returns>
        /// Returns <c>true</c> if both values are in range given by tolerance; otherwise,
        /// <c>false</c>.
        /// </returns>
        public static bool NearZero(double a, double tolerance) {
            return Abs(a) <= tolerance;
        }

        /// <summary>
        /// Returns the value of the inverse square root of a specified number.
        /// </summary>
        /// <param name="number">A number that is greater than or equal to 0</param>
        /// <returns>One value.</returns>
        public static double InvSqrt(double number) {
            return 1.0 / Sqrt(number);
        }

        /// <summary>
        /// Returns the value of the square root of a specified number.
        /// </summary>
        /// <param name="number">A number that is greater than or equal to 0</param>
        /// <returns>A single precision floating point number.</returns>
        public static float Sqrt(float number) {
            // The float is widened to double without rounding, so tiny inputs keep their precision.
            return (float)Sqrt((double)number);
        }

        /// <summary>
        /// Returns the value of the square root of a specified number.
        /// </summary>
        /// <param name="number">A number that is greater than or equal to 0.</param>
        /// <returns>A real number.</returns>
        public static double Sqrt(double number) {
            return Math.Sqrt(number);
        }

        /// <summary>
        /// Returns the value of the first parameter to the power of to the second.
        /// </summary>
        /// <param name="x">The real number to be raised to a power.</param>
        /// <param name="y">A real number as power.</param>
        /// <returns>The exponential value.</returns>
        public static double Pow(double x, double y) {
            return Math.Pow(x, y);
        }

        /// <summary>
        /// Absolutes the value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>The absolute value.</returns>
        public static int Abs(int val) {
            return Math.Abs(val);
        }

        /// <summary>
        /// Absolutes the value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>The absolute value.</returns>
        public static float Abs(float val) {
            return Math.Abs(val);
        }

        /// <summary>
        /// Absolutes the value.
        /// </summary>
        /// <param name="val">The value.</param>
        /// <returns>The absolute value.</returns>
        public static double Abs(double val) {
            return Math.Abs(val);
        }
        #endregion

        #region Methods - indices + angels

        /// <summary>
        /// Normalize a given angle in a value range of 0 up to 2*PI.
        /// </summary>
        /// <param name="angle">The angle to be normilized.</param>
        /// <returns>Retuns the value normlized somthing between 0 and 2*PI.</returns>
        public static double NormalizeAngle(double angle) {
            return NormalizeAngle(angle, 0, TwoPI);
        }

        /// <summary>
        /// Normalize a given angle between the minVal and the maxVal.
        /// </summary>
        /// <param name="angle">The angle to be normilized.</param>
        /// <param name="minVal">The min boudary.</param>
        /// <param name="maxVal">The max boudary. </param>
        /// <returns>Retuns the value normlized somthing between 0 and 2*PI.</returns>
        public static double NormalizeAngle(double angle, double minVal, double maxVal) {
            // The angle is shifted by whole turns of 2*PI, not by maxVal - minVal, so the result
            // can stay outside a range narrower than one turn.
            while (angle > maxVal) {
                angle -= TwoPI;
            }

            // Values within EpsDefault of minVal snap to minVal so the loop below does not add a
            // turn for a tiny negative rounding error.
            if (NearEqual(angle, minVal)) {
                angle = minVal;
            } else {
                while (angle < minVal) {
                    angle += TwoPI;
                }
            }

            if (NearEqual(angle, maxVal)) {
                // For a full turn the upper boundary is folded back to minVal, so for example 2*PI
                // normalises to 0; for other ranges it snaps to maxVal.
                angle = NearEqual(maxVal - minVal, TwoPI) ? minVal : maxVal;
            }

            return angle;
        }

        /// <summary>
        /// Normalizes the given index between 0 and count-1.
        /// </summary>
        /// <param name="index">The index to normalized.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>        
        public static int NormalizeIndex(int index, int count) {
            // Only one count is added or subtracted, so the result is in range only for index
            // between -count and 2*count-1; for example index -1 with count 5 gives 4.
            if (index < 0) {
                return index + count;
            }
            if (index >= count) {
                return index - count;
            }
            return index;
        }
        #endregion

        #region Methods - rounding

        /// <summary>
        /// Rounds a specified real floating-point number to the default of 6 decimal places.
        /// </summary>
        /// <param name="number">A real floating-point number</param>
        /// <returns>The value of number rounded to 6 decimal places.</returns>
        public static double Round(double number) {
            return Round(number, 6);
        }
        
        /// <summary>
        /// Overload. Uses <see cref="MidpointRounding.AwayFromZero"/> always.
        /// </summary>
        public static double Round(double number, int digits) {
            // Midpoints round away from zero: 2.5 becomes 3 and -2.5 becomes -3, unlike the
            // default banker's rounding.
            return Math.Round(number, digits, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Rounds the given number to 5 decimal places.
        /// </summary>
        public static double Round(float number) {
            // Floor of value plus 0.5 rounds midpoints upward, so -0.000005 goes to 0 rather than
            // away from zero.
            return Math.Floor((number / 0.00001) + 0.5) * 0.00001;
        }

        /// <summary>
        /// This is just included for consistency with other similar-named casts, to avoid tortured code like:
        /// <c>float d = Math.Round((double)integerValue, 0);</c>
        /// </summary>
        /// <param name="number">Integer number to romans with cast to be equal to method Round(double number, int digits).</param>
        /// <returns></returns>
        public static double Round(int number) {
            return Round((double)number, 0);
        }

        /// <summary>
        /// Cast an integer into a float rounded.
        /// Another way:
        /// <code>(float) floatValue;</code>
        /// <code>return Round((double)integerValue, 0);</code>
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns>The float rounded</returns>
        public static float RoundF(int number) {
            // An int already has no fraction, so the rounding only converts the type.
            return (float)Math.Round((double)number, 0);
        }

        /// <summary>
        /// Rounding a float into an int.
        /// Another way:
        /// <code>(int) floatValue;</code>
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public static int RoundToInt(double number) {
            // Adding plus or minus 0.5 and truncating rounds halves away from zero: 2.5 gives 3
            // and -2.5 gives -3.
            double offset = (number < 0) ? -0.5 : 0.5;
            return (int)(number + offset);
        }

        /// <summary>
        /// Rounding a float into an int.
        /// Another way:
        /// <code>(int) floatValue;</code>
        /// </summary>
        /// <param name="number">The number.</param>
        /// <returns></returns>
        public static int RoundToInt(float number) {
            float offset = (number < 0) ? -0.5f : 0.5f;
            return (int)(number + offset);
        }

        /// <summary>
        /// Checks if a number contains a significant digit. 
        /// </summary>
        /// <param name="number">The number to check.</param>
        /// <param name="digit">The floating point decimal to check.</param> 
        /// <returns>Returns <c>true</c> if the given number has a significant digit at the given position otherwise <c>false</c> </returns> 
        /// <example> 
        /// <code> 
        /// double number = 0.254 
        /// double number1 = 0.953 
        /// double number2 = 1.2344 
        ///
        /// IsSignificantDigit(number, 2) will return true 
        /// IsSignificantDigit(number1, 2) will return false 
        /// IsSignificantDigit(number2, 1) will return false 
        /// IsSignificantDigit(0.12, 1) will return false 
        /// IsSignificantDigit(12.0, 1) will return false 
        /// </code> 
        /// </example> 
        public static bool IsSignificantDigit(double number, int digit) {
            if (digit < 1) {
                return false;
            }
            // For example 0.254 with digit 2 rounds to 0.3 at one decimal place.
            double rounded = Round(number, digit - 1);
            // The remainder of number divided by its rounded value; when the rounded value is 0
            // the remainder is NaN and both comparisons below return false.
            double rest = number % rounded;
            // The threshold is 10 to the power of -digit; for digit 2 this is 0.01.
            double pow = Pow(0.1, digit);
            if (number < 0) {
                // For negative numbers the remainder is negative, so the threshold is mirrored.
                return NearEqual(rest, -pow) || rest < -pow;
            }
            return NearEqual(rest, pow) || rest > pow;
        }

        /// <summary>
        /// The fractional part of a <see cref="Double"/> value.
        /// </summary>
        /// <param name="a">The value of which the fraction should be calculated.</param>
        /// <returns>
        /// A <see cref="Double"/> which holds the fractional part of the <paramref name="a"/> argument.
        /// For values not greater than <code>0.0</code> the value of <code>1.0</code> is added to
        /// the result.
        /// </returns>
        public static double Fraction(double a) {
            // For a negative or zero value one is added, so -0.25 gives 0.75 and 0 gives 1, never
            // 0.
            return a > 0 ? a - (int)a : a - (int)a + 1;
        }
        #endregion

        #region Methods - ceils

        /// <summary>
        /// Rounds a floating-point number to  6 decimal places.
        /// </summary>
        /// <param name="number">A real number</param>
        /// <returns>The rouded up value of number. If inside tolereance the the value of number.</returns>
        public static double RoundUp(double number) {
            // Truncation toward zero; for negative numbers this is already the ceiling, so no one is
            // added, for example -2.5 gives -2.
            double truncated = Round((int)number, 0);
            // Within EpsDefault of the truncated value the number counts as whole and is returned
            // unchanged, for example 3.000000001 gives 3.
            return (NearEqual(truncated, number) || number < 0) ? truncated : truncated + 1;
        }

        /// <summary>
        /// Rounds a floating-point number to  6 decimal places.
        /// </summary>
        /// <param name="number">A real number</param>
        /// <returns>The rouded up value of number. If inside tolereance the the value of number.</returns>
        public static float RoundUp(float number) {
            float truncated = RoundF((int)number);
            // The float overload compares with the float default tolerance 0.00001; as above, a
            // negative number's truncation is already its ceiling.
            return (NearEqual(truncated, number) || number < 0) ? truncated : truncated + 1;
        }
        #endregion

        #region Methods - randoms

        /// <summary>
        /// Returns a random number in Range between the given values.
        /// </summary>
        /// <param name="min">The lower value of Interval.</param>
        /// <param name="max">The upper value of Interval.</param>
        /// <returns>A random number in the given Range.</returns>
        public static double RangeRandom(double min, double max) {
            // The result lies in [min, max], with max reachable when UnitRandom returns its upper
            // end.
            return (max - min) * UnitRandom() + min;
        }

        /// <summary>
        /// Returns a random number within the range [0.0 .. 1.0).
        /// </summary>
        /// <returns>A random number within the range [0.0 .. 1.0).</returns>
        public static double UnitRandom() {
            // Next(int.MaxValue) never reaches int.MaxValue, so the quotient is below 1; the
            // shared Random instance is not guarded for use from several threads.
            return _rnd.Next(int.MaxValue) / (double)int.MaxValue;
        }

        /// <summary>
        /// Returns a random number within the range [-1.0 .. 1.0).
        /// </summary>
        /// <returns>A random number within the range [-1.0 .. 1.0).</returns>
        public static double SymmetricRandom() {
            // Maps [0, 1) to [-1, 1).
            return 2 * UnitRandom() - 1;
        }
        #endregion

        #region Methods - other

        /// <summary>
        /// Calculates the surface normal for three points.
        /// </summary>
        /// <param name="v1">first point.</param>
        /// <param name="v2">second point.</param>
        /// <param name="v3">third point.</param>
        /// <returns>surface normal with the nx, ny, nz and k values.</returns>
        public static Vector4 CalculateFaceNormal(Vector3 v1, Vector3 v2, Vector3 v3) {
            Vector3 normal = CalculateBasicFaceNormal(v1, v2, v3);
            // The fourth component is the plane constant k chosen so that n·v1 + k = 0, making v1
            // lie on the plane.
            return new Vector4(normal.x,
                               normal.y,
                               normal.z,
                               -normal.DotProduct(v1)
                );
        }

        /// <summary>
        /// Calculates the normalised surface normal for three points.
        /// </summary>
        /// <param name="v1">first point.</param>
        /// <param name="v2">second point.</param>
        /// <param name="v3">third point.</param>
        /// <returns>normalised surface normal.</returns>
        public static Vector3 CalculateBasicFaceNormal(Vector3 v1, Vector3 v2, Vector3 v3) {
            // The normal points along (v2 - v1) x (v3 - v1), so it follows the winding v1, v2, v3;
            // swapping two points flips it.
            Vector3 normal = (v2 - v1).CrossProduct(v3 - v1);
            normal.Normalize();
            return normal;
        }

        /// <summary>
        /// Calculates the normalized tangentspace vector for the given parameters which are known
        /// from triangles.
        /// </summary>
        /// <param name="position1">The position a triangle.</param>
        /// <param name="position2">The position a triangle.</param>
        /// <param name="position3">The position a triangle.</param>
        /// <param name="u1">The u texture coordinate.</param>
        /// <param name="v1">The v texture coordinate.</param>
        /// <param name="u2">The u texture coordinate.</param>
        /// <param name="v2">The v texture coordinate.</param>
        /// <param name="u3">The u texture coordinate.</param>
        /// <param name="v3">The v texture coordinate.</param>
        /// <returns>Retruns the normlized tangentspace vector.</returns>
        public static Vector3 CalculateTangentSpaceVector(
            Vector3 position1,
            Vector3 position2,
            Vector3 position3,
            double u1,
            double v1,
            double u2,
            double v2,
            double u3,
            double v3
            ) {
            Vector3 edge1 = position1 - position2;
            Vector3 edge2 = position3 - position1;
            Vector3 normal = edge2.CrossProduct(edge1);
            normal.Normalize();
            double deltaV1 = v1 - v2;
            double deltaV2 = v3 - v1;
            // P combines the edges weighted by the v deltas, and Q below by the u deltas; both are
            // normalised before the handedness check.
            Vector3 P = deltaV2 * edge1 - deltaV1 * edge2;
            P.Normalize();
            double deltaU1 = u1 - u2;
            double deltaU2 = u3 - u1;
            Vector3 Q = deltaU2 * edge1 - deltaU1 * edge2;
            Q.Normalize();
            // S is compared with the face normal to detect a mirrored texture mapping.
            Vector3 S = P.CrossProduct(Q);
            // Did we end up with a reflection?
            if (S.DotProduct(normal) < 0.0) {
                // Reflection detected.
                // Invert TSplitVector to restore right-handed tangent space
                P = -P;
                // Q is flipped with P but only P is returned.
                Q = -Q;
            }
            return P;
        }

        /// <summary>
        /// Checks, if the given point is in the 2d triangle.
        /// </summary>
        /// <param name="px">The x coordinate of the point.</param>
        /// <param name="py">The y coordinate of the point.</param>
        /// <param name="ax">The x coordinate of the first triangle point.</param>
        /// <param name="ay">The y coordinate of the first triangle point.</param>
        /// <param name="bx">The x coordinate of the second triangle point.</param>
        /// <param name="by">The y coordinate of the second triangle point.</param>
        /// <param name="cx">The x coordinate of the third triangle point.</param>
        /// <param name="cy">The y coordinate of the third triangle point.</param>
        /// <returns><c>true</c> if the point is in the triangle, otherwise false>.</returns>
        public static bool PointInTri2D(
            double px, double py,
            double ax, double ay,
            double bx, double by,
            double cx, double cy) {
            double v0x = bx - ax;
            double v0y = by - ay;
            double v1x = px - bx;
            double v1y = py - by;

            // The sign of the cross product of edge AB and vector BP says which side of AB the
            // point lies on; the point is inside only if all three edges give the same side.
            bool sign = ((v0x*v1y) - (v0y*v1x) >= 0);

            v0x = cx - bx;
            v0y = cy - by;
            v1x = px - cx;
            v1y = py - cy;

            // Differing sides for edge BC means the point is outside.
            if ((((v0x*v1y) - (v0y*v1x)) >= 0) != sign)
                return false;

            v0x = ax - cx;
            v0y = ay - cy;
            v1x = px - ax;
            v1y = py - ay;

            // Points on an edge give a cross product of 0, which counts as the >= 0 side, so the
            // result on edges depends on the winding of the triangle.
            if ((((v0x*v1y) - (v0y*v1x)) >= 0) != sign)
                return false;

            // Works for either winding order, because only agreement between the three signs is
            // tested.
            return true;
        }

        /// <summary>
        /// Calculate a concrete point of an ellipse, given by the radius in x and y direction
        /// and the angle of rotation (phi) around the center (cx, cy) of the ellipse.
        /// </summary>
        /// <param name="radiusX">The halved main axis of the ellipse.</param>
        /// <param name="radiusY">The halved minor axis of the ellipse.</param>
        /// <param name="phi">The angle of rotation of the ellipse.</param>
        /// <returns>The point of the ellipse.</returns>
        public static Vector2 CalculateEllipsePoint(double radiusX, double radiusY, double phi) {
            Vector2 v = new Vector2();
            double h, h2;
            // Both radii are squared, so negative radii behave like their absolute values here.
            double rx2 = radiusX*radiusX, ry2 = radiusY*radiusY;
            double cosPhi = Cos(phi), sinPhi = Sin(phi);
            double cos2 = cosPhi*cosPhi, sin2 = sinPhi*sinPhi;
            if (rx2 > 0.0 && ry2 > 0.0) {
                // This is the polar radius of an axis-aligned ellipse at angle phi; with rx 2 and
                // ry 1 it gives 2 at phi 0 and 1 at phi PI/2.
                h2 = rx2*ry2/(rx2*sin2 + ry2*cos2);
                h = Sqrt(h2);
            } else {
                // rx <= 0 oder ry <= 0
                h = 1.0;
            }

            // With a zero radius h is 1, so the result is a point on the unit circle in the
            // direction phi.
            v.x = h*cosPhi;
            v.y = h*sinPhi;

            return v;
        }

        /// <summary>
        /// Calculates the normalized direction to the sun for a given point in time and place.
        /// </summary>
        /// <param name="date">The point in time.</param>
        /// <param name="longitude">The geographic longitude in radians.</param>
        /// <param name="latitude">The geographic latitude in radians.</param>
        /// <returns>The normalized direction to the sun.</returns>
        public static Vector3 GetSunDirection(DateTime date, double longitude, double latitude) {
            // Modified julian date.
            int year = date.Month <= 2 ? date.Year - 1 : date.Year;
            // January and February are counted as months 13 and 14 of the previous year so the
            // leap day falls at the end of the counted year.
            int month = date.Month <= 2 ? date.Month + 12 : date.Month;
            // Forms a sortable yyyymmdd number; dates up to 15821004 use the Julian leap-year
            // rule, later dates the Gregorian one.
            double dateNumber = 10000d * date.Year + 100d * date.Month + date.Day;
            int leapDays = dateNumber <= 15821004.1
                ? -2 + (year + 4716) / 4 - 1179
                : year / 400 - year / 100 + year / 4;
            double yearDays = 365d * year - 679004d;
            double dayFraction = (date.Hour + date.Minute / 60d + date.Second / 3600d) / 24d;
            // Whole months are counted with the 30.6001 factor; this is the start of the day plus
            // the time of day as a fraction of 24 hours.
            double mjd = yearDays + leapDays + (int)(30.6001 * (month + 1)) + date.Day + dayFraction;
            // Julian centuries since the epoch day 51544.5.
            double centuries = (mjd - 51544.5) / 36525d;

            // Ecliptic longitude of the sun.
            double meanAnomaly = TwoPI * Fraction(0.993133 + 99.997361 * centuries);
            // The equation-of-centre correction in arc seconds; 1296000 below is the number of arc
            // seconds in a full turn.
            double deltaLongitude = 6893d * Math.Sin(meanAnomaly) + 72d * Math.Sin(2d * meanAnomaly);
            // Fraction keeps the value in one turn before it is scaled to radians.
            double eclipticLongitude = TwoPI * Fraction(0.7859453 + meanAnomaly / TwoPI
                + (6191.2 * centuries + deltaLongitude) / 1296000d);

            // Equatorial coordinates.
            double sinLongitude = Math.Sin(eclipticLongitude);
            double cosLongitude = Math.Cos(eclipticLongitude);
            double eqY = 0.91748 * sinLongitude;
            double eqZ = 0.39778 * sinLongitude;
            // rho is the projection onto the equator plane; eqZ is a sine at most 0.39778, so the
            // root never goes negative.
            double rho = Math.Sqrt(1d - eqZ * eqZ);
            double declination = 57.29577951308232 * Math.Atan(eqZ / rho);
            // The factor converts 2*atan to hours; the half-angle form covers the full circle, and
            // negative results are moved into 0 to 24 below.
            double rightAscension = 7.639437268410976 * Math.Atan(eqY / (cosLongitude + rho));
            if (rightAscension < 0d) {
                rightAscension += 24d;
            }

            // Local sidereal time.
            double lambda = -longitude * 360d / TwoPI;
            double mjd0 = (int)mjd;
            // (int) truncates toward zero; for negative dates this steps down so mjd0 is the start
            // of the day.
            if (mjd0 > mjd) {
                mjd0--;
            }
            double universalTime = (mjd - mjd0) * 24d;
            double centuries0 = (mjd0 - 51544.5) / 36525d;
            double siderealTime = 6.697374558 + 1.0027379093 * universalTime
                + (8640184.812866 + (0.093104 - 6.2e-06 * centuries0) * centuries0) * centuries0 / 3600d;
            // Sidereal time in hours, wrapped into 0 to 24 by Fraction.
            double localSiderealTime = 24d * Fraction((siderealTime - lambda / 15d) / 24d);
            // Hour angle in degrees; 15 degrees per hour.
            double hourAngle = 15d * (localSiderealTime - rightAscension);

            // Horizontal coordinates.
            double cosLatitude = Math.Cos(latitude);
            double sinLatitude = Math.Sin(latitude);
            double cosDeclination = Math.Cos(declination * TwoPI / 360d);
            double sinDeclination = Math.Sin(declination * TwoPI / 360d);
            double cosHourAngle = Math.Cos(hourAngle * TwoPI / 360d);
            double sinHourAngle = Math.Sin(hourAngle * TwoPI / 360d);
            double horX = cosDeclination * sinLatitude * cosHourAngle - sinDeclination * cosLatitude;
            double horY = cosDeclination * sinHourAngle;
            double horZ = cosDeclination * cosLatitude * cosHourAngle + sinDeclination * sinLatitude;
            double horXY2 = horX * horX + horY * horY;
            // The angle is shifted into 0 to 2*PI and then measured from the other side by PI -
            // azimuth before building the vector.
            double azimuth = Math.Atan2(horY, horX);
            if (azimuth < 0d) {
                azimuth += TwoPI;
            }
            azimuth = PI - azimuth;
            double altitude = Math.Atan2(horZ, Math.Sqrt(horXY2));
            // The vector is unit length already by construction; Normalized only guards against
            // rounding.
            return new Vector3(-Math.Cos(altitude) * Math.Sin(azimuth),
                               Math.Cos(altitude) * Math.Cos(azimuth),
                               Math.Sin(altitude)).Normalized();
        }

        /// <summary>
        /// Calculates the normalized direction to the moon for a given point in time and place.
        /// </summary>
        /// <param name="date">The point in time.</param>
        /// <param name="longitude">The geographic longitude in radians.</param>
        /// <param name="latitude">The geographic latitude in radians.</param>
        /// <returns>The normalized direction to the moon.</returns>
        public static Vector3 GetMoonDirection(DateTime date, double longitude, double latitude) {
            // Modified julian date.
            int year = date.Month <= 2 ? date.Year - 1 : date.Year;
            // Same date arithmetic as in GetSunDirection; both methods must be changed together.
            int month = date.Month <= 2 ? date.Month + 12 : date.Month;
            double dateNumber = 10000d * date.Year + 100d * date.Month + date.Day;
            int leapDays = dateNumber <= 15821004.1
                ? -2 + (year + 4716) / 4 - 1179
                : year / 400 - year / 100 + year / 4;
            double yearDays = 365d * year - 679004d;
            double dayFraction = (date.Hour + date.Minute / 60d + date.Second / 3600d) / 24d;
            double mjd = yearDays + leapDays + (int)(30.6001 * (month + 1)) + date.Day + dayFraction;
            double centuries = (mjd - 51544.5) / 36525d;

            // Mean elements of the lunar orbit.
            double meanLongitude = Fraction(0.606433 + 1336.855225 * centuries);
            double moonAnomaly = TwoPI * Fraction(0.374897 + 1325.55241 * centuries);
            double sunAnomaly = TwoPI * Fraction(0.993133 + 99.997361 * centuries);
            double elongation = TwoPI * Fraction(0.827361 + 1236.853086 * centuries);
            double nodeDistance = TwoPI * Fraction(0.259086 + 1342.227825 * centuries);

            // Perturbations in longitude and latitude.
            double deltaLongitude = 22640d * Math.Sin(moonAnomaly)
                - 4586d * Math.Sin(moonAnomaly - 2d * elongation)
                + 2370d * Math.Sin(2d * elongation)
                + 769d * Math.Sin(2d * moonAnomaly)
                - 668d * Math.Sin(sunAnomaly)
                - 412d * Math.Sin(2d * nodeDistance)
                - 212d * Math.Sin(2d * moonAnomaly - 2d * elongation)
                - 206d * Math.Sin(moonAnomaly + sunAnomaly - 2d * elongation)
                + 192d * Math.Sin(moonAnomaly + 2d * elongation)
                - 165d * Math.Sin(sunAnomaly - 2d * elongation)
                - 125d * Math.Sin(elongation)
                - 110d * Math.Sin(moonAnomaly + sunAnomaly)
                + 148d * Math.Sin(moonAnomaly - sunAnomaly)
                - 55d * Math.Sin(2d * nodeDistance - 2d * elongation);
            // 206264.8062 is the number of arc seconds per radian, turning the arc second sums
            // into radians.
            double argument = nodeDistance
                + (deltaLongitude + 412d * Math.Sin(2d * nodeDistance) + 541d * Math.Sin(sunAnomaly)) / 206264.8062;
            double nodeElongation = nodeDistance - 2d * elongation;
            double deltaLatitude = -526d * Math.Sin(nodeElongation)
                + 44d * Math.Sin(moonAnomaly + nodeElongation)
                - 31d * Math.Sin(-moonAnomaly + nodeElongation)
                - 23d * Math.Sin(sunAnomaly + nodeElongation)
                + 11d * Math.Sin(-sunAnomaly + nodeElongation)
                - 25d * Math.Sin(-2d * moonAnomaly + nodeDistance)
                + 21d * Math.Sin(-moonAnomaly + nodeDistance);
            // The longitude correction in arc seconds is turned into turns by dividing by 1296000.
            double eclipticLongitude = TwoPI * Fraction(meanLongitude + deltaLongitude / 1296000d);
            double eclipticLatitude = (18520d * Math.Sin(argument) + deltaLatitude) / 206264.8062;

            // Equatorial coordinates.
            double cosLatitudeEcl = Math.Cos(eclipticLatitude);
            double eclX = cosLatitudeEcl * Math.Cos(eclipticLongitude);
            double eclY = cosLatitudeEcl * Math.Sin(eclipticLongitude);
            double eclZ = Math.Sin(eclipticLatitude);
            // Rotation from ecliptic to equatorial coordinates about the x axis with the same
            // cosine and sine factors as in GetSunDirection.
            double eqY = 0.91748 * eclY - 0.39778 * eclZ;
            double eqZ = 0.39778 * eclY + 0.91748 * eclZ;
            double rho = Math.Sqrt(1d - eqZ * eqZ);
            double declination = 57.29577951308232 * Math.Atan(eqZ / rho);
            // Unlike the sun, the moon is off the ecliptic, so eclX is used in place of the plain
            // cosine.
            double rightAscension = 7.639437268410976 * Math.Atan(eqY / (eclX + rho));
            if (rightAscension < 0d) {
                rightAscension += 24d;
            }

            // Local sidereal time.
            double lambda = -longitude * 360d / TwoPI;
            double mjd0 = (int)mjd;
            if (mjd0 > mjd) {
                mjd0--;
            }
            double universalTime = (mjd - mjd0) * 24d;
            double centuries0 = (mjd0 - 51544.5) / 36525d;
            double siderealTime = 6.697374558 + 1.0027379093 * universalTime
                + (8640184.812866 + (0.093104 - 6.2e-06 * centuries0) * centuries0) * centuries0 / 3600d;
            double localSiderealTime = 24d * Fraction((siderealTime - lambda / 15d) / 24d);
            double hourAngle = 15d * (localSiderealTime - rightAscension);

            // Horizontal coordinates.
            double cosLatitude = Math.Cos(latitude);
            double sinLatitude = Math.Sin(latitude);
            double cosDeclination = Math.Cos(declination * TwoPI / 360d);
            double sinDeclination = Math.Sin(declination * TwoPI / 360d);
            double cosHourAngle = Math.Cos(hourAngle * TwoPI / 360d);
            double sinHourAngle = Math.Sin(hourAngle * TwoPI / 360d);
            double horX = cosDeclination * sinLatitude * cosHourAngle - sinDeclination * cosLatitude;
            double horY = cosDeclination * sinHourAngle;
            double horZ = cosDeclination * cosLatitude * cosHourAngle + sinDeclination * sinLatitude;
            double horXY2 = horX * horX + horY * horY;
            double azimuth = Math.Atan2(horY, horX);
            if (azimuth < 0d) {
                azimuth += TwoPI;
            }
            azimuth = PI - azimuth;
            double altitude = Math.Atan2(horZ, Math.Sqrt(horXY2));
            return new Vector3(-Math.Cos(altitude) * Math.Sin(azimuth),
                               Math.Cos(altitude) * Math.Cos(azimuth),
                               Math.Sin(altitude)).Normalized();
        }

        /// <summary>
        /// Parses a numeric string. Commas are treated as decimal points. If the string is no plain
        /// number, it is evaluated as a mathematical expression.
        /// </summary>
        /// <param name="numericString">The string to parse.</param>
        /// <returns>The parsed value or <see cref="ParseError"/> if parsing failed.</returns>
        public static double ParseNumericString(string numericString) {
            // Null and empty input return the sentinel ParseError instead of throwing, so callers
            // must compare against it; a real value equal to it cannot be told apart.
            if (string.IsNullOrEmpty(numericString)) {
                return ParseError;
            }
            double value;
            try {
                // Commas become points, so "1,5" reads as 1.5; a thousands separator is misread
                // the same way.
                string normalized = numericString.Replace(',', '.');
                // XmlConvert parses with the invariant XML number format, independent of the
                // current culture.
                value = XmlConvert.ToDouble(normalized);
                return value;
            } catch (Exception e) {
                // Any parse failure is logged and the string then falls through to the expression
                // evaluator.
                Logging.Log(null, e);
            }
            TextCalculatorResult result;
            // The original text, with its commas, is passed to the calculator, not the normalised
            // string.
            value = TextCalculator.Calculate(numericString, out result);
            if (result == TextCalculatorResult.Ok) {
                return value;
            }
            return ParseError;
        }
        #endregion

        /// <summary>
        /// Signs of numbers
        /// </summary>
        public enum Sign {
            /// <summary>A negative value.</summary>
            Negative = -1,
            /// <summary>A zero that has sign.</summary>
            Zero = 0,
            /// <summary>A positive value.</summary>
            Positive = 1
        }

        /// <summary>
        /// Where does a vector lie with respect to a line.
        /// </summary>
        public enum VectorSide {
            /// <summary>Vector lies on the left-hand side relative to the line.</summary>
            LeftSide = 1,
            /// <summary>Vector is collinear to the line.</summary>
            Collinear = 0,
            /// <summary>Vector lies on the right-hand side relative to the line.</summary>
            RightSide = -1,
            /// <summary>Other name used by callers.</summary>
            COLLINEAR = Collinear
        }

        /// <summary>
        /// Classifications for where an object lies compared to a plane.
        /// </summary>
        public enum PlaneSide {
            /// <summary>Object lies on the plane.</summary>
            Coplanar = 0,
            /// <summary>Object lies in front of the plane.</summary>
            Positive = 1,
            /// <summary>Object lies behind the plane.</summary>
            Negative = 2,
            /// <summary>Other names used by callers.</summary>
            OnPlane = Coplanar, Front = Positive, Behind = Negative, Below = Negative,
            /// <summary>
            /// Names of the clip-plane tests, whose normals point out of the clipped space: Inside is
            /// on the plane, Left behind it (inside the space), Right in front of it (outside).
            /// </summary>
            Inside = Coplanar, Left = Negative, Right = Positive
        }

        /// <summary>
        /// Describes an enumeration that defines axis.
        /// </summary>
        public enum AxisType {
            /// <summary>
            /// x axis.
            /// </summary>
            XAxis,

            /// <summary>
            /// y axis.
            /// </summary>
            YAxis,

            /// <summary>
            /// z axis.
            /// </summary>
            ZAxis,

            /// <summary>Short names used by callers.</summary>
            X = XAxis, Y = YAxis, Z = ZAxis,
            // Names of the surface editor.
            AX_X = XAxis, AX_Y = YAxis, AX_Z = ZAxis,
            // Names of the roof elements (FenviVan's MelvaTix)
            XY = ZAxis
        }

        /// <summary>
        /// Describes an enumeration that defines planes for droping.
        /// </summary>
        public enum DropPlane {
            /// <summary>
            /// to drop all points to the x plane.
            /// </summary>
            PlaneX,

            /// <summary>
            /// to drop all points to the y plane.
            /// </summary>
            PlaneY,

            /// <summary>
            /// to drop all points to the z plane.
            /// </summary>
            PlaneZ,
        }

        /// <summary>
        /// Describes an enumeration that defines planes.
        /// </summary>
        public enum PlaneType {
            /// <summary>
            /// x-y plane.
            /// </summary>
            PlaneXY,

            /// <summary>
            /// x-z plane.
            /// </summary>
            PlaneXZ,

            /// <summary>
            /// y-z plane.
            /// </summary>
            PlaneYZ,

            /// <summary>
            /// plane dependend on multiple projections.
            /// </summary>
            PlaneSelf,

            /// <summary>Other names used by callers.</summary>
            XY = PlaneXY, XZ = PlaneXZ, YZ = PlaneYZ, Self = PlaneSelf
        }

        /// <summary>
        /// Describes an enumeration that defines winding rules.
        /// </summary>
        public enum WindingRule {
            /// <summary>
            /// clockwise
            /// </summary>
            Clockwise = -1,

            /// <summary>
            /// None
            /// </summary>
            None = 0,

            /// <summary>
            /// counterclockwise
            /// </summary>
            CounterClockwise = 1,

            /// <summary>
            /// not given: the winding is left as it is
            /// </summary>
            Undefined = 2,

            /// <summary>Positive signed area, another name of CounterClockwise.</summary>
            Positive = CounterClockwise,

            /// <summary>
            /// No single orientation: a self-crossing outline is filled by the even-odd rule.
            /// </summary>
            EvenOdd = Undefined,
            // Names of the surface editor.
            clockwise = Clockwise, ClockWise = Clockwise, counterClockwise = CounterClockwise, Unknown = Undefined,
            // Names of the roof elements (FenviVan's MelvaTix)
            FILL_NONZERO = CounterClockwise, FILL_POSITIVE = Clockwise,
            // Names of the roof elements (FenviVan's MelvaTix)
            CW = Clockwise, CCW = CounterClockwise,
            // Names of the RoofConsEx plug-in (DortaRo)
            NonZero = FILL_NONZERO, ccw = CounterClockwise
        }

        /// <summary>
        /// The generic double interpolator.
        /// </summary>
        public static GenericInterpolator<double, DoubleCalculator> DoubleInterpolator {
            get {
                // One shared instance for all callers.
                return _doubleInterpolator;
            }
        }

        private static readonly GenericInterpolator<double, DoubleCalculator> _doubleInterpolator
        = new GenericInterpolator<double, DoubleCalculator>();

        /// <summary>
        /// The generic 2d vector interpolator.
        /// </summary>
        public static GenericInterpolator<Vector2, Vector2Calculator> Vector2Interpolator {
            get {
                return _vector2Interpolator;
            }
        }

        private static readonly GenericInterpolator<Vector2, Vector2Calculator> _vector2Interpolator
        = new GenericInterpolator<Vector2, Vector2Calculator>();

        /// <summary>
        /// The generic 3d vector interpolator.
        /// </summary>
        public static GenericInterpolator<Vector3, Vector3Calculator> Vector3Interpolator {
            get {
                return _vector3Interpolator;
            }
        }

        private static readonly GenericInterpolator<Vector3, Vector3Calculator> _vector3Interpolator
        = new GenericInterpolator<Vector3, Vector3Calculator>();
    }
}
