#region Using Directives
using System;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
#endregion

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// This class defines a dictionary of textures.
	/// </summary>
	public class TextureDictionary :
		Dictionary<Guid, ITexture>
	{
		/// <summary>
		/// Initializes a new instance of TextureDictionary.
		/// </summary>
		public TextureDictionary() :
			base()
		{
		}
	}
}
