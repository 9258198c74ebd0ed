/*
 * Computes the common table-driven CRC-32 (reflected, starting at and finally XORed with all ones)
 * over the first len bytes of an array or the next len bytes of a stream. Both overloads build the
 * shared 256-entry table on first use.
 */
using System.IO;

namespace Brivelin.PrilaZo.IO
{
	public sealed class Crc32
	{
        #region Public Members

        // Fast CRC code ported from somewhere on the web:
		//
		private static uint[] crcTable;

		public static uint Encode(byte[] buf, uint len)
		{
			if (Crc32.crcTable == null) {
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n ++) {
					uint c = n;
					for (uint k = 0; k < 8; k ++) {
						if ((c & 0x00000001u) == 1u)
							c = 0xedb88320u ^ (c >> 1);
						else
							c = c >> 1;
					}
					table[n] = c;
				}
				Crc32.crcTable = table;
			}

			uint crc = 0xffffffffu;
			for (uint i = 0; i < len; i ++) {
				// The low byte of the running CRC XOR the next byte picks a table entry, which is
				// XORed with the CRC shifted right by eight.
				crc = Crc32.crcTable[(crc ^ buf[i]) & 0xff] ^ (crc >> 8);
			}
			return (crc ^ 0xffffffffu);
		}

		public static uint Encode(Stream buf, uint len)
		{
			if (Crc32.crcTable == null) {
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n ++) {
					uint c = n;
					for (uint k = 0; k < 8; k ++) {
						if ((c & 0x00000001u) == 1u)
							c = 0xedb88320u ^ (c >> 1);
						else
							c = c >> 1;
					}
					table[n] = c;
				}
				Crc32.crcTable = table;
			}

			uint crc = 0xffffffffu;
			for (uint i = 0; i < len; i ++) {
				// Reads advance the stream; at end of stream ReadByte gives -1, which after the
				// cast and mask indexes entry 255.
				crc = Crc32.crcTable[((ulong)crc ^ (ulong)buf.ReadByte()) & 0xffu]
															   ^ (crc >> 8);
			}
			return (crc ^ 0xffffffffu);
		}

        #endregion
    }
}
