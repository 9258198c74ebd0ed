using System;
using System.Collections;

namespace Brivelin.Plugins.Export3D.Collections
{
	//======================================================================
	// Export3DMenuEntryList
	//----------------------------------------------------------------------
	
	/// <summary>
	/// Represents a strongly typed collection of <see cref="Export3DMenuEntry"/> objects.
	/// </summary>
	public sealed class Export3DMenuEntryList : CollectionBase
	{
		#region Construction/Destruction

		//--------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public Export3DMenuEntryList()
		{
		}
		
		//--------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value">
		/// A <see cref="Export3DMenuEntryList"/> with which to initialize 
		/// the collection.
		/// </param>
		public Export3DMenuEntryList(Export3DMenuEntryList value)
		{
			this.AddRange(value);
		}
	
		//--------------------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="value">
		/// An array of <see cref="Export3DMenuEntry"/> objects with which to initialize 
		/// the collection.
		/// </param>
		public Export3DMenuEntryList(Export3DMenuEntry[] value)
		{
			this.AddRange(value);
		}
			
		#endregion Construction/Destruction

		#region Public Methods
		
		//--------------------------------------------------------------------
		/// <summary>
		/// Adds an <see cref="Export3DMenuEntry"/> with the specified value to the 
		/// <see cref="Export3DMenuEntryList"/>.
		/// </summary>
		/// <param name="value">
		/// The Export3DMenuEntry to add.
		/// </param>
		/// <returns>
		/// The index at which the new element was inserted.
		/// </returns>
		public int Add(Export3DMenuEntry value)
		{
			return List.Add(value);
		}
		
		/// <summary>
		/// Looks up an entry by its file extension. The key is compared with Equals on the
		/// extension, so a non-string key never matches, and when two entries share an extension
		/// the first one added is returned. Returns null when none match.
		/// </summary>
		public Export3DMenuEntry this[object name]
		{
			get
			{
				foreach(Export3DMenuEntry element in this)
				{
					// Equals on a string is ordinal and case-sensitive, so the key's casing has to
					// match the extension exactly.
					if(element.Description.FileExtension.Equals(name))
						return element;
				}
				return null;
			}
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Copies the elements of an array to the end of the 
		/// <see cref="Export3DMenuEntryList"/>.
		/// </summary>
		/// <param name="value">
		/// An array of type <see cref="Export3DMenuEntry"/> containing the 
		/// objects to add to the collection.
		/// </param>
		public void AddRange(Export3DMenuEntry[] value)
		{
			// Throws on a null array; a null element is added as it stands and would fail later in
			// the indexer lookup.
			for(int i = 0; i < value.Length; i++)
				this.Add(value[i]);
		}

		//--------------------------------------------------------------------
		/// <summary>
		/// Copies the elements of the specified <see cref="Export3DMenuEntryList"/> to
		/// the end of the collection.
		/// </summary>
		/// <param name="value">
		/// The <see cref="Export3DMenuEntryList"/> containing the objects to add to the
		/// collection.
		/// </param>
		public void AddRange(Export3DMenuEntryList value)
		{
			// Reads InnerList directly so the items are copied without going through the
			// collection's change hooks; passing the list itself would keep growing Count and
			// never end.
			for(int i = 0; i < value.Count; i++)
				this.Add((Export3DMenuEntry)value.InnerList[i]);
		}
		
		#endregion Public Methods
	}
}
