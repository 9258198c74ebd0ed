/*
 * Maps a time t in [0, 1] to a curve that rises from 0 to exactly 1, shaped by the Dampening
 * factor that scales t before the curve is applied. The first Evaluate with the scale at 1
 * computes a scale that makes the value at t = 1 equal 1. Reset returns the scale to 1 so the next
 * Evaluate recomputes it.
 */
using Brivelin.CyMath;

namespace Brivelin.CyMath
{
    public class Impulse
    {
        private double _dampening;
        private double _scale = 1.0;

        public Impulse(double s)
        {
            _scale = 1.0;
            _dampening = s;
        }

        public double Dampening
        {
            get
            {
                return _dampening;
            }
            set
            {
                // Changing this does not rescale; call Reset so the next Evaluate normalizes for
                // the new value.
                _dampening = value;
            }
        }

        private void Normalize()
        {
            // Runs while _scale is 1, so Shape returns the raw curve value at 1 and its reciprocal
            // brings Shape(1) to 1; with dampening 2 the raw value is about 0.7675, giving a scale
            // near 1.303.
            _scale = 1.0 / Shape(1.0);
        }

        private double Shape(double x)
        {
            x *= _dampening;
            double result;
            // Both branches give e^-1 at x = 1, so the two pieces join without a jump.
            if (x < 1.0)
            {
                result = x - (1.0 - System.Math.Exp(-x));
            }
            else
            {
                double knee = System.Math.Exp(-1.0);
                x -= 1.0;
                double tail = 1.0 - System.Math.Exp(-x);
                // Beyond the knee the curve approaches knee + (1 - knee) = 1 as x grows.
                result = knee + tail * (1.0 - knee);
            }
            return result*_scale;
        }

        public void Reset()
        {
            _scale = 1.0;
        }

        public double Evaluate(double t)
        {
            // Inputs outside (0, 1) are clamped to the end values without touching the scale.
            if (t >= 1.0)
            {
                return 1.0;
            }
            if (t <= 0.0)
            {
                return 0.0;
            }
            if (_scale == 1.0)
            {
                Normalize();
            }
            return Shape(t);
        }
    }
}
