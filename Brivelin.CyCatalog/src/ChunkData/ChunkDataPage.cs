using System.Windows.Forms;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCatalog.ChunkData
{
	/// <summary>
	/// Represents a visual container for chunk data
	/// </summary>
	public class ChunkDataPage : UserControl
	{
		#region Fields

		private FourCC						_chunkID;
		private string						_chunkDescription;

		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ChunkDataPage()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="chunkID">chunk ID</param>
		/// <param name="chunkDescription">chunk description</param>
		public ChunkDataPage(FourCC chunkID, string chunkDescription)
		{
			this._chunkID = chunkID;
			this._chunkDescription = chunkDescription;
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Is used to initialize the page
		/// </summary>
		public virtual void Initialize()
		{
		}
		/// <summary>
		/// Reads a chunk
		/// </summary>
		/// <param name="fileChunk">chunk</param>
		public virtual void ReadChunk(FileChunk fileChunk)
		{
		}
		/// <summary>
		/// Writes a chunk
		/// </summary>
		/// <returns>FileChunk</returns>
		public virtual FileChunk WriteChunk()
		{
			// The base page produces no chunk, so a caller must allow for null when the page is
			// not overridden.
			return null;
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Gets the chunk id
		/// </summary>
		public FourCC ChunkID
		{
			get { return this._chunkID; }
		}
		/// <summary>
		/// Gets the chunk description
		/// </summary>
		public string ChunkDescription
		{
			get { return this._chunkDescription;}
		}
		#endregion
	}
}
