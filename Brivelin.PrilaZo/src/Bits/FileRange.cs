/*
 * Holds a BG_FILE_RANGE value, built either from a native value or from an offset and length, and
 * hands it back unchanged through Value.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System;

	public class FileRange
	{
		internal FileRange(BG_FILE_RANGE e)
		{
			this.backgroundCopyFileRange = e;
		}

		/// <summary>
		/// Both arguments are stored as given, with no range check.
		/// </summary>
		public FileRange(UInt64 initialOffset, UInt64 length)
		{
			this.backgroundCopyFileRange = new BG_FILE_RANGE();
			this.backgroundCopyFileRange.InitialOffset = initialOffset;
			this.backgroundCopyFileRange.Length = length;
		}

		public UInt64 InitialOffset
		{get{return this.backgroundCopyFileRange.InitialOffset;}}

		public UInt64 Length
		{get{return this.backgroundCopyFileRange.Length;}}

		internal BG_FILE_RANGE Value
		{get{return this.backgroundCopyFileRange;}}

		private BG_FILE_RANGE backgroundCopyFileRange;
	}
}
