using System;
using Brivelin.CyCore;
using Brivelin.CyAEC.Elements;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// The terrain of an environment: the foil its elements are drawn on, the terrain object
	/// combining them (none until a terrain is made) and the level of its top. The environment
	/// stores it.
	/// </summary>
	public class EnvironmentTerrain
	{
		private BFoil foil;
		private AECElement terrainObject;
		private double topLevel;

		public EnvironmentTerrain(BFoil foil)
		{
			this.foil = foil;
		}

		/// <summary>
		/// The foil holding the terrain elements.
		/// </summary>
		public BFoil Foil
		{
			get { return foil; }
			set { foil = value; }
		}

		/// <summary>
		/// The terrain surface, or null while the environment has none.
		/// </summary>
		public AECElement TerrainObject
		{
			get { return terrainObject; }
			set { terrainObject = value; }
		}

		/// <summary>
		/// The level of the terrain surface; stories spanning it cut the terrain.
		/// </summary>
		public double TopLevel
		{
			get { return topLevel; }
			set { topLevel = value; }
		}
	}
}
