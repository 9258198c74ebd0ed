#region Using Directives
using System;
using System.Collections.Generic;
using Brivelin.PrilaZo;
using Brivelin.CyVisu.Public;
#endregion

namespace Brivelin.CyVisu.Collections
{
	/// <summary>
	/// This class defines a dictionary of materials.
	/// </summary>
	public class MaterialDictionary :
		Dictionary<Guid, IMaterial>
	{
		/// <summary>
		/// Initializes a new instance of MaterialDictionary.
		/// </summary>
		public MaterialDictionary() :
			base()
		{
		}
	}
}
