using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Foil of an unknown type.  It keeps the raw file chunk it was read from.
	/// </summary>
	[Serializable()]
	internal class BFoilUnknown : BFoil
	{
		#region Attributes

		private FileChunk foilChunk;

		#endregion

		#region Constructors

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="unknownFoilChunk"></param>
		public BFoilUnknown(Document doc, FileChunk unknownFoilChunk)
			: base(doc, string.Empty, null, false, false)
		{
			// The chunk is cloned here, but the copy constructor shares it, so undo copies and
			// clones refer to the same chunk.
			foilChunk = (FileChunk) unknownFoilChunk.Clone();
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		public BFoilUnknown(BFoilUnknown source)
			: base(source)
		{
			// The chunk is shared by reference, not cloned.
			foilChunk = source.foilChunk;
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected BFoilUnknown(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Properties

		public FileChunk FoilChunk
		{
			get { return foilChunk; }
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new version of object that can be written to the Undo/Redo stack.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			return new BFoilUnknown(this);
		}

		/// <summary>
		/// Create a copy of object.  Note that the Guid with be re-created.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			BFoilUnknown clonedObject = new BFoilUnknown(this);
			clonedObject.objectGuid = System.Guid.NewGuid();
			return clonedObject;
		}

		#endregion
	}
}
