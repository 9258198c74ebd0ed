/*
 * Adds the hollow's plan rectangle to the base terrain properties and carries it through copying
 * and serialization under the key "Rect". TerrainFormHollow reads the depth as the base's Height.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;
using Brivelin.CyAEC.Model;

namespace Brivelin.CyAEC.Elements.Terrain
{
	/// <summary>
	/// A hollow in a rectangle: its depth (Height), its outline segments and how it combines with the terrain.
	/// </summary>
	[Serializable]
	public class TerrainFormHollowProperties : BaseTerrainElementProperties
	{
		/// <summary>
		/// The default plan is a 10 by 10 square with its corner at the origin.
		/// </summary>
		private Rect2 rect = new Rect2(0.0, 0.0, 10.0, 10.0);

		public TerrainFormHollowProperties()
			: base(typeof(TerrainFormHollow), 1.0)
		{
		}

		public TerrainFormHollowProperties(TerrainFormHollowProperties source)
			: base(source)
		{
		}

		protected TerrainFormHollowProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// This reads the key that GetObjectData writes, and a stream without it throws.
			rect = (Rect2) info.GetValue("Rect", typeof(Rect2));
		}

		/// <summary>Plan rectangle of the form.</summary>
		public Rect2 Rect
		{
			get { return rect; }
			// The setter keeps the given reference as is and accepts null.
			set { rect = value; }
		}

		protected override void CopyElementValuesTo(BaseTerrainElementProperties destination)
		{
			TerrainFormHollowProperties props = (TerrainFormHollowProperties) destination;
			// Cloning keeps the copy's rectangle apart from the source's, and null stays null.
			props.rect = rect == null ? null : (Rect2) rect.Clone();
		}

		public override object Clone()
		{
			return new TerrainFormHollowProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Rect", rect);
		}
	}
}
