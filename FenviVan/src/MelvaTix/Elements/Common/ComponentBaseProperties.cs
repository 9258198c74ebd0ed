/*
 * Shared base for component property sets: it adds a manual-status bit field and a texture
 * transform to the inherited AEC properties and manages the first material slot. Copying and
 * serialization carry both fields. ReadDefaults swaps in a user material stored for the category's
 * item name and sub type, and WriteDefaults stores the first material under that same key and
 * writes the store, so the two pair up. Whenever no material remains after reading defaults, a
 * beam material from the material database is created.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Elements;

namespace FenviVan.MelvaTix.Elements.Common
{
	/// <summary>
	/// Description of ComponentBaseProperties.
	/// </summary>
	[Serializable]
	public abstract class ComponentBaseProperties: AECProperties, ICyDialogDefaultsProvider
	{
		
		#region attributes

		/// <summary>
		/// Bit field of ComponentManuelFlags values, changed through SetManuelFlag and
		/// RemoveManuelFlag.
		/// </summary>
		private int mManuelStatus;
		private Transform3D mTextureTransform = new Transform3D();

		#endregion
		
		#region construction
		public ComponentBaseProperties(System.Type baseObjectType, 
		                               int subType) : base(baseObjectType, 
		                                                  subType) {}

		public abstract override object Clone();

		public ComponentBaseProperties(ComponentBaseProperties source) : base(source) 
		{
			CopyValuesFrom(source);
		}

		#endregion

		#region "Serializing"
		protected ComponentBaseProperties( SerializationInfo info, StreamingContext context ) :
			base( info, context )
		{
			// Keys must match those in GetObjectData. The transform read here replaces the one
			// from the field initializer.
			mTextureTransform = (Transform3D)info.GetValue("TexTransform", typeof(Transform3D));
			mManuelStatus = (int)info.GetValue("manuelStatus", typeof(int));
		}
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue("TexTransform", mTextureTransform);
			info.AddValue("manuelStatus", mManuelStatus);
		}
		#endregion

		#region storing values
		public override void CopyValuesFrom( CyDialogData source )
		{
			// A null source also fails this cast, so it is reported with BaseArgumentException
			// rather than a null-argument exception.
			ComponentBaseProperties s = source as ComponentBaseProperties;
			if( s == null )
				throw new BaseArgumentException("Parameter has not type 'ComponentBaseProperties'.", "source");

			base.CopyValuesFrom(source);
			ManuelStatus = s.ManuelStatus;
			// Copies into the existing transform instead of replacing the reference, so a
			// Transform3D obtained earlier from TextureTransform sees the new values.
			mTextureTransform.CopyValuesFrom(s.mTextureTransform);
		}
		#endregion
		
		
		#region defaults
		#region ICyDialogDefaultsProvider Member
		public virtual bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			CyConfigCategory category = eventArgs.ConfigCategory;
			bool result = true;
			// Looks up a user material by category item name and sub type. One found takes the
			// first slot, the one WriteDefaults stores.
			if (category != null)
			{
				AECMaterial mat = AECManager.UserMaterials[category.ItemName, 
				                                            BaseObjectSubType, 0];
				if (mat != null)
				{
					// The replaced material's visual material is disposed before the slot is
					// overwritten. Other slots are untouched.
					if (materials.Count > 0)
					{
						materials[0].DisposeVisuMaterial();
						materials[0] = mat;
					}
					else
						materials.Add(mat);
				}
			}
			else
				result = false;
			
			// Runs even without a category, so afterwards the list holds at least one material
			// unless database creation returns null.
			if (materials.Count == 0)
				CreateDefaultMaterials();

			return result;
		}

		public virtual bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			bool result = true;

			CyConfigCategory category = eventArgs.ConfigCategory;
			if( category != null )
			{
				if (materials.Count>0)
				{
					// The first material is cast to AECMaterial and stored at index 0, and the
					// whole store is written right after adding.
					AECManager.UserMaterials.Add(new AECMaterialContainerElement(category.ItemName, 
					                                                             BaseObjectSubType, 0, (materials[0] as AECMaterial)));
					AECManager.UserMaterials.Write();
				}
			}
			else
				result = false;
			
			return result;
		}

		#endregion
		#endregion
		
		
		#region properties
		public int ManuelStatus
		{
			set
			{
				mManuelStatus = value;
			}
			get
			{
				return mManuelStatus;
			}
		}
		public Transform3D TextureTransform
		{
			get
			{
				return mTextureTransform;
			}
		}
		[AssignableProperty(typeof(ResourceHelper), "strTransmitMaterial", AssignablePropertyType.matching)]
		public new IAECMaterial Material
		{
			set
			{
				if (Materials.Count>0)
					Materials[0] = (AECMaterial)value;
				else
					Materials.Add(AECMaterial.Default.Clone() as AECMaterial);
			}
			// With no materials, the shared AECMaterial.Default is returned instead of null.
			get
			{
				if (Materials.Count > 0)
					return Materials[0] as IAECMaterial;
				else
					return AECMaterial.Default;
			}
		}
		#endregion
		
		#region flags
		public void SetManuelFlag(ComponentManuelFlags flag)
		{
			FlagSet.SetFlag(ref mManuelStatus, (int)flag);
		}
		public void RemoveManuelFlag(ComponentManuelFlags flag)
		{
			int v = mManuelStatus;
			FlagSet.RemoveFlag(ref v, (int)flag);
			mManuelStatus = v;
		}
		/// <summary>
		/// Clears the geometrical, rotated, transformed and removed_CNC flags in turn. Other flags
		/// keep their state.
		/// </summary>
		public void RemoveAllGeometricalFlags()
		{
			RemoveManuelFlag(ComponentManuelFlags.geometrical);
			RemoveManuelFlag(ComponentManuelFlags.rotated);
			RemoveManuelFlag(ComponentManuelFlags.transformed);
			RemoveManuelFlag(ComponentManuelFlags.removed_CNC);
		}
		/// <summary>
		/// True when any bit of flag is set, so a combined flag value matches if just one of its
		/// bits is present in the status.
		/// </summary>
		public bool IsManuel(ComponentManuelFlags flag)
		{
			return FlagSet.AnyFlagsSet(mManuelStatus, (int)flag);
		}
		#endregion
		
		#region default materials
		/// <summary>
		/// Disposes and clears any existing materials, then adds one material named by the
		/// "aecMatBeam" resource string. If creation returns null, the list stays empty.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			if (materials.Count > 0)
			{
				materials.DisposeVisuMaterials();
				materials.Clear();
			}

			string name = ResourceHelper.GetString("aecMatBeam");
			AECMaterial mat = AECManager.MaterialDatabase.CreateMaterial(name, false, true);
			if (mat != null)
				materials.Add(mat);
		}
		#endregion
		
	}
}
