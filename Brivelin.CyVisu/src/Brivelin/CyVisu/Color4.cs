using System;
using System.Drawing;

namespace Brivelin.CyVisu
{
	/// <summary>
	/// An RGBA colour of the 3D engine with double components in 0..1. Materials, lights and
	/// backgrounds hold it and are changed in place through CopyValuesFrom and Set. The fourth
	/// component is stored inverted: 0 is opaque (the renderers pass 1 - a to OpenGL).
	/// </summary>
	[Serializable]
	public class Color4
	{
		/// <summary>
		/// Tolerance of CompareTo, per component, for colours that are practically equal.
		/// </summary>
		public const double epsilon = 1.0 / 512.0;

		public double r;
		public double g;
		public double b;
		public double a;

		public Color4() { }

		public Color4(double r, double g, double b) : this(r, g, b, 0.0) { }

		public Color4(double r, double g, double b, double a)
		{
			Set(r, g, b, a);
		}

		/// <summary>Components are the colour's bytes divided by 255; an opaque colour gets a = 0.</summary>
		public Color4(Color color) : this(color.R / 255.0, color.G / 255.0, color.B / 255.0, (255 - color.A) / 255.0) { }

		public Color4(Color4 source)
		{
			CopyValuesFrom(source);
		}

		public void Set(double r, double g, double b)
		{
			Set(r, g, b, this.a);
		}

		public void Set(double r, double g, double b, double a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public void CopyValuesFrom(Color4 source)
		{
			Set(source.r, source.g, source.b, source.a);
		}

		public void CopyValuesFrom(Color color)
		{
			CopyValuesFrom(new Color4(color));
		}

		public void CopyValuesTo(Color4 destination)
		{
			destination.CopyValuesFrom(this);
		}

		public void CopyValuesTo(out Color color)
		{
			color = ToColor();
		}

		/// <summary>Clamps each component to 0..1.</summary>
		public void Clip()
		{
			Set(Clamp(r), Clamp(g), Clamp(b), Clamp(a));
		}

		/// <summary>
		/// Brings r, g and b into 0..1 keeping their ratios: when the largest exceeds 1, all
		/// three are divided by it.
		/// </summary>
		public void Normalize()
		{
			double max = Math.Max(r, Math.Max(g, b));
			if(max > 1.0)
			{
				r /= max;
				g /= max;
				b /= max;
			}
		}

		/// <summary>
		/// Compares component by component in the order r, g, b, a; components that differ by
		/// at most <paramref name="eps"/> count as equal. Returns -1, 0 or 1.
		/// </summary>
		public int CompareTo(Color4 other, double eps)
		{
			if(other == null)
			{
				return 1;
			}
			double[] mine = { r, g, b, a };
			double[] theirs = { other.r, other.g, other.b, other.a };
			for(int i = 0; i < 4; i++)
			{
				if(Math.Abs(mine[i] - theirs[i]) > eps)
				{
					return mine[i] < theirs[i] ? -1 : 1;
				}
			}
			return 0;
		}

		/// <summary>The GDI colour, components clamped to 0..1; a = 0 gives alpha 255.</summary>
		public Color ToColor()
		{
			return Color.FromArgb(ToByte(1.0 - a), ToByte(r), ToByte(g), ToByte(b));
		}

		public int ToArgb()
		{
			return ToColor().ToArgb();
		}

		/// <summary>Adds r, g and b; a of the left colour is kept.</summary>
		public static Color4 operator +(Color4 left, Color4 right)
		{
			return new Color4(left.r + right.r, left.g + right.g, left.b + right.b, left.a);
		}

		/// <summary>Scales r, g and b; a is kept.</summary>
		public static Color4 operator *(Color4 color, double factor)
		{
			return new Color4(color.r * factor, color.g * factor, color.b * factor, color.a);
		}

		public override string ToString()
		{
			return string.Format("({0}; {1}; {2}; {3})", r, g, b, a);
		}

		private static double Clamp(double value)
		{
			return Math.Max(0.0, Math.Min(1.0, value));
		}

		private static int ToByte(double value)
		{
			return (int)Math.Round(Clamp(value) * 255.0);
		}
	}
}
