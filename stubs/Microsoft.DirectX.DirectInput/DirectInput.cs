// Stand-in for Microsoft.DirectX.DirectInput (Managed DirectX 1.1), the device input library the
// 3D view's walkthrough reads the keyboard and mouse with. DirectInput is a Windows device API and
// does not exist here; this plain stand-in has the members the program calls: devices can be
// created, configured and acquired, and report no pressed keys and no mouse movement, so the
// walkthrough runs and is ended by the view's own key handling.
using System;
using System.Windows.Forms;

namespace Microsoft.DirectX.DirectInput
{
	/// <summary>The system devices a <see cref="Device"/> can be created for.</summary>
	public static class SystemGuid
	{
		public static readonly Guid Keyboard = new Guid("6F1D2B61-D5A0-11CF-BFC7-444553540000");
		public static readonly Guid Mouse = new Guid("6F1D2B60-D5A0-11CF-BFC7-444553540000");
	}

	/// <summary>Data formats of the standard devices.</summary>
	public enum DeviceDataFormat
	{
		Keyboard,
		Mouse
	}

	[Flags]
	public enum CooperativeLevelFlags
	{
		NonExclusive = 2,
		Background = 8
	}

	/// <summary>Raised by DirectInput when a device cannot be read (e.g. not acquired).</summary>
	public class InputException : Exception
	{
		public InputException() { }
		public InputException(string message) : base(message) { }
	}

	/// <summary>Relative mouse movement since the last read (X, Y) and wheel movement (Z).</summary>
	public struct MouseState
	{
		private int x, y, z;

		public MouseState(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }

		public int X { get { return x; } }
		public int Y { get { return y; } }
		public int Z { get { return z; } }
	}

	/// <summary>An input device; this stand-in reads no input.</summary>
	public class Device : IDisposable
	{
		private bool acquired;

		public Device(Guid deviceGuid)
		{
		}

		public void SetDataFormat(DeviceDataFormat format) { }

		public void SetCooperativeLevel(Control parent, CooperativeLevelFlags flags) { }

		public void Acquire() { acquired = true; }

		public void Unacquire() { acquired = false; }

		/// <summary>The mouse movement since the last read; none here. Throws if not acquired, like DirectInput.</summary>
		public MouseState CurrentMouseState
		{
			get
			{
				if (!acquired) throw new InputException("The device is not acquired.");
				return new MouseState(0, 0, 0);
			}
		}

		/// <summary>The keys held down; none here. Throws if not acquired, like DirectInput.</summary>
		public Key[] GetPressedKeys()
		{
			if (!acquired) throw new InputException("The device is not acquired.");
			return new Key[0];
		}

		public void Dispose() { acquired = false; }
	}

	/// <summary>Keyboard keys by their DirectInput scan codes (DIK_ values).</summary>
	public enum Key
	{
		Escape = 1, D1 = 2, D2 = 3, D3 = 4, D4 = 5, D5 = 6, D6 = 7, D7 = 8, D8 = 9, D9 = 10, D0 = 11,
		Minus = 12, Equals = 13, Tab = 15,
		Q = 16, W = 17, E = 18, R = 19, T = 20, Y = 21, U = 22, I = 23, O = 24, P = 25,
		Return = 28,
		A = 30, S = 31, D = 32, F = 33, G = 34, H = 35, J = 36, K = 37, L = 38,
		LeftShift = 42,
		Z = 44, X = 45, C = 46, V = 47, B = 48, N = 49, M = 50,
		Period = 52, Slash = 53, RightShift = 54, Multiply = 55, Space = 57,
		F1 = 59, F2 = 60, F3 = 61, F4 = 62, F5 = 63, F7 = 65, F8 = 66, F9 = 67,
		Scroll = 70, NumPad7 = 71, NumPad8 = 72, NumPad9 = 73, Subtract = 74,
		NumPad4 = 75, NumPad5 = 76, NumPad6 = 77, Add = 78, NumPad1 = 79, NumPad2 = 80, NumPad3 = 81,
		NumPad0 = 82, Decimal = 83,
		Divide = 181, Home = 199, UpArrow = 200, PageUp = 201, LeftArrow = 203, RightArrow = 205,
		End = 207, DownArrow = 208, PageDown = 209, Insert = 210, Delete = 211
	}
}
