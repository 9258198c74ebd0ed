/*
 * Mutable wrapper for one int that can be shared by reference; the parameterless constructor
 * leaves Value at 0.
 */
namespace Brivelin.CyMath
{
    public class IntegerObject
    {
        private int _value;

        public IntegerObject()
        {
        }

        public IntegerObject(int val)
        {
            _value = val;
        }

        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
