using System;

namespace Brivelin.CyMath {
	/// <summary>
	/// Wraps a double value and converts it to a float or a string.
	/// </summary>
	public class DoubleObject {
		public DoubleObject() { 
		}
		
		public DoubleObject( double val ) { 
			m_value = val; 
		}

		public float GetFloat() {
			try{
				// Values whose magnitude is below 1e-09 return exactly 0.
				if(Util.Abs(m_value)<1e-09)
					return 0;
				else if( m_value>=3.4028234663852886e+38 )
					return 1.7014117e+38f;
				else if (m_value<=-3.4028234663852886e+38)
					return -1.7014117e+38f;
				// Values at or beyond ±3.4028234663852886e+38 are clamped above to a fixed value
				// below the float maximum instead. Infinities clamp the same way, and NaN passes
				// through the cast unchanged.
				return (float)m_value;
			}catch{
				return 0;
			}
		}
		

		public string GetString(int decimals){
			// Rounding uses Util.Round to the given number of decimals.
			double val = Util.Round(m_value,decimals);
			string s = val.ToString();
			// Commas are replaced with dots, so cultures that use a comma decimal separator still
			// produce a dot.
			return s.Replace(",",".");
		}


		public double Value {
			get { return m_value; }
			set { m_value = value; }
		}
		
		double m_value;
	}
}
