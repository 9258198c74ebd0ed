/*
 * Evaluates an arithmetic expression given as text to a double, supporting degree-based
 * trigonometry, powers, E-notation and == or != comparisons that yield 1 or 0. Calc splits the
 * text into a flat token list tagged with bracket depth. It then calls _simp for each bracket
 * group, nested groups before the groups that contain them, and last for the top level. Each _simp
 * call collapses its group in place through fixed phases, marking consumed tokens bad for
 * FindStepRange to purge, until one number remains. Failures travel as negative codes, which
 * Calculate maps to UnknownError with a result of 0.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Globalization;
using Brivelin.PrilaZo;
using Brivelin.CyMath.Collections;

namespace Brivelin.CyMath
{
	public enum TextCalculatorResult
	{
		Ok,
		DegreeMismatch,
		SingularMatrix,
		UnknownError,
		TC_OK = Ok,
		// Name of the RoofConsEx coordinate table: no result yet.
		Undefined = UnknownError
	}

	/// <summary>
	/// Evaluates arithmetic expressions given as text.
	/// </summary>
	public class TextCalculator
	{
		/// <summary>
		/// Each entry's index is the token code stored for it, so the order must match the EXP_TOK
		/// constants; the last entry is appended to every input as an end marker.
		/// </summary>
		static string[] sa =
			{
				"+",
				"-",
				"*",
				"/",
				"^",
				"(",
				")",
				"==",
				"TAN",
				"COS",
				"SIN",
				"ATAN",
				"ACOS",
				"ASIN",
				"SQRT",
				"PI",
				"!=",
				"E",
				"$0",
			};

		/// <summary>
		/// A fixed culture, so parsing always takes '.' as the decimal separator whatever the
		/// thread culture.
		/// </summary>
		private static CultureInfo USCulture = new CultureInfo("en-US");
		private const int EXP_TOK_BAD = -1;
		private const int EXP_TOK_PLUS = 0;
		private const int EXP_TOK_MINUS = 1;
		private const int EXP_TOK_MULTIPLY = 2;
		private const int EXP_TOK_DIV = 3;
		private const int EXP_TOK_POW = 4;
		private const int EXP_TOK_OPENBR = 5;
		private const int EXP_TOK_CLOSEBR = 6;
		private const int EXP_TOK_EQUAL = 7;
		private const int EXP_TOK_TAN = 8;
		private const int EXP_TOK_COS = 9;
		private const int EXP_TOK_SIN = 10;
		private const int EXP_TOK_ATAN = 11;
		private const int EXP_TOK_ACOS = 12;
		private const int EXP_TOK_ASIN = 13;
		private const int EXP_TOK_SQRT = 14;
		private const int EXP_TOK_PI = 15;
		private const int EXP_TOK_NOTEQUAL = 16;
		private const int EXP_TOK_E = 17;
		private const int EXP_TOK_EOL = 18;
		private const int EXP_TOK_DEC = 100;
		private const double EXP_PI = 3.141592654;
		/// <summary>
		/// Token list shared by Calc, _simp and FindStepRange, and cleared at the start of each
		/// Calc.
		/// </summary>
		ExpDataList _exp = new ExpDataList();

		public TextCalculator()
		{
		}

		/// <summary>
		/// Any nonzero code from Calc maps to UnknownError and a return of 0, so callers must check
		/// result rather than the returned value.
		/// </summary>
		public static double Calculate(string expression, out TextCalculatorResult result)
		{
			result = TextCalculatorResult.Ok;
			TextCalculator calculator = new TextCalculator();
			int calcResult;
			double val = calculator.Calc(expression, out calcResult);
			if (calcResult != 0)
			{
				result = TextCalculatorResult.UnknownError;
				return 0;
			}
			return val;
		}

		private bool FindStepRange(int indx, out int low, out int high)
		{
			int i;

			//EliminatePrep:
			for (i=_exp.Count-1;i>=0;i--)
			{
				// Purges consumed tokens, scanning backwards so that removals do not shift indexes
				// not yet visited.
				if (_exp[i].type == EXP_TOK_BAD)
				{
					_exp.Remove(_exp[i]);
				}
			}
			//FindUpper:
			for (i=_exp.Count-1; i>0; i--)
			{
				// Takes the last token at this depth, so repeated groups at one depth are handled
				// right to left.
				if (_exp[i].step == indx)
				{	break;	}
			}
			high = i;
			for (i=high; i>=0; i--)
			{
				if (_exp[i].step != indx)
				{	break;	}
			}
			// The run includes the group's own brackets: for 2*(3+4) plus the end marker, steps
			// 0,0,1,1,1,1,1,0 give low 2 and high 6 at depth 1; low passes high only when no token
			// at this depth was found.
			low = i+1;
			if (low > high)
			{	return false;	}	/* it was a '()'         */
			return true;
		}

		/*					EXP_TOK_BAD,	removed = -1 */
		/*					EXP_TOK_PLUS,	+ = 0  */
		/*					EXP_TOK_MINUS,	- = 1  */
		/*					EXP_TOK_MULTIPLY, * = 2 */
		/*					EXP_TOK_DIV,	/ = 3   */
		/*					EXP_TOK_POW	,	^ = 4   */
		/*					EXP_TOK_OPENBR,	( = 5   */
		/*					EXP_TOK_CLOSEBR, ) = 6  */
		/*					EXP_TOK_EQUAL,	== = 7   */
		/*					EXP_TOK_TAN,	TAN = 8 */
		/*					EXP_TOK_COS,	COS = 9 */
		/*					EXP_TOK_SIN,	SIN = 10 */
		/*					EXP_TOK_ATAN,	ATAN = 11 */
		/*					EXP_TOK_ACOS,	ACOS = 12 */
		/*					EXP_TOK_ASIN,	ASIN = 13 */
		/*					EXP_TOK_SQRT,	SQRT = 14*/
		/*					EXP_TOK_PI,		PI   = 15*/
		/*					EXP_TOK_NOTEQUAL,	!= 16   */
		/*					EXP_TOK_E		E   = 17*/
		/*					EXP_TOK_EOL		$0  18   */
		/*					EXP_TOK_DEC		number 100 */

		private int _simp(int indx)
		{
			// Reduces the group at depth indx to one number in place through phases, each starting
			// with FindStepRange to purge consumed tokens and recompute bounds; a failed range
			// lookup returns that phase's code, from -10 to -15.
			bool found_1_number = false;
			int i,iLow,iHigh,iStep,is0,ix, iSign;
			double d1 = 0, d2 = 0, d3 = 0, ex = 0;

			if(!FindStepRange(indx,out iLow,out iHigh)) return -10;
			for (i=iLow;i<=iHigh;i++)
			{
				if (_exp[i].type == EXP_TOK_PI)
				{
					_exp[i].type = EXP_TOK_DEC;
					_exp[i].val = 3.141592653589793;
				}
			}

			/* first multitude of powers */
			if(!FindStepRange(indx,out iLow,out iHigh)) return -11;
			// Powers are computed as exp(ln(base)*exponent) and written into the exponent's slot,
			// so chains fold left to right: 2^3^2 gives 8, then 64. A base within 1e-10 of zero
			// gives 0.
			for (i=iLow;i<=iHigh-2;i++)
			{
				if (_exp[i].type == EXP_TOK_DEC)
				{
					if (_exp[i+1].type == EXP_TOK_POW)
					{
						// An optional sign after the operator moves the exponent to offset 3 and
						// sets iSign, but only if a token follows the sign within the group.
						is0 = 2;
						iSign = 1;
						if ((_exp[i+2].type == EXP_TOK_PLUS) ||
							(_exp[i+2].type == EXP_TOK_MINUS))
						{
							if (i+3<=iHigh)
							{
								if (_exp[i+2].type == EXP_TOK_MINUS) iSign = -1;
								is0 = 3;
							}
						}
						if (_exp[i+is0].type == EXP_TOK_DEC)
						{
							if (Brivelin.CyMath.Util.Abs(_exp[i].val) > 1e-010)
							{
								ex = Math.Log(_exp[i].val);
								d1 = _exp[i+is0].val*iSign;
								d2 = Math.Exp(ex*d1);
							}
							else d2 = 0.0;
							_exp[i+is0].val = d2;
							_exp[i].type = EXP_TOK_BAD;
							_exp[i+1].type = EXP_TOK_BAD;
							if (is0 == 3) _exp[i+2].type = EXP_TOK_BAD;
						}
					}
					// A number, E and exponent become number*10^exponent in the number's own slot,
					// so 1.5E3 gives 1500.
					if (_exp[i+1].type == EXP_TOK_E)
					{
						is0 = 2;
						iSign = 1;
						if ((_exp[i+2].type == EXP_TOK_PLUS) ||
							(_exp[i+2].type == EXP_TOK_MINUS))
						{
							if (i+3<=iHigh)
							{
								if (_exp[i+2].type == EXP_TOK_MINUS) iSign = -1;
								is0 = 3;
							}
						}
						if (_exp[i+is0].type == EXP_TOK_DEC)
						{
							ex = Math.Log(10.0);
							d1 = _exp[i+is0].val*iSign;
							d3 = Math.Exp(ex*d1);
							d2 = _exp[i].val*d3;
							_exp[i].val = d2;
							_exp[i+1].type = EXP_TOK_BAD;
							_exp[i+2].type = EXP_TOK_BAD;
							if (is0 == 3) _exp[i+3].type = EXP_TOK_BAD;
						}
					}
				}
			}

			/* now functions */
			if(!FindStepRange(indx,out iLow,out iHigh)) return -12;
			// A function applies only when the next token is already a number; the function token
			// takes the result and the argument is consumed.
			for (i=iLow;i<=iHigh;i++)
			{
				if ((i+1<_exp.Count)&&(_exp[i+1].type == EXP_TOK_DEC))
				{	found_1_number = true;	}
				else
				{	found_1_number = false;	}
				switch (_exp[i].type)
				{
					case EXP_TOK_TAN: /* tan */
						if (found_1_number)
						{	/* take tangens */
							// Trigonometric arguments are in degrees; where the cosine is within
							// 1e-7 of zero, as at 90, the tangent becomes 1e10.
							ex = _exp[i+1].val*Math.PI/180.0;
							if (Brivelin.CyMath.Util.Abs(Brivelin.CyMath.Util.Cos(ex)) < 0.0000001) 
							{
								d1 = 10000000000.0;
							}
							else
							{
								d1 = Math.Tan(ex);
							}
							_exp[i].val = d1;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_COS: /* cos */
						if (found_1_number)
						{	/* take cosinus */
							ex= _exp[i+1].val*Math.PI/180.0;
							d2= Brivelin.CyMath.Util.Cos(ex);
							_exp[i].val = d2;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_SIN: /* sin */
						if (found_1_number)
						{	/* sinus */
							ex = _exp[i+1].val*Math.PI/180.0;
							d2 = Brivelin.CyMath.Util.Sin(ex);
							_exp[i].val = d2;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_SQRT: /* sqrt */
						if (found_1_number)
						{	/* take sqrt */
							d1=Math.Sqrt(_exp[i+1].val);
							_exp[i].val = d1;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_ATAN: /* atan */
						if (found_1_number)
						{	/* take arctan */
							// Inverse functions return degrees, and arguments within 1e-6 of zero
							// give exactly 0.
							if(Brivelin.CyMath.Util.Abs((double)_exp[i+1].val) > 0.000001)
							{	d2 = Math.Atan(_exp[i+1].val)*180.0/Math.PI;	}
							else
							{	d2 = 0.0;	}
							_exp[i].val = d2;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_ACOS: /* acos */
						if (found_1_number)
						{	/* take arccos */
							d2 = Math.Acos(_exp[i+1].val)*180.0/Math.PI;
							_exp[i].val = d2;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
					case EXP_TOK_ASIN: /* asin */
						if (found_1_number)
						{	/* take arcsin */
							if(Brivelin.CyMath.Util.Abs((double)_exp[i+1].val) > 0.000001)
							{	d2 = Math.Asin(_exp[i+1].val)*180.0/Math.PI;	}
							else
							{	d2 = 0.0;	}
							_exp[i].val = d2;
							_exp[i].type = EXP_TOK_DEC;
							_exp[i+1].type = EXP_TOK_BAD;
						}
						break;
				}
			}

			/* multiply and divide */
			if(!FindStepRange(indx,out iLow,out iHigh)) return -13;
			// Each * or / with a number on its left starts a chain folded left to right into that
			// number: 6/-2*3 gives -3, then -9.
			for (i=iLow+1;i<=iHigh;i++)
			{
				ex = 1.0;
				switch (_exp[i].type)
				{
					case EXP_TOK_MULTIPLY:
						break;
					case EXP_TOK_DIV:
						break;
					default:
						continue;
				}
				if (_exp[i-1].type == EXP_TOK_DEC)
				{
					d1 = _exp[i-1].val;
					iStep = 0;
					int j = i;
					while (j<=iHigh)
					{
						is0 = 2;
						found_1_number = false;
						if ((_exp[j+1].type == EXP_TOK_DEC)) found_1_number = true;
						if (found_1_number == false) 
						{
							// Each minus before an operand flips the factor ex, and is0 widens to
							// cover the signs, so in 6/-2 the step consumes the operator, the sign
							// and 2 with is0 = 3; if no number follows, the result is -14.
							for (ix=j+1;(ix<=iHigh)&&(!found_1_number);ix++)
							{
								if ((_exp[ix].type != EXP_TOK_PLUS)&&
									(_exp[ix].type != EXP_TOK_MINUS)) break;
								if ((_exp[ix+1].type == EXP_TOK_DEC)) found_1_number = true;
								if (_exp[ix].type == EXP_TOK_PLUS) ex = ex * 1; 
								if (_exp[ix].type == EXP_TOK_MINUS) ex = ex * (-1);
								is0 = ix - j + 2;
							}
						}
						
						if (found_1_number == false) return -14;
	
						if (_exp[j].type == EXP_TOK_MULTIPLY)
						{
							d1 *= _exp[j+is0-1].val*ex;
							ex = 1.0;
						}
						else
						if (_exp[j].type == EXP_TOK_DIV)
						{
							// A divisor within 1e-9 of zero yields 1e10 times the sign factor.
							if (Brivelin.CyMath.Util.Abs(_exp[j+is0-1].val) > 1.0e-009)
							{	d1 /= _exp[j+is0-1].val*ex;	}
							else
							{	d1  = 10000000000.0*ex; /* infinity */	}
							ex = 1.0;
						}
						
						for (ix=j;ix<j+is0;ix++)
						{	_exp[ix].type = EXP_TOK_BAD;	}
						j += is0;
						// The chain stops at the first token after an operand that is not * or /;
						// iStep lets the outer loop skip the tokens that were folded.
						if ((_exp[j].type != EXP_TOK_MULTIPLY)&&
							(_exp[j].type != EXP_TOK_DIV)) break;
						iStep += is0;
					}
					_exp[i-1].val = d1;
					i += iStep;
				}
			}

			/* add and subtract */
			if(!FindStepRange(indx,out iLow,out iHigh)) return -15;
			// rs accumulates left to right using the last operator seen, starting as plus: 1+2==3
			// gives 3, then 1, since equality holds within 1e-4.
			double rs = 0;
			int nostep = 0;
			int ttt = EXP_TOK_PLUS;

			for (i=iLow;i<=iHigh;i++)
			{
				if (_exp[i].type == EXP_TOK_DEC)
				{
					found_1_number = true;
				}
				else
				{
					found_1_number = false;
				}

				if (found_1_number)
				{
					d1 = _exp[i].val;
					if (ttt == EXP_TOK_PLUS)
					{	rs += d1;	}
					else
					if (ttt == EXP_TOK_MINUS)
					{	rs -= d1;	}
					else
					if (ttt == EXP_TOK_EQUAL)
					{
						if (Brivelin.CyMath.Util.Abs(rs-d1) < 0.0001)
						{	rs = 1.0;}
						else
						{	rs = 0.0; }
					}
					else
					if (ttt == EXP_TOK_NOTEQUAL)
					{
						if (Brivelin.CyMath.Util.Abs(rs-d1) < 0.0001)
						{	rs = 0.0;}
						else
						{	rs = 1.0; }
					}
					else
					if ((ttt != EXP_TOK_CLOSEBR)	&&
						(ttt != EXP_TOK_OPENBR) )
					{
						// A number after any other token, such as an unapplied function, gives
						// -16; a number following a close bracket with no operator between them is
						// skipped.
						return -16;
					}
					
					nostep++;
				}
				else
				{
					if(_exp[i].type != EXP_TOK_OPENBR)
					{	ttt = _exp[i].type;	};	
				}
			}
		  
			
			if (nostep > 0)
			{
				// The result goes into the group's first token, which is the open bracket for a
				// nested group. Its depth drops so it joins the enclosing level, and the rest of
				// the group, close bracket included, is consumed.
				_exp[iLow].type = EXP_TOK_DEC;
				_exp[iLow].val = rs;
			}
			if (_exp[iLow].step > 0)
			{	_exp[iLow].step--;	}
			for (i=iLow+1;i<=iHigh;i++) 
			{	_exp[i].type = EXP_TOK_BAD;	}

			FindStepRange(indx,out iLow,out iHigh);

			return 0;
		}

		bool calc_conv(string str, ref double val)
		{
			// Format, overflow and argument errors return false silently, while any other
			// exception is also logged.
			try 
			{
				val = Convert.ToDouble(str, USCulture);
				return true;
			}
			catch (System.OverflowException )
			{
				return false;
			}
			catch (System.FormatException )
			{
				return false;
			}
			catch (System.ArgumentException )
			{
				return false;
			}
			catch( Exception ex )
			{
				Logging.Log(this, ex);
				return false;
			}
		}

		
		/// <summary>
		/// Returns the value with result 0, or 0 with a negative code: -1 for no numbers or an
		/// exception, -2 for no tokens, -3 for unbalanced brackets, or a code from _simp.
		/// </summary>
		private double Calc(string input, out int result)
		{
			result = 0;
			_exp.Clear();
			try
			{
				bool exp_cmp = false;
				int i, j, leng, indx = 0;
				int numCount = 0, nos = 0, spc= 0, tstart = 0;

				double exp_val = 0;

				string exp_s;
	
				// The appended end marker makes the last number end at a token, so its text gets
				// parsed.
				string s = input.Replace(',', '.') + sa[EXP_TOK_EOL];
								
				leng = s.Length;
				i=0;
				while( i < leng )	
				{
					exp_cmp = false;
					// Every token is tried in array order at each position; on a match, the text
					// since the previous token is parsed as a number, and text that fails to parse
					// is dropped.
					for (j=0;j<sa.Length;j++)
					{				
						if (i + sa[j].Length <= leng)
						{
							if (String.Compare(s, i, sa[j], 0, sa[j].Length,
								true) == 0)
							{
								nos = i;	
								
								if (nos > 0) 
								{
									spc = nos - tstart;								
									if (spc > 0) 
									{
										exp_s = s.Substring(tstart,spc);
										if (calc_conv(exp_s, ref exp_val)) 
										{	
											ExpData exp = new ExpData();
											exp.type = EXP_TOK_DEC;
											exp.val = exp_val;
											_exp.Add(exp);
											numCount++;
										}
									}	// end if (spc > 0) 
								}	// end if (nos > 0) 
								
								// Signs that follow fold into this one, each minus flipping it, so
								// 3--2 becomes 3+2; a space between signs stops the folding.
								if ((j==EXP_TOK_PLUS)||(j==EXP_TOK_MINUS))
								{
									for (int ix=i+1;ix<leng;ix++)
									{
										if (s[ix] == '-')
										{
											if (j==EXP_TOK_PLUS)
											{	j=EXP_TOK_MINUS;	}
											else
											if (j==EXP_TOK_MINUS)
											{	j=EXP_TOK_PLUS;	}
											i++;
										}
										else
										if (s[ix] == '+')
										{
											if (j==EXP_TOK_PLUS)
											{	j=EXP_TOK_PLUS;	}
											else
											if (j==EXP_TOK_MINUS)
											{	j=EXP_TOK_MINUS;	}
											i++;
										}
										else
										{	break;	}
									}
								}

								tstart = i + sa[j].Length;
								i += sa[j].Length;
								ExpData exp2 = new ExpData();
								exp2.type = j;
								_exp.Add(exp2);
								if (j == EXP_TOK_PI) numCount++;
								exp_cmp = true;
								j = sa.Length;		/*  break	j		*/
							}
						}
					}

					if (!exp_cmp) 
					{	i++;	}
				}
	
				if (numCount<1)	
				{	result = -1;	}
				if (result != 0) return 0.0;
				if (_exp.Count<1)	
				{	result = -2;	}
				if (result != 0) return 0.0;

				// Each open bracket raises the depth and pushes it. Both brackets carry their
				// inner depth, since the close decrement comes after the assignment. For (1)+(2)
				// the stack is 0,1,1.
				IntegerCollection iStepStack = new IntegerCollection();

				iStepStack.Add(0);
				for (i=0;i<_exp.Count-1;i++)
				{
					if (_exp[i].type == EXP_TOK_OPENBR)
					{
						indx++;
						iStepStack.Add(indx);
					}
					_exp[i].step = indx;
					if (_exp[i].type == EXP_TOK_CLOSEBR)
					{
						indx--;
					}
				}
	
				/* brackets must be balanced */
				if (indx != 0)	{	result = -3;	}
				if (result != 0) return 0.0;
				
				// Groups are reduced in reverse order of their open brackets, so nested groups go
				// before the groups that contain them.
				for (i = iStepStack.Count-1; i>0; i--)
				{
					result = _simp(iStepStack[i].Value);
					if (result != 0) 
					{
						// Codes from _simp are negative, so the stack index is folded in: -13 at
						// index 2 becomes -213.
						if (result < 10) result -= i*100;
						return 0.0;
					}
				}
				result = _simp(0);
				if (result != 0) return 0.0;
				if (_exp[0].type == EXP_TOK_DEC) 
				{	return _exp[0].val;	}
				else
				{	return 0.0;	}
				
			}
			catch ( System.Exception ex )
			{
				result = -1;
				Logging.Log(this, ex);
				return 0.0;
			}
		}

		/// <summary>
		/// A token: type is a token code, step is its bracket depth, and val is its value when the
		/// token is numeric.
		/// </summary>
		private class ExpData
		{
			public int type = EXP_TOK_BAD;
			public int step;
			public double val;

		}
		private class ExpDataList : CollectionBase
		{
			public int Add(ExpData val)
			{return List.Add(val);}
			public int IndexOf(ExpData val)
			{return List.IndexOf(val);}
			public void Remove(ExpData val)
			{List.Remove(val);}

			public ExpData this [int i]
			{
				get{return((ExpData) List[i]);}
				set{List[i] = value;}
			}
		}
	}
}
