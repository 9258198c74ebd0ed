using System;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Kinds of coordinate values the editors take.
	/// </summary>
	public enum CoordinateValueTypes
	{
		Linear,
		Angular
	}

	/// <summary>
	/// Settings of a kind of coordinate value (Document.GetSettings).
	/// </summary>
	public class CoordinateSettings
	{
		private static readonly CoordinateSettings linear = new CoordinateSettings(new CoordinateEditorSettings(0.001));
		private static readonly CoordinateSettings angular = new CoordinateSettings(new CoordinateEditorSettings(0.0));

		private readonly CoordinateEditorSettings editor;

		private CoordinateSettings(CoordinateEditorSettings editor)
		{
			this.editor = editor;
		}

		internal static CoordinateSettings Get(CoordinateValueTypes valueType)
		{
			return valueType == CoordinateValueTypes.Linear ? linear : angular;
		}

		/// <summary>
		/// What the value editors accept.
		/// </summary>
		public CoordinateEditorSettings Editor
		{
			get { return editor; }
		}
	}

	/// <summary>
	/// Limits of the value editors of a kind of coordinate value.
	/// </summary>
	public class CoordinateEditorSettings
	{
		private readonly double minLength;

		internal CoordinateEditorSettings(double minLength)
		{
			this.minLength = minLength;
		}

		/// <summary>
		/// The smallest length an editor accepts (1 mm for lengths).
		/// </summary>
		public double MinLength
		{
			get { return minLength; }
		}
	}
}
