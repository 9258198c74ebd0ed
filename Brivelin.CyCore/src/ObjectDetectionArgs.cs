using System;
using System.Drawing;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
	/// <summary>
	/// What a search for objects under the cursor looks for (object types, a scene node to skip)
	/// and what it found (the hit position). The hit radius is the selection radius in pixels,
	/// turned into world units of the searched view.
	/// </summary>
	public class ObjectDetectionArgs
	{
		private readonly TypeList includeTypes;
		private readonly Vector3 hitPosition = new Vector3();
		private BFoil activeFoil;
		private double hitRadius;
		private Brivelin.CyVisu.Public.ISceneNode ignoreNode;

		/// <summary>Finds objects of every type.</summary>
		public ObjectDetectionArgs()
			: this(null)
		{
		}

		/// <summary>Finds objects of the given types (and types derived from them); null or empty finds all.</summary>
		public ObjectDetectionArgs(TypeList includeTypes)
		{
			this.includeTypes = includeTypes == null ? new TypeList() : new TypeList(includeTypes);
			this.includeTypes.IsUnique = true;
		}

		public TypeList IncludeTypes { get { return includeTypes; } }

		/// <summary>World position of the hit, written by the search.</summary>
		public Vector3 HitPosition { get { return hitPosition; } }

		/// <summary>The foil of the searched view.</summary>
		public BFoil ActiveFoil { get { return activeFoil; } set { activeFoil = value; } }

		/// <summary>Search radius in world units.</summary>
		public double HitRadius { get { return hitRadius; } set { hitRadius = value; } }

		/// <summary>A scene node (e.g. the cursor's own geometry) the search skips.</summary>
		public Brivelin.CyVisu.Public.ISceneNode IgnoreNode { get { return ignoreNode; } set { ignoreNode = value; } }

		/// <summary>Sets <see cref="HitRadius"/> to the selection radius (pixels) measured in the view.</summary>
		public void UpdateHitRadius(IViewMapGeo viewMap)
		{
			if (viewMap == null) return;
			int pixels = Application.Settings.Selection.SelectionRadius;
			Vector3 origin = viewMap.DCtoWC(new Point(0, 0));
			Vector3 end = viewMap.DCtoWC(new Point(pixels, 0));
			hitRadius = origin.GetDistanceTo(end);
		}

		/// <summary>Whether an object is of one of the included types (any object when none are given).</summary>
		public bool Matches(IBaseObject baseObject)
		{
			if (baseObject == null) return false;
			if (includeTypes.Count == 0) return true;
			Type type = baseObject.GetType();
			foreach (Type includeType in includeTypes)
			{
				if (includeType.IsAssignableFrom(type)) return true;
			}
			return false;
		}
	}
}
