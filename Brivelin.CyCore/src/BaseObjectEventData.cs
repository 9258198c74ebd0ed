/*
 * Defines the data payloads that travel with BaseObject events: rotation, mirroring, material or
 * texture drops, reshaping and foil changes. Each is a plain holder whose public fields are filled
 * by its constructor.
 */
using System;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.CyCore
{
	public class BaseObjectEventDataRotated
	{
		public Vector3 Center;
		public Vector3 Axis;
		public double Angle;

		public BaseObjectEventDataRotated(Vector3 center, Vector3 axis, double angle)
		{
			Center = center;
			Axis = axis;
			Angle = angle;
		}
	}

	public class BaseObjectEventDataMirrored
	{
		public Vector3 Center;
		public Vector3 Axis;
		public Plane Plane;
		/// <summary>
		/// Tells which constructor filled the object: true means only Plane is set, and false means
		/// Center and Axis are set while Plane is null.
		/// </summary>
		public bool PlaneMirrored;

		public BaseObjectEventDataMirrored(Vector3 center, Vector3 axis)
		{
			Center = center;
			Axis = axis;
			Plane = null;
			PlaneMirrored = false;
		}

		public BaseObjectEventDataMirrored(Plane plane)
		{
			Center = null;
			Axis = null;
			Plane = plane;
			PlaneMirrored = true;
		}
	}

	public class BaseObjectEventDroppedMaterial
	{
		public Vector3 dropPoint;
		public bool applyTextureDimensions;
		public bool materialDropped;
		public ITexture oldTexture;
		public ITexture newTexture;
		public Transform3D oldTextureTransform;
		public Transform3D newTextureTransform;
		public Guid materialGuid = Guid.Empty;
		public BaseMaterialData oldMatData = new BaseMaterialData();
		public BaseMaterialData newMatData = new BaseMaterialData();

		public BaseObjectEventDroppedMaterial(Vector3 point, IMaterial oldMat, IMaterial newMat, ITexture oldTex, ITexture newTex, Transform3D oldTexTrans, Transform3D newTexTrans, bool matDropped, bool applyTextureDimensions)
		{
			dropPoint = point;
			materialDropped = matDropped;
			this.applyTextureDimensions = applyTextureDimensions;
			oldTextureTransform = oldTexTrans;
			newTextureTransform = newTexTrans;
			// oldMat is read whatever matDropped is, so it must not be null even for a
			// texture-only drop.
			materialGuid = oldMat.GUID;

			// A material drop copies both materials' values into the preallocated data objects and
			// leaves the texture fields null. A texture drop stores only the textures, and the
			// material data keep their initial values.
			if (materialDropped)
			{
				oldMatData.CopyValuesFrom(oldMat);
				newMatData.CopyValuesFrom(newMat);
			}
			else
			{
				oldTexture = oldTex;
				newTexture = newTex;
			}
		}
	}

	public class BaseObjectEventDataReshaped
	{
		public IGeo3D oldGeo;
		public IGeo3D newGeo;

		public BaseObjectEventDataReshaped(IGeo3D geoDataOld, IGeo3D geoDataNew)
		{
			oldGeo = geoDataOld;
			newGeo = geoDataNew;
		}
	}

	public class BaseObjectEventDataChangedFoil
	{
		public Guid oldFoilGuid;
		public Guid newFoilGuid;

		public BaseObjectEventDataChangedFoil(Guid oldFoilGuid, Guid newFoilGuid)
		{
			this.oldFoilGuid = oldFoilGuid;
			this.newFoilGuid = newFoilGuid;
		}
	}
}
