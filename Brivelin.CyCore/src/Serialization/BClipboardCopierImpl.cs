using System;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Copying document objects through the clipboard. While objects are deserialized from the
	/// clipboard, the serialization context's Tag holds the <see cref="ClipboardData"/> of the copy,
	/// so an object whose stored path does not resolve can fall back on the path saved with it.
	/// </summary>
	public static class BClipboardCopierImpl
	{
		/// <summary>What a clipboard copy carries besides the serialized objects.</summary>
		[Serializable]
		public class ClipboardData
		{
			private readonly string fileName;

			public ClipboardData(string fileName)
			{
				this.fileName = fileName;
			}

			/// <summary>File of the copied object's model, as saved when the copy was made.</summary>
			public string FileName { get { return fileName; } }
		}
	}
}
