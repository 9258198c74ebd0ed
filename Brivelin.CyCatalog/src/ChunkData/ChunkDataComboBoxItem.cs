using System.Windows.Forms;

namespace Brivelin.CyCatalog.ChunkData
{
	/// <summary>
	/// Represents a combo box item of the ChunkDataContainer class
	/// </summary>
	public class ChunkDataComboBoxItem
	{
		#region Fields

		private bool							_existing;
		private ChunkDataPage					_page;
		private ChunkDataOperationType			_operation;
		private object							_tag;

		#endregion

		#region Constructors

		/// <summary>
		/// Defalt constructor
		/// </summary>
		public ChunkDataComboBoxItem()
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="page">page</param>
		/// <param name="existing">existing</param>
		public ChunkDataComboBoxItem(ChunkDataPage page, bool existing)
		{
			this._page = page;
			this._existing = existing;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns the string representation of this object
		/// </summary>
		/// <returns>string</returns>
		public override string ToString()
		{
			// The combo box shows this text, and it throws when the item was made with the default
			// constructor and has no page.
			return this.Text;
		}
		#endregion

		#region Public properties

		/// <summary>
		/// Gets the text
		/// </summary>
		public string Text
		{
			get { return this._page.ChunkDescription; }
		}

		/// <summary>
		/// Gets the page
		/// </summary>
		public ChunkDataPage Page
		{
			get { return this._page; }
		}

		/// <summary>
		/// Gets or sets the current opteration type
		/// </summary>
		public ChunkDataOperationType Operation
		{
			get { return this._operation; }
			set { this._operation = value; }
		}

		/// <summary>
		/// Gets whether the chunk is a existing chunk
		/// </summary>
		public bool Existing
		{
			get { return this._existing; }
		}

		/// <summary>
		/// Gets or sets a custom object to store additional informations
		/// </summary>
		public object Tag
		{
			get { return this._tag; }
			set { this._tag = value; }
		}
		#endregion
	}
}
