namespace Brivelin.PrilaZo.Configuration
{
	/// <summary>
	/// Types of data that can be stored in a CyConfigValueProvider.
	/// </summary>
	public enum CyConfigValueType
	{
		/// <summary>
		/// Not yet or unable to figure out what this is.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// Each value is stored by number, so existing numbers must not change; new types take the
		/// next free number after 28.
		/// </summary>
		SystemBoolean = 1,
		SystemByte = 2,
		SystemChar = 3,
		SystemDateTime = 4,
		SystemDecimal = 5,
		SystemDouble = 6,
		SystemDrawingColor = 7,
		SystemDrawingPoint = 8,
		SystemDrawingPointF = 9,
		SystemDrawingRectangle = 10,
		SystemDrawingRectangleF = 11,
		SystemDrawingSize = 12,
		SystemDrawingSizeF = 13,
		SystemEnum = 14,
		SystemGuid = 15,
		SystemInt16 = 16,
		SystemInt32 = 17,
		SystemInt64 = 18,
		SystemSByte = 19,
		SystemSingle = 20,
		SystemString = 21,
		SystemTimeSpan = 22,
		SystemUInt16 = 23,
		SystemUInt32 = 24,
		SystemUInt64 = 25,
		SystemDrawingDrawing2DMatrix = 26,

		/// <summary>
		/// Array types follow the scalar types as 27 and 28; 111 and 666 stay apart from this
		/// range.
		/// </summary>
		SystemDoubleArray = 27,
		SystemInt32Array = 28,

		/// <summary>
		/// A string naming a material of the material database.
		/// </summary>
		MaterialName = 29,

		/// <summary>
		/// The value is a CyConfigValueProvider.
		/// </summary>
		CyConfigValueProvider = 111,

		/// <summary>
		/// Null reference
		/// </summary>
		NullReference = 666
	}
}
