using System;
using System.Diagnostics.CodeAnalysis;

namespace Brivelin.CyMath.Interpolation
{
    /// <summary>
    /// <see cref="GenericInterpolator{T,C}"/> helps with common interpolation math.
    /// Methods provide interpolation in both accurate and fast modes with
    /// several common interpolation types available.
    /// </summary>
    /// <typeparam name="T">Type contained in the data set. For example,
    /// <see cref="Vector3"/> or <c>double</c>.</typeparam>
    /// <typeparam name="C">A struct specifying the math for the underlying
    /// <typeparamref name="T"/> type. This seperate calculation class is used
    /// because generics in C# do not provide enough constraints for flexible
    /// math operations.</typeparam>
    public partial class GenericInterpolator<T, C>
        where T : new()
        where C : IInterpolationCalculator<T>, new()
    {
        /// <summary>
        /// Initializes the interpolation calculator.
        /// </summary>
        static GenericInterpolator()
        {
            // The calculator is created once per closed generic type and shared by every instance,
            // so C should hold no per-call state.
            calculator = new C();
        }

        /// <summary>
        /// Flag to use lookup tables for cosine interpolation instead of
        /// calculating the cosine directly.
        /// </summary>
        /// <value><c>true</c> to indicate the lookup table should be used;
        /// otherwise, <c>false</c>.</value>
        public bool UseLookupTables = true;

        /// <summary>
        /// A lookup table for cosine operations. Please note, the cosine
        /// function is mapped to a range between 0 and 1. If a value outside
        /// that range is requested, the application may cause a fatal error.
        /// </summary>
        private static readonly double[] cosineLookupTable = // y = 0.5 + cos(pi + pi*x)/2; range(0-1, 251 steps)
            {
                0.0, 3.94778980919e-05, 0.00015790535835003, 0.000355263679705398, 0.000631521696991266,
                0.000986635785864221, 0.00142054986969303, 0.00193319542841375, 0.00252449150934991, 0.0031943447399958,
                0.00394264934276106, 0.00476928715167435, 0.00567412763104297, 0.00665702789606598, 0.00771783273539733,
                0.00885637463565569, 0.0100724738078766, 0.0113659382159033, 0.0127365636067114, 0.0141841335426631,
                0.0157084194356845, 0.0173091805833631, 0.018986164206957, 0.0207391054913121, 0.0225677276266785,
                0.0244717418524232, 0.0264508475026278, 0.0285047320535678, 0.030633071173063, 0.032835528771694,
                0.0351117570558743, 0.037461396582771, 0.0398840763170649, 0.0423794136895413, 0.0449470146575022,
                0.0475864737669903, 0.0502973742168145, 0.0530792879243682, 0.0559317755932278, 0.0588543867825234,
                0.0618466599780683, 0.0649081226652372, 0.0680382914035824, 0.0712366719031739, 0.0745027591026541,
                0.0778360372489925, 0.0812359799789292, 0.0847020504020938, 0.0882337011857864, 0.0918303746414081,
                0.0954915028125264, 0.0992165075645619, 0.103004800676082, 0.106855783931691, 0.110768849216488,
                0.114743378612105, 0.118778744494276, 0.122874309631948, 0.127029427287909, 0.131243441320913,
                0.135515686289294, 0.139845487556047, 0.144232161395357, 0.148675015100576, 0.153173347093598,
                0.157726447035656, 0.162333595939488, 0.166994066282874, 0.171707122123522, 0.176472019215278,
                0.181288005125655, 0.18615431935465, 0.191070193454833, 0.196034851152698, 0.201047508471241,
                0.206107373853764, 0.211213648288867, 0.216365525436622, 0.221562191755906, 0.226802826632866,
                0.232086602510502, 0.237412685019352, 0.242780233109247, 0.24818839918212, 0.253636329225855,
                0.259123162949143, 0.264648033917334, 0.270210069689257, 0.275808391954984, 0.281442116674534,
                0.287110354217464, 0.292812209503358, 0.298546782143169, 0.304313166581399, 0.3101104522391,
                0.315937723657661, 0.321794060643375, 0.327678538412742, 0.333590227738507, 0.339528195096396,
                0.345491502812527, 0.351479209211483, 0.357490368765012, 0.363524032241338, 0.369579246855052,
                0.375655056417573, 0.381750501488138, 0.38786461952531, 0.393996445038973, 0.400145009742797,
                0.406309342707138, 0.412488470512362, 0.418681417402559, 0.424887205439622, 0.431104854657682,
                0.437333383217848, 0.443571807563259, 0.449819142574393, 0.456074401724629, 0.462336597236034,
                0.468604740235344, 0.474877840910116, 0.481154908665033, 0.487434952278332, 0.493716980058324,
                0.5, 0.506283019941677, 0.512565047721669, 0.518845091334968, 0.525122159089885,
                0.531395259764657, 0.537663402763967, 0.543925598275372, 0.550180857425608, 0.556428192436741,
                0.562666616782153, 0.56889514534232, 0.575112794560379, 0.581318582597442, 0.587511529487639,
                0.593690657292863, 0.599854990257204, 0.606003554961028, 0.612135380474691, 0.618249498511863,
                0.624344943582428, 0.630420753144949, 0.636475967758663, 0.642509631234989, 0.648520790788518,
                0.654508497187475, 0.660471804903605, 0.666409772261494, 0.672321461587259, 0.678205939356626,
                0.68406227634234, 0.689889547760901, 0.695686833418602, 0.701453217856832, 0.707187790496643,
                0.712889645782537, 0.718557883325467, 0.724191608045017, 0.729789930310744, 0.735351966082667,
                0.740876837050858, 0.746363670774146, 0.751811600817881, 0.757219766890754, 0.762587314980648,
                0.767913397489499, 0.773197173367135, 0.778437808244095, 0.783634474563379, 0.788786351711134,
                0.793892626146237, 0.79895249152876, 0.803965148847303, 0.808929806545168, 0.813845680645351,
                0.818711994874345, 0.823527980784723, 0.828292877876479, 0.833005933717126, 0.837666404060513,
                0.842273552964345, 0.846826652906403, 0.851324984899425, 0.855767838604643, 0.860154512443954,
                0.864484313710706, 0.868756558679088, 0.872970572712092, 0.877125690368052, 0.881221255505725,
                0.885256621387895, 0.889231150783512, 0.89314421606831, 0.896995199323918, 0.900783492435439,
                0.904508497187474, 0.908169625358592, 0.911766298814214, 0.915297949597907, 0.918764020021071,
                0.922163962751008, 0.925497240897347, 0.928763328096826, 0.931961708596418, 0.935091877334763,
                0.938153340021932, 0.941145613217477, 0.944068224406773, 0.946920712075632, 0.949702625783186,
                0.95241352623301, 0.955052985342498, 0.957620586310459, 0.960115923682936, 0.962538603417229,
                0.964888242944126, 0.967164471228306, 0.969366928826937, 0.971495267946432, 0.973549152497373,
                0.975528258147577, 0.977432272373322, 0.979260894508688, 0.981013835793043, 0.982690819416637,
                0.984291580564316, 0.985815866457337, 0.987263436393289, 0.988634061784097, 0.989927526192124,
                0.991143625364345, 0.992282167264603, 0.993342972103934, 0.994325872368957, 0.995230712848326,
                0.996057350657239, 0.996805655260004, 0.99747550849065, 0.998066804571586, 0.998579450130307,
                0.999013364214136, 0.999368478303009, 0.999644736320295, 0.99984209464165, 0.999960522101908,
                1.0
            };

        /// <summary>
        /// Declared after the lookup table, but assigned only in the static constructor, which runs
        /// before any instance member can read it.
        /// </summary>
        private static readonly C calculator; // shared calculator instance for the value type

        /// <summary>
        /// Gets or sets a value indicating whether this interpolator uses closed loop for cases when it makes sense.
        /// </summary>
        /// <remarks>used only when interpolation type does not allow user to provide it as a parameter directly:
        /// e.g. for using with floating point values, values are calculated in Timeline using a delegate that accepts
        /// only parameter as a percent.</remarks>
        /// <value><c>true</c> if closed loop should be checked for in Catmull-Rom interpolation; otherwise, <c>false</c>.</value>
        public bool LoopClosed;

        #region Interpolate methods

        /// <summary>
        /// Provides generic 2 value interpolation (if possible).
        /// </summary>
        /// <param name="value1">First value in the interpolation interval</param>
        /// <param name="value2">Second value in the interpolation interval</param>
        /// <param name="percent">Parameter inside the interpolation interval [0,1].</param>
        /// <param name="interpolationType">The requested interpolation type.</param>
        /// <returns>The interpolated value at the specified parameter</returns>
        /// <remarks>For interpolation types that require more parameters (Bezier, Catmull-Rom), linear
        /// interpolation between the two values is used.</remarks>
        /// <exception cref="System.NotImplementedException">
        /// Thrown if the specified interpolation type isn't implemented yet.
        /// </exception>
        public T Interpolate(T value1, T value2, double percent, InterpolationType interpolationType)
        {
            // Only Linear and Cosine use the two values as given; Bezier and CatmullRom need more
            // points than two, so they fall back to a straight blend here.
            switch (interpolationType)
            {
                case InterpolationType.Linear:
                    return Linear(value1, value2, percent);
                case InterpolationType.Cosine:
                    return Cosine(value1, value2, percent);
                case InterpolationType.Bezier:
                    return Linear(value1, value2, percent);
                case InterpolationType.CatmullRom:
                    return Linear(value1, value2, percent);
                default:
                    // Any enum value added later lands here until it gets its own case.
                    throw new NotImplementedException("Requested InterpolationType not implemented yet");
            }
        }

        /// <summary>
        /// Interpolates a given value between an array of values at a specified percent. 
        /// </summary>
        /// <param name="values">The array of values to interpolate against.</param>
        /// <param name="percent">The percent to interpolate at defined by x = [0,1].</param>
        /// <param name="interpolationType">Interpolation type.</param>
        /// <returns>The interpolated value.</returns>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        public T Interpolate(ArraySegment<T> values, double percent, InterpolationType interpolationType)
        {
            // Defaults to Fast quality, so Linear and Cosine ignore arc length unless the
            // four-argument overload is called.
            return Interpolate(values, percent, interpolationType, InterpolationQuality.Fast);
        }

        /// <summary>
        /// Interpolates a given value between an array of values at a specified percent
        /// using InterpolationQuality.Fast.
        /// </summary>
        /// <param name="values">The array of values to interpolate against.</param>
        /// <param name="percent">The percent to interpolate at defined by x = [0,1].</param>
        /// <param name="interpolationType">Interpolation type.</param>
        /// <returns>The interpolated value.</returns>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        public T Interpolate(T[] values, double percent, InterpolationType interpolationType)
        {
            // The segment covers the whole array; a null array throws from the ArraySegment
            // constructor before any interpolation runs.
            var segment = new ArraySegment<T>(values);
            return Interpolate(segment, percent, interpolationType, InterpolationQuality.Fast);
        }

        /// <summary>
        /// Interpolates a given value between an array of values at a specified percent.
        /// </summary>
        /// <param name="values">The array of values to interpolate against.</param>
        /// <param name="percent">The percent to interpolate at defined by x = [0,1].</param>
        /// <param name="interpolationType">Interpolation type.</param>
        /// <param name="quality">Interpolation quality.</param>
        /// <returns>The interpolated value.</returns>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        public T Interpolate(ArraySegment<T> values, double percent, InterpolationType interpolationType, InterpolationQuality quality)
        {
            // Quality only matters for Linear and Cosine; Bezier and CatmullRom take the whole
            // segment whatever the quality.
            switch (interpolationType)
            {
                case InterpolationType.Linear:
                    // Accurate walks the segment twice (once for total length, once to find the
                    // interval), so it costs more than Fast for long paths.
                    if (quality == InterpolationQuality.Accurate)
                        return LinearAccurate(values, percent);
                    else
                        return LinearFast(values, percent);

                case InterpolationType.Cosine:
                    if (quality == InterpolationQuality.Accurate)
                        return CosineAccurate(values, percent);
                    else
                        return CosineFast(values, percent);

                case InterpolationType.Bezier:
                    return Bezier(values, percent);

                case InterpolationType.CatmullRom:
                    // Uses the LoopClosed field to decide whether a matching first and last point
                    // is treated as a closed loop.
                    return CatmullRom(values, percent);

                default:
                    throw new NotImplementedException("Requested InterpolationType not implemented yet");
            }
        }

        /// <summary>
        /// Interpolates a given value between an array of values at a specified percent.
        /// </summary>
        /// <param name="values">The array of values to interpolate against.</param>
        /// <param name="percent">The percent to interpolate at defined by x = [0,1].</param>
        /// <param name="interpolationType">Interpolation type.</param>
        /// <param name="quality">Interpolation quality.</param>
        /// <returns>The interpolated value.</returns>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        public T Interpolate(T[] values, double percent, InterpolationType interpolationType, InterpolationQuality quality)
        {
            // Wrapping keeps a single implementation of the dispatch for both arrays and segments.
            var segment = new ArraySegment<T>(values);
            return Interpolate(segment, percent, interpolationType, quality);
        }

        /// <summary>
        /// Interpolates two arrays of values by same percent.
        /// </summary>
        /// <param name="results">The output array (must be same length as values1 and values2).</param>
        /// <param name="values1">The first array of values to interpolate by a given percent.</param>
        /// <param name="values2">The secondy array of values to interpolate by a given percent.</param>
        /// <param name="percent">The percent to interpolate by defined by [0,1]/</param>
        /// <param name="interpolationType">Type of the interpolation to use.</param>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        public void InterpolateArrays(T[] results, T[] values1, T[] values2, double percent, InterpolationType interpolationType)
        {
            // All three arrays must have equal length or the segment overload throws
            // InterpolationException.
            var values1Segment = new ArraySegment<T>(values1);
            var values2Segment = new ArraySegment<T>(values2);
            var resultsSegment = new ArraySegment<T>(results);
            // The segment is passed by ref, yet it is never replaced, so results is filled in
            // place.
            InterpolateArrays(ref resultsSegment, values1Segment, values2Segment, percent, interpolationType);
        }

        /// <summary>
        /// Interpolates two arrays of values by same percent.
        /// </summary>
        /// <param name="results">The output array (must be same length as values1 and values2).</param>
        /// <param name="values1">The first array of values to interpolate by a given percent.</param>
        /// <param name="values2">The secondy array of values to interpolate by a given percent.</param>
        /// <param name="percent">The percent to interpolate by defined by [0,1]/</param>
        /// <param name="interpolationType">Type of the interpolation to use.</param>
        /// <exception cref="System.NotImplementedException">If requested InterpolationType is not implemented.</exception>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values1.Offset+results.Count",
            Justification = "Reviewed by Dana Whitfield.")]
        public void InterpolateArrays(ref T[] results, T[] values1, T[] values2, double percent, InterpolationType interpolationType)
        {
            // values1 sets the length of a newly made results array, so a null results never trips
            // the size check against values1.
            var values1Segment = new ArraySegment<T>(values1);
            var values2Segment = new ArraySegment<T>(values2);
            // A null results lets the caller receive a freshly allocated array through the ref
            // parameter.
            if (results == null)
                results = new T[values1.Length];
            var resultsSegment = new ArraySegment<T>(results);

            InterpolateArrays(ref resultsSegment, values1Segment, values2Segment, percent, interpolationType);
            // Hands back the array actually written, which is the new one when results came in as
            // null.
            results = resultsSegment.Array;
        }

        /// <summary>
        /// Interpolates two arrays of values at the specified percent and outputs to the results.
        /// </summary>
        /// <param name="results">The output array (must be same length as values1 and values2).</param>
        /// <param name="values1">The first array of values to interpolate at a given percent.</param>
        /// <param name="values2">The secondy array of values to interpolate at a given percent.</param>
        /// <param name="percent">The percent to interpolate at defined by [0,1]/</param>
        /// <param name="interpolationType">Type of the interpolation to use.</param>
        /// <exception cref="InterpolationException">
        /// Thrown if the value1 count does not match value2 count
        /// or if the results array does not match the source arrays count
        /// </exception>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values1.Offset+results.Count",
            Justification = "Sufficient range checks are performed.")]
        public void InterpolateArrays(ref ArraySegment<T> results, ArraySegment<T> values1, ArraySegment<T> values2, double percent, InterpolationType interpolationType)
        {
            // Both size checks run before any element is written, so a mismatch leaves results
            // untouched.
            if (values1.Count != values2.Count)
                throw new InterpolationException("Size of values arrays do not match.");
            if (results.Count != values1.Count)
                throw new InterpolationException("Size of values arrays do not match size of output array.");

            // Each element pair is blended independently with the two-value Interpolate, so Bezier
            // and CatmullRom types reduce to Linear here.
            for (int i = 0; i < values1.Count; i++)
                results.Array[results.Offset + i] = Interpolate(values1.Array[values1.Offset + i], values2.Array[values2.Offset + i], percent, interpolationType);
        }

        #endregion

        #region ComputeArcLength methods

        /// <summary>
        /// Computes the arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The arc length</returns>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset+values.Count",
            Justification = "Reviewed by Dana Whitfield.")]
        public double ComputeArcLength(ArraySegment<T> values)
        {
            // An empty or single-element segment never enters the loop and yields a length of 0.
            double distance = 0;
            // Starts at Offset + 1 so each step pairs an element with the one before it; for
            // points 0, 3, 7 on a line the sum is 3 + 4 = 7.
            for (int i = values.Offset + 1; i < values.Offset + values.Count; i++)
                distance += calculator.IntervalSize(values.Array[i - 1], values.Array[i]);
            return distance;
        }

        /// <summary>
        /// Computes the arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <returns>The arc length</returns>
        public double ComputeArcLength(T[] values)
        {
            // The whole array is measured; use the segment overload to measure only part of it.
            var segment = new ArraySegment<T>(values);
            return ComputeArcLength(segment);
        }

        #endregion

        #region Linear interpolation methods

        /// <summary>
        /// Linearly interpolates the specified values.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <param name="percent">
        /// The percent [0,1] between value one and value two.
        /// The value of percent is never tested for valid range.
        /// </param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T Linear(T value1, T value2, double percent)
        {
            // (value2 - value1) * percent + value1
            return calculator.Add(value1, calculator.Scale(calculator.Subtract(value2, value1), percent));
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent
        /// without regard for arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        /// <remarks>
        /// It does not use the arc length.
        /// </remarks>
        public T LinearFast(T[] values, double percent)
        {
            // No copy is made; the segment views the caller's array.
            var segment = new ArraySegment<T>(values);
            return LinearFast(segment, percent);
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent
        /// without regard for arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        /// <remarks>
        /// It does not use the arc length.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset+b+1",
            Justification = "Sufficient range checks performed.")]
        public T LinearFast(ArraySegment<T> values, double percent)
        {
            // A single point is returned for any percent, even outside [0,1].
            if (values.Count == 1)
                return values.Array[values.Offset];

            // computing the floor and ceiling is expensive since we know we need them exactly
            if (percent >= 1)
                return values.Array[values.Offset + values.Count - 1];
            // Values at or below 0 and at or above 1 are clamped to the end points, which also
            // keeps the index math below inside the segment.
            if (percent <= 0)
                return values.Array[values.Offset];
            // With two points percent is already the local parameter, so the scaling below is
            // skipped.
            if (values.Count == 2)
                return Linear(values.Array[values.Offset + 0], values.Array[values.Offset + 1], percent);

            // Maps percent onto equal-sized intervals regardless of their real length; with 5
            // points and percent 0.6, b = 2.4, so interval 2 is used at local 0.4.
            double b = percent * (values.Count - 1);
            // The cast truncates toward zero; percent is strictly below 1 here, so c + 1 stays
            // within the segment.
            int c = (int)b;
            percent = b - c;
             
            // Indexes relative to Offset so a segment starting mid-array reads the right elements.
            return Linear(values.Array[values.Offset + c + 0], values.Array[values.Offset + c + 1], percent);
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent using arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">
        /// The percent (0 to 1) or path length to interpolate at.
        /// The value of percent is never tested for valid range.
        /// </param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T LinearAccurate(T[] values, double percent)
        {
            // Arc length is computed from the whole array on every call; pass it in with the
            // three-argument overload to avoid recomputing.
            var segment = new ArraySegment<T>(values);
            return LinearAccurate(segment, percent);
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent using arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="arcLength">Length of the arc.</param>
        /// <param name="percent">The percent (0 to 1) or path length to interpolate at.</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T LinearAccurate(T[] values, double arcLength, double percent)
        {
            // The caller supplies arcLength, so it must match these values or the located position
            // will be off.
            var segment = new ArraySegment<T>(values);
            return LinearAccurate(segment, arcLength, percent);
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent using arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">
        /// The percent (0 to 1) or path length to interpolate at.
        /// The value of percent is never tested for valid range.
        /// </param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T LinearAccurate(ArraySegment<T> values, double percent)
        {
            // One or two points need no length measure, so the walk over intervals is skipped.
            if (values.Count == 1)
                return values.Array[values.Offset];
            // With two points the straight blend gives the same point whether or not distance is
            // used, and percent is not clamped here.
            if (values.Count == 2)
                return Linear(values.Array[values.Offset + 0], values.Array[values.Offset + 1], percent);

            // calculate length
            double arcLength = ComputeArcLength(values);
            // Total length is measured first because percent is turned into a distance along it.
            return LinearAccurate(values, arcLength, percent);
        }

        /// <summary>
        /// Linearly interpolates the specified values at the given percent using the given arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="arcLength">Length of the arc.</param>
        /// <param name="percent">
        /// The percent (0 to 1) or path length to interpolate at.
        /// The value of percent is never tested for valid range.
        /// </param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset+values.Count",
            Justification = "Reviewed by Dana Whitfield.")]
        public T LinearAccurate(ArraySegment<T> values, double arcLength, double percent)
        {
            // A single point is returned for any percent or arcLength.
            if (values.Count == 1)
                return values.Array[values.Offset];

            // computing the floor and ceiling is expensive since we know we need them exactly
            if (percent >= 1)
                return values.Array[values.Offset + values.Count - 1];
            // Clamping here keeps the interval search from running off either end.
            if (percent <= 0)
                return values.Array[values.Offset];
            // Two points form one interval, so percent is already the local parameter.
            if (values.Count == 2)
                return Linear(values.Array[values.Offset + 0], values.Array[values.Offset + 1], percent);

            // Target distance from the start; with total 10 and percent 0.35 the target is 3.5.
            double i1 = percent * arcLength;
            double i = 0.0;

            // determine which interval we are in (start = i-1, end = i)
            arcLength = 0;
            int endIndex = values.Offset + 1;
            for (; endIndex < values.Offset + values.Count; endIndex++)
            {
                // i holds the length of the interval just added, needed later to turn the
                // overshoot into a local percent.
                i = calculator.IntervalSize(values.Array[endIndex - 1], values.Array[endIndex]);
                arcLength += i;
                // Stops at the first interval whose end reaches the target, so the target lies
                // inside it.
                if (arcLength >= i1)
                    break;
            }

            // compute percent within interval
            // If we reached the end, make sure we return exactly the end point and not something slightly off.
            if (endIndex == values.Offset + values.Count)
            {
                // Rounding can leave the target slightly beyond the summed length; snapping to the
                // last interval at percent 1 returns the exact end point.
                endIndex--;
                percent = 1;
            }
            else
            {
                // Distance from the start of this interval to the target; with intervals 3 and 7
                // and target 3.5, running total 10, 3.5 - 10 + 7 = 0.5.
                i1 -= arcLength;
                i1 += i; // length of this interval
                // Local percent within the interval, here 0.5 / 7; a zero-length interval uses
                // its start point.
                percent = i > 0 ? i1 / i : 0;
            }

            // endIndex is an absolute array index, so no Offset is added here.
            return Linear(values.Array[endIndex - 1], values.Array[endIndex], percent);
        }

        #endregion

        #region Cosine interpolation methods

        /// <summary>
        /// Interpolates the specified values with cosine interpolation
        /// at the given percent.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <param name="percent">The percent [0,1] between value one and value two.
        /// The value of percent is never tested for valid range.</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T Cosine(T value1, T value2, double percent)
        {
            // d is the eased percent, 0 at the start, 0.5 at the middle and 1 at the end, fed to
            // the straight blend.
            double d;

            // Both branches compute the same curve; the table rounds percent down to one of 251
            // steps.
            if (UseLookupTables)
            {
                const int res = 250;
                // The cast truncates, so 0.499 maps to step 124; percent below 0 or above 1
                // indexes outside the 251-entry table and throws.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            // Easing only reshapes the parameter; the blend itself is still linear between the two
            // values.
            return Linear(value1, value2, d);
        }

        /// <summary>
        /// Interpolates the specified values with cosine interpolation
        /// at the given percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        /// <remarks>
        /// It does not use the arc length.
        /// </remarks>
        public T CosineFast(T[] values, double percent)
        {
            // Eases the global percent, not each interval, so with many points only the whole path
            // slows at its ends.
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            var segment = new ArraySegment<T>(values);
            // Fast mode spreads the eased percent over equal-sized intervals whatever their real
            // length.
            return LinearFast(segment, d);
        }

        /// <summary>
        /// Interpolates the specified values with cosine interpolation
        /// at the given percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        /// <remarks>
        /// It does not use the arc length.
        /// </remarks>
        public T CosineFast(ArraySegment<T> values, double percent)
        {
            // Same easing as the array overload; the segment limits which points are used.
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            return LinearFast(values, d);
        }

        /// <summary>
        /// Interpolates the specified values with cosine interpolation
        /// at the given percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T CosineAccurate(T[] values, double percent)
        {
            // Eases the percent first, then the arc-length walk places the eased value by distance
            // along the path.
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            var segment = new ArraySegment<T>(values);
            // The arc length is recomputed from the points on every call.
            return LinearAccurate(segment, d);
        }

        /// <summary>
        /// Cosines the accurate.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated result.</returns>
        public T CosineAccurate(ArraySegment<T> values, double percent)
        {
            // Same easing then distance-based placement as the array overload, on part of an
            // array.
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            return LinearAccurate(values, d);
        }

        /// <summary>
        /// Interpolates the specified values with cosine interpolation
        /// at the given percent using the given arc length.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="arcLength">Length of the arc.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>
        /// The interpolated result.
        /// </returns>
        public T CosineAccurate(T[] values, double arcLength, double percent)
        {
            // arcLength is passed through unchanged; only percent is eased.
            var segment = new ArraySegment<T>(values);
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            return LinearAccurate(segment, arcLength, d);
        }

        /// <summary>
        /// Cosines the accurate.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="arcLength">Length of the arc.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated result.</returns>
        public T CosineAccurate(ArraySegment<T> values, double arcLength, double percent)
        {
            // The caller's arcLength lets repeated calls on the same path skip measuring it.
            double d;

            if (UseLookupTables)
            {
                const int res = 250;
                // Percent must stay within [0,1], or the table index falls outside the 251
                // entries.
                int x = (int)(res * percent); // should end up between 0 and 250
                d = cosineLookupTable[x]; // value should be between 1 and 0
            }
            else
                d = 0.5 + Math.Cos(Math.PI + Math.PI * percent) / 2;

            return LinearAccurate(values, arcLength, d);
        }

        #endregion

        #region Bezier interpolation methods

        /// <summary>
        /// Interpolates specified values as a Bezier curve.
        /// </summary>
        /// <param name="value1">The start position.</param>
        /// <param name="value2">The control point.</param>
        /// <param name="value3">The end position.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>The interpolated value.</returns>
        public T Bezier(T value1, T value2, T value3, double percent)
        {
            // Quadratic weights (1-t)^2, 2t(1-t), t^2 always sum to 1; at t = 0.5 they are 0.25,
            // 0.5, 0.25.
            double a = percent * percent;
            double ip = 1d - percent;
            double b = ip * ip;
            return calculator.Add(
                    calculator.Add(
                            calculator.Scale(value1, b), calculator.Scale(value2, 2 * ip * percent)
                    ), calculator.Scale(value3, a));
        }

        /// <summary>
        /// Interpolates the specified values as a Cubic Bezier.
        /// </summary>
        /// <param name="value1">The start position.</param>
        /// <param name="value2">The first control point.</param>
        /// <param name="value3">The second control point.</param>
        /// <param name="value4">The end position.</param>
        /// <param name="percent">The percent (0 to 1).</param>
        /// <returns>The interpolated value.</returns>
        public T Bezier(T value1, T value2, T value3, T value4, double percent)
        {
            // Cubic weights (1-t)^3, 3t(1-t)^2, 3t^2(1-t), t^3; at t = 0.5 they are 0.125, 0.375,
            // 0.375, 0.125.
            double ip = 1d - percent;
            double a = ip * ip * ip;
            double b = percent * percent * percent;
            return calculator.Add(
                    calculator.Add(
                            calculator.Add(
                                    calculator.Scale(value1, a),
                                    calculator.Scale(value2, 3 * percent * ip * ip)
                            ),
                            calculator.Scale(value3, 3 * percent * percent * ip)
                    ),
                    calculator.Scale(value4, b)
            );
        }

        /// <summary>
        /// Interpolates the specified values as a Bezier curve
        /// </summary>
        /// <param name="values">The waypoint values.</param>
        /// <param name="percent">The percent. (0 to 1)</param>
        /// <returns>The interpolated value.</returns>
        /// <remarks>Method uses the approach defined by D. Casteljau in
        /// "Les courbes de Bézier et les surfaces de Bézier,"
        /// INPI, 10 chemin du vallon, description associée au dépot N° FR 8703267.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset+i",
            Justification = "Sufficient range checks are performed on Input2 & Input3 to test the approach fails.")]
        public T Bezier(ArraySegment<T> values, double percent)
        {
            // Up to four points use the closed-form weights; only longer lists reach the general
            // Bernstein sum.
            if (values.Count == 1)
                return values.Array[values.Offset];

            if (values.Count == 2)
                return Linear(values.Array[values.Offset + 0], values.Array[values.Offset + 1], percent);

            if (values.Count == 3)
                return Bezier(values.Array[values.Offset + 0], values.Array[values.Offset + 1], values.Array[values.Offset + 2], percent);

            if (values.Count == 4)
                return Bezier(values.Array[values.Offset + 0], values.Array[values.Offset + 1], values.Array[values.Offset + 2], values.Array[values.Offset + 3], percent);

            // Needed because the loop divides by (1 - percent), which is zero at percent 1.
            if (percent == 1)
                return values.Array[values.Offset + values.Count - 1];

            int k;
            int n = values.Count - 1;
            double br;
            double bp;
            double ibp;
            // Starts from new T() as the zero value, so T's default constructor must give the
            // additive zero.
            T value = new T();

            bp = 1;
            // bp holds t^k and ibp holds (1-t)^(n-k); each pass multiplies one and divides the
            // other to step k.
            ibp = Math.Pow(1 - percent, n);

            for (k = 0; k <= n; k++)
            {
                // Copies, because the binomial loop counts these down and they must start fresh
                // for each k.
                int nn = n;
                int kn = k;
                int nkn = n - k;
                // br starts as t^k (1-t)^(n-k) before it is multiplied by n choose k.
                br = bp * ibp;
                bp *= percent;
                ibp /= (1 - percent);
                // Multiplies by n! while dividing by k! and (n-k)! in the same loop, so the
                // running value stays small; for n = 4, k = 2 this gives 6.
                while (nn >= 1)
                {
                    br *= nn;
                    nn--;
                    if (kn > 1)
                    {
                        br = br / kn;
                        kn--;
                    }
                    if (nkn > 1)
                    {
                        br = br / nkn;
                        nkn--;
                    }
                }

                // Adds this point's weighted share; the weights over all k sum to 1.
                value = calculator.Add(value, calculator.Scale(values.Array[values.Offset + k], br));
            }

            return value;
        }

        /// <summary>
        /// Interpolates the specified values as a Bezier curve
        /// </summary>
        /// <param name="values">The waypoint values.</param>
        /// <param name="percent">The percent. (0 to 1)</param>
        /// <returns>The interpolated value.</returns>
        /// <remarks>Method uses the approach defined by D. Casteljau in
        /// "Les courbes de Bézier et les surfaces de Bézier,"
        /// INPI, 10 chemin du vallon, description associée au dépot N° FR 8703267.
        /// </remarks>
        public T Bezier(T[] values, double percent)
        {
            // Counts of one to four points are handled in closed form by the segment overload.
            var segment = new ArraySegment<T>(values);
            return Bezier(segment, percent);
        }

        #endregion

        #region Hermite methods

        /// <summary>
        /// Interpolates the specified value with Hermite spline using the two
        /// values and the given tangents at the specified percent.
        /// </summary>
        /// <param name="value1">The first value.</param>
        /// <param name="value2">The second value.</param>
        /// <param name="tangent1">The first tangent.</param>
        /// <param name="tangent2">The second tangent.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Hermite", Justification = "Hermite is a name.")]
        public T Hermite(T value1, T value2, T tangent1, T tangent2, double percent)
        {
            // Cubic Hermite basis: at s = 0 only value1 has weight 1, and at s = 1 only value2
            // does.
            double s = percent;
            double s2 = s * s;
            double s3 = s * s2;
            // Tangents are scaled as given, so their size sets how far the curve bulges between
            // the points.
            return calculator.Add(
                    calculator.Scale(value1, 2 * s3 - 3 * s2 + 1),
                    calculator.Add(
                            calculator.Scale(value2, -2 * s3 + 3 * s2),
                            calculator.Add(
                                    calculator.Scale(tangent1, s3 - 2 * s2 + s),
                                    calculator.Scale(tangent2, s3 - s2)
                            )
                    ));
        }

        /// <summary>
        /// Interpolates the specified values with Hermite spline using the given tangents at the specified percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="tangents">The tangents.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Hermite",
            Justification = "Hermite is a name.")]
        public T Hermite(System.ArraySegment<T> values, System.ArraySegment<T> tangents, double percent)
        {
            // One point is returned before the tangent count is checked, so a mismatched tangent
            // list goes unreported here.
            if (values.Count == 1)
                return values.Array[values.Offset];

            // Clamping happens before the count check, so out-of-range percent also returns
            // without checking tangents.
            if (percent >= 1)
                return values.Array[values.Offset + values.Count - 1];
            if (percent <= 0)
                return values.Array[values.Offset];

            // Each point needs its own tangent, since the interval reads tangents at c and c + 1.
            if (values.Count != tangents.Count)
                throw new ArgumentException("Number of tangents does not match number of values");

            // Same equal-interval mapping as LinearFast; with 3 points and percent 0.75, c = 1 and
            // local percent 0.5.
            double b = percent * (values.Count - 1);
            int c = (int)b;
            percent = b - c;

            return Hermite(
                values.Array[values.Offset + c + 0],
                values.Array[values.Offset + c + 1],
                tangents.Array[tangents.Offset + c + 0],
                tangents.Array[tangents.Offset + c + 1],
                percent);
        }

        /// <summary>
        /// Interpolates the specified values with Hermite spline using the given tangents at the specified percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="tangents">The tangents.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Hermite",
            Justification = "Hermite is a name.")]
        public T Hermite(T[] values, T[] tangents, double percent)
        {
            // Both arrays are viewed whole, so their lengths must match.
            var segment1 = new ArraySegment<T>(values);
            var segment2 = new ArraySegment<T>(tangents);
            return Hermite(segment1, segment2, percent);
        }

        /// <summary>
        /// Interpolates the specified values with Hermite spline using the given tangents
        /// at the specified percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="tangents">The tangents.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>The interpolated value.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Hermite",
            Justification = "Hermite is a name.")]
        public T Hermite(ArraySegment<T> values, T[] tangents, double percent)
        {
            // Only tangents are wrapped; values keeps its own Offset and Count.
            var segment2 = new ArraySegment<T>(tangents);
            return Hermite(values, segment2, percent);
        }

        /// <summary>
        /// Computes the catmull tangents.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="handleClosed">if set to <c>true</c> [handle closed].</param>
        /// <returns>The resulting values.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset-2",
            Justification = "Sufficient range checks are performed.")]
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId = "values.Offset+values.Count",
            Justification = "Reviewed by Dana Whitfield.")]
        public T[] ComputeCatmullTangents(ArraySegment<T> values, bool handleClosed)
        {
            // Fewer than two points returns default-valued tangents, one per point.
            var tangents = new T[values.Count];
            if (values.Count < 2)
                return tangents;
            bool isClosed = false;
            // Counting as closed needs at least three points and first and last nearly equal by
            // the calculator's Equals.
            if (handleClosed && calculator.Equals(values.Array[values.Offset], values.Array[values.Offset + values.Count - 1]) && values.Count >= 3)
                isClosed = true;
            if (isClosed)
            {
                // On a closed loop the first tangent spans the neighbours across the seam: the
                // second point and the point before the repeated last one.
                tangents[0] = calculator.Scale(calculator.Subtract(values.Array[values.Offset + 1], values.Array[values.Offset + values.Count - 2]), 0.5);
                // The end point repeats the start, so it gets the same tangent and the curve joins
                // smoothly.
                tangents[tangents.Length - 1] = tangents[0];
            }
            else
            {
                // Open ends use a one-sided difference halved; points 0 and 4 give a tangent of 2.
                tangents[0] = calculator.Scale(calculator.Subtract(values.Array[values.Offset + 1], values.Array[values.Offset + 0]), 0.5);
                tangents[tangents.Length - 1] = calculator.Scale(
                    calculator.Subtract(values.Array[values.Offset + values.Count - 1], values.Array[values.Offset + values.Count - 2]), .5);
            }
            // Inner tangents are half the difference of the two neighbours; for 0, 4, 10 the
            // middle tangent is 5.
            for (int i = 1; i < values.Count - 1; i++)
                tangents[i] = calculator.Scale(calculator.Subtract(values.Array[values.Offset + i + 1], values.Array[values.Offset + i - 1]), 0.5);
            return tangents;
        }

        /// <summary>
        /// Computes the catmull tangents.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="handleClosed">if set to <c>true</c> [handle closed].</param>
        /// <returns>The resulting values.</returns>
        public T[] ComputeCatmullTangents(T[] values, bool handleClosed)
        {
            // The tangent array is always new and the same length as values.
            var values1 = new ArraySegment<T>(values);
            return ComputeCatmullTangents(values1, handleClosed);
        }

        /// <summary>
        /// Interpolates the specified values using Catmull-Rom Hermite spline at the specified percent.
        /// </summary>
        /// <param name="values">The points.</param>
        /// <param name="percent">The percent.</param>
        /// <param name="handleClosed">Dynamically detect closed curves and smooth transition.</param>
        /// <returns>
        /// The interpolated value.
        /// </returns>
        public T CatmullRom(T[] values, double percent, bool handleClosed)
        {
            // handleClosed here overrides the LoopClosed field.
            var segment = new ArraySegment<T>(values);
            return CatmullRom(segment, percent, handleClosed);
        }

        /// <summary>
        /// Interpolates the specified values using Catmull-Rom Hermite spline at the specified percent.
        /// </summary>
        /// <param name="values">The points.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>
        /// The interpolated value.
        /// </returns>
        public T CatmullRom(ArraySegment<T> values, double percent)
        {
            // Falls back to LoopClosed for callers, such as the Interpolate dispatch, that cannot
            // pass the flag.
            return CatmullRom(values, percent, LoopClosed);
        }

        /// <summary>
        /// Interpolates the specified values using Catmull-Rom Hermite spline at the specified percent.
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="percent">The percent.</param>
        /// <returns>
        /// The interpolated value.
        /// </returns>
        public T CatmullRom(T[] values, double percent)
        {
            // Uses the LoopClosed field for closed-loop detection.
            var segment = new ArraySegment<T>(values);
            return CatmullRom(segment, percent, LoopClosed);
        }

        #endregion

    }
}
