/*
 * Holds the editable settings of a material for a dialog and moves them between several places: a
 * serialization stream, the application configuration, material files picked through open and save
 * dialogs, and renderer IMaterial objects. IMaterial is the shared exchange format: a preset is
 * loaded by copying from a loaded material, saved by copying into a temporary one, and the 3D
 * preview is refreshed by copying into the preview node's material. The base texture and the
 * normal map are each kept as a file path plus a cached texture object. A path whose file exists
 * on disk takes precedence, and the object is the fallback for textures that have no usable file.
 * Page text and images set through the customizer methods are stored, then applied when
 * AddDialogPages builds the dialog page.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;

namespace Brivelin.CyCore.Graphics3D
{
	/// <summary>
	/// The field initializers at the end of the class and the fallbacks in ReadDefaults hold the
	/// same default values, so a changed default has to be changed in both places.
	/// </summary>
	[Serializable()]
	public class BaseMaterialData : CyDialogData, ICyDialogPageProvider, ICyDialogPageCustomizer, ICyDialogDefaultsProvider, ICyDialogPresetProvider, ICyDialogPreviewProvider
	{
		#region serialisation

		/// <summary>
		/// Restores the 18 values written by GetObjectData under the same key names;
		/// SerializationInfo.GetValue throws if a key is missing. Cached texture objects, page
		/// customizations, preview state, ScaleTexcoords and ObjectType are not read, so they keep
		/// their field initializer values, and the texture paths are stored as read, without the
		/// setters' existence checks.
		/// </summary>
		public BaseMaterialData(SerializationInfo info, StreamingContext context)
		{
			this.m_strName = (string)info.GetValue("Name", typeof(string));
			this.m_bTwoSided = (bool)info.GetValue("TwoSided", typeof(bool));
			this.m_cBaseColor = (Color)info.GetValue("BaseColor", typeof(Color));
			this.m_fAmbientIntensity = (double)info.GetValue("AmbientIntensity", typeof(double));
			this.m_fDiffuseIntensity = (double)info.GetValue("DiffuseIntensity", typeof(double));
			this.m_cSpecularColor = (Color)info.GetValue("SpecularColor", typeof(Color));
			this.m_fSpecularIntensity = (double)info.GetValue("SpecularIntensity", typeof(double));
			this.m_fShininess = (double)info.GetValue("Shininess", typeof(double));
			this.m_bIsReflective = (bool)info.GetValue("IsReflective", typeof(bool));
			this.m_cEmissiveColor = (Color)info.GetValue("EmissiveColor", typeof(Color));
			this.m_fEmissiveIntensity = (double)info.GetValue("EmissiveIntensity", typeof(double));
			this.m_fTransparency = (double)info.GetValue("Transparency", typeof(double));
			this.m_fRefraction = (double)info.GetValue("Refraction", typeof(double));
			this.m_strBaseTextureFile = (string)info.GetValue("BaseTextureFile", typeof(string));
			this.m_strNormalMapFile = (string)info.GetValue("NormalMapFile", typeof(string));
			this.m_fNormalMapGain = (double)info.GetValue("NormalMapGain", typeof(double));
			this.m_bReflectionMap = (bool)info.GetValue("ReflectionMap", typeof(bool));
			this.m_fTextureMix = (double)info.GetValue("TextureMix", typeof(double));
		}


		/// <summary>
		/// Writes the base class data first, then one entry per material value; names and types
		/// must stay in step with the deserialization constructor, which reads each key back with a
		/// fixed type.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Name", this.m_strName);
			info.AddValue("TwoSided", this.m_bTwoSided);
			info.AddValue("BaseColor", this.m_cBaseColor);
			info.AddValue("AmbientIntensity", this.m_fAmbientIntensity);
			info.AddValue("DiffuseIntensity", this.m_fDiffuseIntensity);
			info.AddValue("SpecularColor", this.m_cSpecularColor);
			info.AddValue("SpecularIntensity", this.m_fSpecularIntensity);
			info.AddValue("Shininess", this.m_fShininess);
			info.AddValue("IsReflective", this.m_bIsReflective);
			info.AddValue("EmissiveColor", this.m_cEmissiveColor);
			info.AddValue("EmissiveIntensity", this.m_fEmissiveIntensity);
			info.AddValue("Transparency", this.m_fTransparency);
			info.AddValue("Refraction", this.m_fRefraction);
			info.AddValue("BaseTextureFile", this.m_strBaseTextureFile);
			info.AddValue("NormalMapFile", this.m_strNormalMapFile);
			info.AddValue("NormalMapGain", this.m_fNormalMapGain);
			info.AddValue("ReflectionMap", this.m_bReflectionMap);
			info.AddValue("TextureMix", this.m_fTextureMix);
		}


		#endregion serialisation



		#region cloning

		/// <summary>
		/// Leaves every field at its initializer value; the static Empty instance is built this
		/// way.
		/// </summary>
		public BaseMaterialData()
		{
		}

		/// <summary>
		/// Creates an independent copy of another BaseMaterialData instance
		/// </summary>
		/// <param name="source">The source object to copy from.</param>
		public BaseMaterialData(BaseMaterialData source) :
			base(source)
		{
			// Because source is typed BaseMaterialData, the copy call below binds to the private
			// CopyValuesTo(BaseMaterialData), which copies every field including ScaleTexcoords
			// and ObjectType and shares the two cached texture objects by reference.
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}

			// copy all values from source to this
			source.CopyValuesTo(this);
		}


		/// <summary>
		/// Clones this instance and returns a copy of itself.
		/// </summary>
		/// <returns>An independend copy of this object.</returns>
		public override object Clone()
		{
			// The copy refers to the same cached ITexture objects as this instance; page
			// customizations and preview state are not part of the copy.
			return new BaseMaterialData(this);
		}


		#endregion



		public string Name
		{
			get
			{
				return this.m_strName;
			}
			set
			{
				// A null name is ignored and the previous name is kept; an empty string is
				// accepted.
				if (value != null)
				{
					this.m_strName = value;
				}
			}
		}


		public bool TwoSided
		{
			get
			{
				return this.m_bTwoSided;
			}
			set
			{
				this.m_bTwoSided = value;
			}
		}


		public Color BaseColor
		{
			get
			{
				return this.m_cBaseColor;
			}
			set
			{
				this.m_cBaseColor = value;
			}
		}


		public double DiffuseIntensity
		{
			get
			{
				return this.m_fDiffuseIntensity;
			}
			set
			{
				this.m_fDiffuseIntensity = value;
			}
		}


		public Color SpecularColor
		{
			get
			{
				return this.m_cSpecularColor;
			}
			set
			{
				this.m_cSpecularColor = value;
			}
		}


		public double SpecularIntensity
		{
			get
			{
				return this.m_fSpecularIntensity;
			}
			set
			{
				this.m_fSpecularIntensity = value;
			}
		}


		public double Shininess
		{
			get
			{
				return this.m_fShininess;
			}
			set
			{
				this.m_fShininess = value;
			}
		}


		public bool IsReflective
		{
			get
			{
				return this.m_bIsReflective;
			}
			set
			{
				this.m_bIsReflective = value;
			}
		}


		public Color EmissiveColor
		{
			get
			{
				return this.m_cEmissiveColor;
			}
			set
			{
				this.m_cEmissiveColor = value;
			}
		}


		public double EmissiveIntensity
		{
			get
			{
				return this.m_fEmissiveIntensity;
			}
			set
			{
                this.m_fEmissiveIntensity = value;
            }
        }


        public double Transparency
        {
            get
            {
                return this.m_fTransparency;
            }
            set
            {
                this.m_fTransparency = value;
            }
        }


        public double Refraction
        {
            get
            {
                return this.m_fRefraction;
            }
            set
            {
                this.m_fRefraction = value;
            }
        }


        public string BaseTextureFile
        {
            get
            {
                return this.m_strBaseTextureFile;
            }
            set
            {
                // Null or empty clears both the path and the cached texture object, so
                // CopyValuesTo(IMaterial) will then give the destination a null base texture.
                if (value == null || value.Length < 1)
                {
                    this.m_strBaseTextureFile = string.Empty;
                    this.m_oBaseTexture = null;
                    return;
                }
                else
                {
                    // Resolves the name against the image file type's default paths, so the getter
                    // afterwards returns this resolved path rather than the string that was
                    // assigned.
                    string filePath = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetAbsolutePath(value);

                    // If the file cannot be found, the assignment is dropped silently and the old
                    // path and texture object stay in place; CopyValuesFrom(IMaterial) relies on
                    // this by clearing the property first and checking it afterwards.
                    if (filePath == null || !File.Exists(filePath))
                    {
                        return;
                    }

                    this.m_strBaseTextureFile = filePath;
                    // A cached texture object is discarded once a real file is accepted, because
                    // CopyValuesTo(IMaterial) loads the file instead.
                    this.m_oBaseTexture = null;
                }

            }
        }


        /// <summary>
        /// True only if the stored path is non-empty and the file exists at the moment of the call.
        /// Because it is rechecked each time, a file removed after being set makes
        /// CopyValuesTo(IMaterial) fall back to the cached texture object.
        /// </summary>
        private bool HasBaseTextureOrFile
        {
            get
            {
                return (this.m_strBaseTextureFile != null && this.m_strBaseTextureFile.Length > 0 && File.Exists(this.m_strBaseTextureFile));
            }
        }


        public string NormalMapFile
        {
			get
			{
				return this.m_strNormalMapFile;
			}
			set
			{
                // Same rules as BaseTextureFile, except that the name is resolved through
                // FilenameHelper, which prefers the normal map category's paths.
                if (value == null || value.Length < 1)
				{
					this.m_strNormalMapFile = string.Empty;
					this.m_oNormalMap = null;
					return;
				}
				else
				{
					string filePath = FilenameHelper(value);

					if (filePath == null || !File.Exists(filePath))
					{
						return;
					}

					this.m_strNormalMapFile = filePath;
					this.m_oNormalMap = null;
				}

			}
        }
		/// <summary>
		/// Normal map counterpart of HasBaseTextureOrFile, with the same existence check on every
		/// call.
		/// </summary>
		private bool HasNormalMapOrMapFile
		{
			get
			{
				return (this.m_strNormalMapFile != null && this.m_strNormalMapFile.Length > 0 && File.Exists(this.m_strNormalMapFile));
			}
		}


		public double NormalMapGain
		{
			get
			{
				return this.m_fNormalMapGain;
			}
			set
			{
				this.m_fNormalMapGain = value;
			}
		}


		public bool ReflectionMap
		{
			get
			{
				return this.m_bReflectionMap;
			}
			set
			{
				this.m_bReflectionMap = value;
			}
		}


		public double TextureMix
		{
			get
			{
				return this.m_fTextureMix;
			}
			set
			{
				this.m_fTextureMix = value;
			}
		}

        /// <summary>
        /// Used only by the preview: when set, UpdatePreviewObject scales the texture coordinates
        /// by the base texture's aspect ratio. It is not passed into IMaterial.
        /// </summary>
        public bool ScaleTexcoords
        {
            get
            {
                return this.m_bScaleTexcoords;
            }
            set
            {
                this.m_bScaleTexcoords = value;
            }
        }

        /// <summary>
        /// Geometry type of the preview node, applied in UpdatePreviewObject and kept in the
        /// configuration as an int.
        /// </summary>
        public PreviewObjectType ObjectType
        {
            get { return this.m_enuObjectType; }
            set { this.m_enuObjectType = value; }
        }

		/// <summary>
		/// Copy the values of this instance to another instance of BaseMaterialData.
		/// </summary>
		/// <param name="destination">The destination object to copy this object to.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			// Throws for null, does nothing when copying onto itself, and leaves a destination of
			// any other CyDialogData type unchanged without reporting it.
			if (object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			if (object.ReferenceEquals(destination, this))
			{
				return;
			}

			BaseMaterialData dest = destination as BaseMaterialData;
			if (dest == null)
			{
				return;
			}

			// Texture objects are shared with the destination by reference, not duplicated.
			dest.m_oBaseTexture = this.m_oBaseTexture;
			dest.m_oNormalMap = this.m_oNormalMap;
            dest.m_strName = this.m_strName;
            dest.m_bTwoSided = this.m_bTwoSided;
            dest.m_cBaseColor = this.m_cBaseColor;
            dest.m_fAmbientIntensity = this.m_fAmbientIntensity;
            dest.m_fDiffuseIntensity = this.m_fDiffuseIntensity;
            dest.m_cSpecularColor = this.m_cSpecularColor;
            dest.m_fSpecularIntensity = this.m_fSpecularIntensity;
            dest.m_fShininess = this.m_fShininess;
            dest.m_bIsReflective = this.m_bIsReflective;
            dest.m_cEmissiveColor = this.m_cEmissiveColor;
            dest.m_fEmissiveIntensity = this.m_fEmissiveIntensity;
            dest.m_fTransparency = this.m_fTransparency;
            dest.m_fRefraction = this.m_fRefraction;
            dest.m_strBaseTextureFile = this.m_strBaseTextureFile;
			dest.m_strNormalMapFile = this.m_strNormalMapFile;
			dest.m_fNormalMapGain = this.m_fNormalMapGain;
			dest.m_bReflectionMap = this.m_bReflectionMap;
			dest.m_fTextureMix = this.m_fTextureMix;
			dest.m_bScaleTexcoords = this.m_bScaleTexcoords;
			dest.m_enuObjectType = this.m_enuObjectType;
		}


		/// <summary>
		/// Copy the values of this instance to a material.
		/// </summary>
		/// <param name="destination">The destination object to copy to.</param>
		public void CopyValuesTo(IMaterial destination)
		{
			// The colors are written into the destination's existing color objects through
			// CopyValuesFrom, not assigned, so the destination keeps its own color instances.
			if (object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}

			destination.Name = this.Name;
			destination.TwoSided = this.TwoSided;
			destination.BaseColor.CopyValuesFrom(this.BaseColor);
			destination.DiffuseIntensity = this.DiffuseIntensity;
			destination.SpecularColor.CopyValuesFrom(this.SpecularColor);
			destination.SpecularIntensity = this.SpecularIntensity;
			destination.Shininess = this.Shininess;
			destination.IsReflective = this.IsReflective;
			destination.EmissiveColor.CopyValuesFrom(this.EmissiveColor);
			destination.EmissiveIntensity = this.EmissiveIntensity;
			destination.Transparency = this.Transparency;
			destination.Refraction = this.Refraction;
			
			// A texture file that exists on disk wins and is passed to SceneManager.LoadTexture on
			// every call; otherwise the cached texture object is used, and with neither the
			// destination's base texture is set to null.
			if (this.HasBaseTextureOrFile)
			{
				destination.BaseTexture = SceneManager.LoadTexture(this.m_strBaseTextureFile);
			}
			else
			{
				if (this.m_oBaseTexture != null)
				{
					destination.BaseTexture = this.m_oBaseTexture;
				}
				else
				{
					destination.BaseTexture = null;
				}
			}

			// Same precedence for the normal map, which is loaded with the NormalMap file type
			// category.
			if (this.HasNormalMapOrMapFile)
			{
				destination.NormalMap = SceneManager.LoadTexture(this.m_strNormalMapFile, FileTypeCategoryType.NormalMap);
			}
			else
			{
				if (this.m_oNormalMap != null)
				{
					destination.NormalMap = this.m_oNormalMap;
				}
				else
				{
					destination.NormalMap = null;
				}
			}

			destination.NormalMapGain = this.NormalMapGain;
			destination.ReflectionMap = this.ReflectionMap;
			destination.TextureMix = this.TextureMix;
			// Modulation is switched on only when the mix is clearly above zero: a TextureMix of
			// 0.0005 leaves it off, while 0.002 or 0.5 turns it on.
			destination.TextureModulation = (this.TextureMix > 0.001) ? true : false;
		}


		/// <summary>
		/// Copy the values of a material to this instance.
		/// </summary>
		/// <param name="source">The source object to copy from.</param>
		public void CopyValuesFrom(IMaterial source)
		{
			if (object.ReferenceEquals(source, null))
			{
				throw new BaseArgumentNullException("source");
			}

			// AmbientIntensity, ScaleTexcoords and ObjectType are not read from the material here
			// and keep their current values.
			this.m_strName = source.Name;
			this.m_bTwoSided = source.TwoSided;
			// Each color is written straight into its field through the source color object's
			// CopyValuesTo with an out parameter.
			source.BaseColor.CopyValuesTo(out this.m_cBaseColor);
			this.m_fDiffuseIntensity = source.DiffuseIntensity;
			source.SpecularColor.CopyValuesTo(out this.m_cSpecularColor);
			this.m_fSpecularIntensity = source.SpecularIntensity;
			this.m_fShininess = source.Shininess;
			this.m_bIsReflective = source.IsReflective;
			source.EmissiveColor.CopyValuesTo(out this.m_cEmissiveColor);
			this.m_fEmissiveIntensity = source.EmissiveIntensity;
			this.m_fTransparency = source.Transparency;
			this.m_fRefraction = source.Refraction;

			if (source.HasTexture)
			{
				// Clearing first matters: if the texture's Name is not an existing file, the
				// setter below returns without assigning, and the path must then read as empty
				// instead of keeping the previous file. For example, a name that is not a file on
				// disk leaves the path empty, and the branch below keeps the texture object
				// itself.
				this.BaseTextureFile = string.Empty;
				this.BaseTextureFile = source.BaseTexture.Name;

				//
				// don't use return value of source.BaseTexture.Name in next if statement.
				//
				if (this.BaseTextureFile == null || this.BaseTextureFile.Length == 0)
				{
					// With no usable file, the texture object is cached and its Name is stored as
					// the path, bypassing the setter's check; CopyValuesTo(IMaterial) then uses
					// the object, because HasBaseTextureOrFile is false for a name with no
					// existing file.
					this.m_oBaseTexture = source.BaseTexture;
					this.m_strBaseTextureFile = source.BaseTexture.Name;
				}
			}
			else
			{
				// With no source texture, the setter clears the cached texture object as well as
				// the path.
				this.BaseTextureFile = string.Empty;
			}

			if (source.HasNormalMap)
			{
				// Same two-step assignment as for the base texture, for the same reason.
				this.NormalMapFile = string.Empty;
				this.NormalMapFile = source.NormalMap.Name;

				//
				// don't use return value of source.NormalMap.Name in next if statement.
				//
				if (this.NormalMapFile == null || this.NormalMapFile.Length == 0)
				{
					this.m_oNormalMap = source.NormalMap;
					this.m_strNormalMapFile = source.NormalMap.Name;
				}
			}
			else
			{
				this.NormalMapFile = string.Empty;
			}

			this.m_fNormalMapGain = source.NormalMapGain;
			this.m_bReflectionMap = source.ReflectionMap;
			this.m_fTextureMix = source.TextureMix;
		}


		/// <summary>
		/// Turns a normal map file name into a full path. A relative name uses the NormalMap
		/// category's default paths when that category is registered, and the Image registry's
		/// default paths otherwise. An absolute name, or a relative one when neither lookup is
		/// available, is returned unchanged.
		/// </summary>
		internal static string FilenameHelper(string getfilename)
		{
			string retfilename;
			IFileTypeCategory mngrTextures = IOManager.IOCategories[FileTypeCategoryType.NormalMap];
			if (mngrTextures != null)
			{
				if (PathListItem.IsRelativePath(getfilename))
				{
					retfilename = mngrTextures.DefaultPaths.GetAbsolutePath(getfilename);
				}
				else
				{
					retfilename = getfilename;
				}
			}
			else
			{
				IORegister mngrRegisters = IOManager.IORegistry[CyFileType.Image];
				if (mngrRegisters != null && PathListItem.IsRelativePath(getfilename))
				{
					retfilename = mngrRegisters.DefaultPaths.GetAbsolutePath(getfilename);
				}
				else
				{
					retfilename = getfilename;
				}
			}
			return retfilename;
		}

        /// <summary>
        /// Clones the contents of this BaseMaterialData to the destination BaseMaterialData instance.
        /// </summary>
        /// <param name="destination">the destination that will recieve the content.</param>
        private void CopyValuesTo(BaseMaterialData destination)
        {
            // Unlike the public overload, this one does no null or self check; it is reached from
            // the copy constructor, where the destination is the instance being built.
            destination.m_oBaseTexture = this.m_oBaseTexture;
            destination.m_oNormalMap = this.m_oNormalMap;
            destination.m_strName = this.m_strName;
            destination.m_bTwoSided = this.m_bTwoSided;
            destination.m_cBaseColor = this.m_cBaseColor;
            destination.m_fAmbientIntensity = this.m_fAmbientIntensity;
            destination.m_fDiffuseIntensity = this.m_fDiffuseIntensity;
            destination.m_cSpecularColor = this.m_cSpecularColor;
            destination.m_fSpecularIntensity = this.m_fSpecularIntensity;
            destination.m_fShininess = this.m_fShininess;
            destination.m_bIsReflective = this.m_bIsReflective;
            destination.m_cEmissiveColor = this.m_cEmissiveColor;
            destination.m_fEmissiveIntensity = this.m_fEmissiveIntensity;
            destination.m_fTransparency = this.m_fTransparency;
            destination.m_fRefraction = this.m_fRefraction;
            destination.m_strBaseTextureFile = this.m_strBaseTextureFile;
            destination.m_strNormalMapFile = this.m_strNormalMapFile;
            destination.m_fNormalMapGain = this.m_fNormalMapGain;
            destination.m_bReflectionMap = this.m_bReflectionMap;
            destination.m_fTextureMix = this.m_fTextureMix;
            destination.m_bScaleTexcoords = this.m_bScaleTexcoords;
            destination.m_enuObjectType = this.m_enuObjectType;
        }

		#region ICyDialogPageProvider Members

		/// <summary>
		/// Returns false only for null args; otherwise one page bound to this object is always
		/// added, under args.ParentPageNode when that is set and at the top of args.PageContainer
		/// otherwise.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}

			BaseMaterialDataPage page = new BaseMaterialDataPage();
			page.SetDataReference(this);

			// Custom text is applied only when non-empty; otherwise the page keeps its own text.
			if (this.m_strPageText != null && this.m_strPageText.Length > 0)
			{
				page.Text = this.m_strPageText;
			}

			// Customized images win, and the default list and tree bitmaps are loaded from
			// resources as fallbacks.
			if (this.m_oPageImage != null)
			{
				page.ListImage = this.m_oPageImage;
			}
			else
			{
				page.ListImage = ResourceHelper.LoadBitmap("imgMaterialPageDefault32");
			}

			if (this.m_oPageImage16 != null)
			{
				page.TreeImage = this.m_oPageImage16;
			}
			else
			{
				page.TreeImage = ResourceHelper.LoadBitmap("imgMaterialPageDefault16");
			}

			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(page);
			}
			else
			{
				args.PageContainer.PageNodes.Add(page);
			}

			return true;
		}

		#endregion


		#region ICyDialogPageCustomizer Members

		/// <summary>
		/// Always 1, matching the single page from AddDialogPages; both customizer methods act on
		/// index 0 only.
		/// </summary>
		public int PageCount
		{
			get
			{
				return 1;
			}
		}


		/// <summary>
		/// Any index other than 0 is ignored. A null or empty text makes AddDialogPages keep the
		/// page's own text.
		/// </summary>
		public void CustomizeText(int pageIndex, string text)
		{
			if (pageIndex == 0)
			{
				this.m_strPageText = text;
			}
		}


		/// <summary>
		/// Takes ownership of both images: whatever was stored before is disposed here, and the new
		/// ones will be disposed by the next call for index 0. Passing null makes AddDialogPages
		/// use the default bitmaps again.
		/// </summary>
		public void CustomizeImage(int pageIndex, Image listImage, Image treeImage)
		{
			if (pageIndex == 0)
			{
				//
				// dispose old resource
				//
				if (this.m_oPageImage != null)
				{
					this.m_oPageImage.Dispose();
				}

				this.m_oPageImage = listImage;

				//
				// dispose old resource
				//
				if (this.m_oPageImage16 != null)
				{
					this.m_oPageImage16.Dispose();
				}

				this.m_oPageImage16 = treeImage;
			}
		}

		#endregion


		#region ICyDialogDefaultsProvider Members

		/// <summary>
		/// See <see cref="ICyDialogDefaultsProvider"/>
		/// </summary>
		/// <param name="eventArgs">See <see cref="ICyDialogDefaultsProvider"/></param>
		/// <returns>See <see cref="ICyDialogDefaultsProvider"/></returns>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			// Returns false without touching any field when there is no config category. Otherwise
			// each material setting is replaced, either by its stored option when present and
			// non-null or by the same default as its field initializer.
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
			{
				return false;
			}

			CyConfigOption option = cat.Options["Name"];
			if (option != null && option.Value != null)
			{
				// These casts unbox or cast directly, so an option holding a value of another type
				// throws InvalidCastException; values must be stored with the types WriteDefaults
				// uses.
				this.m_strName = (string)option.Value;
			}
			else
			{
				this.m_strName = string.Empty;
			}

			option = cat.Options["TwoSided"];
			if (option != null && option.Value != null)
			{
				this.m_bTwoSided = (bool)option.Value;
			}
			else
			{
				this.m_bTwoSided = false;
			}

			option = cat.Options["BaseColor"];
			if (option != null && option.Value != null)
			{
				this.m_cBaseColor = (Color)option.Value;
			}
			else
			{
				this.m_cBaseColor = Color.Empty;
			}

			option = cat.Options["AmbientIntensity"];
			if (option != null && option.Value != null)
			{
				this.m_fAmbientIntensity = (double)option.Value;
			}
			else
			{
				this.m_fAmbientIntensity = 0.2;
			}

			option = cat.Options["DiffuseIntensity"];
			if (option != null && option.Value != null)
			{
				this.m_fDiffuseIntensity = (double)option.Value;
			}
			else
			{
				this.m_fDiffuseIntensity = 0.6;
			}

			option = cat.Options["SpecularColor"];
			if (option != null && option.Value != null)
			{
				this.m_cSpecularColor = (Color)option.Value;
			}
			else
			{
				this.m_cSpecularColor = Color.Empty;
			}

			option = cat.Options["SpecularIntensity"];
			if (option != null && option.Value != null)
			{
				this.m_fSpecularIntensity = (double)option.Value;
			}
			else
			{
				this.m_fSpecularIntensity = 0.4;
			}

			option = cat.Options["Shininess"];
			if (option != null && option.Value != null)
			{
				this.m_fShininess = (double)option.Value;
			}
			else
			{
				this.m_fShininess = 0.5;
			}

			option = cat.Options["IsReflective"];
			if (option != null && option.Value != null)
			{
				this.m_bIsReflective = (bool)option.Value;
			}
			else
			{
				this.m_bIsReflective = false;
			}

			option = cat.Options["EmissiveColor"];
			if (option != null && option.Value != null)
			{
				this.m_cEmissiveColor = (Color)option.Value;
			}
			else
			{
				this.m_cEmissiveColor = Color.Empty;
			}

			option = cat.Options["EmissiveIntensity"];
			if (option != null && option.Value != null)
			{
				this.m_fEmissiveIntensity = (double)option.Value;
			}
			else
			{
				this.m_fEmissiveIntensity = 0.0;
			}

			option = cat.Options["Transparency"];
			if (option != null && option.Value != null)
			{
				this.m_fTransparency = (double)option.Value;
			}
			else
			{
				this.m_fTransparency = 0.0;
			}

			option = cat.Options["Refraction"];
			if (option != null && option.Value != null)
			{
				this.m_fRefraction = (double)option.Value;
			}
			else
			{
				this.m_fRefraction = 1.0;
			}

			option = cat.Options["BaseTextureFile"];
			if (option != null && option.Value != null)
			{
				// The path is stored as read, without the BaseTextureFile setter, so no resolution
				// or existence check happens here; WriteDefaults may have saved it relative to the
				// image default paths.
				this.m_strBaseTextureFile = (string)option.Value;
			}
			else
			{
				this.m_strBaseTextureFile = string.Empty;
			}

			option = cat.Options["NormalMapFile"];
			if (option != null && option.Value != null)
			{
				this.m_strNormalMapFile = (string)option.Value;
			}
			else
			{
				this.m_strNormalMapFile = string.Empty;
			}

			option = cat.Options["NormalMapGain"];
			if (option != null && option.Value != null)
			{
				this.m_fNormalMapGain = (double)option.Value;
			}
			else
			{
				this.m_fNormalMapGain = 0.5;
			}

			option = cat.Options["ReflectionMap"];
			if (option != null && option.Value != null)
			{
				this.m_bReflectionMap = (bool)option.Value;
			}
			else
			{
				this.m_bReflectionMap = false;
			}

			option = cat.Options["TextureMix"];
			if (option != null && option.Value != null)
			{
				this.m_fTextureMix = (double)option.Value;
			}
			else
			{
				this.m_fTextureMix = 0.0;
			}

			option = cat.Options["ScaleTexcoords"];
			if (option != null && option.Value != null)
			{
				this.m_bScaleTexcoords = (bool)option.Value;
			}
			else
			{
				this.m_bScaleTexcoords = false;
			}

			option = cat.Options["ObjectType"];
			if (option != null && option.Value != null)
			{
				// WriteDefaults stores the enum as an int, and it is read back as an int before
				// the enum cast.
				this.m_enuObjectType = (PreviewObjectType)(int)option.Value;
			}
			else
			{
				this.m_enuObjectType = PreviewObjectType.Box;
			}

			return true;
		}


		/// <summary>
		/// See <see cref="ICyDialogDefaultsProvider"/>
		/// </summary>
		/// <param name="eventArgs">See <see cref="ICyDialogDefaultsProvider"/></param>
		/// <returns>See <see cref="ICyDialogDefaultsProvider"/></returns>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
			{
				return false;
			}

			// Each option comes from the two-argument indexer and is written only when that
			// returns non-null.
			CyConfigOption option = cat.Options["Name", true];
			if (option != null)
			{
				option.Value = this.m_strName;
			}

			option = cat.Options["TwoSided", true];
			if (option != null)
			{
				option.Value = this.m_bTwoSided;
			}

			option = cat.Options["BaseColor", true];
			if (option != null)
			{
				option.Value = this.m_cBaseColor;
			}

			option = cat.Options["AmbientIntensity", true];
			if (option != null)
			{
				option.Value = this.m_fAmbientIntensity;
			}

			option = cat.Options["DiffuseIntensity", true];
			if (option != null)
			{
				option.Value = this.m_fDiffuseIntensity;
			}

			option = cat.Options["SpecularColor", true];
			if (option != null)
			{
				option.Value = this.m_cSpecularColor;
			}

			option = cat.Options["SpecularIntensity", true];
			if (option != null)
			{
				option.Value = this.m_fSpecularIntensity;
			}

			option = cat.Options["Shininess", true];
			if (option != null)
			{
				option.Value = this.m_fShininess;
			}

			option = cat.Options["IsReflective", true];
			if (option != null)
			{
				option.Value = this.m_bIsReflective;
			}

			option = cat.Options["EmissiveColor", true];
			if (option != null)
			{
				option.Value = this.m_cEmissiveColor;
			}

			option = cat.Options["EmissiveIntensity", true];
			if (option != null)
			{
				option.Value = this.m_fEmissiveIntensity;
			}

			option = cat.Options["Transparency", true];
			if (option != null)
			{
				option.Value = this.m_fTransparency;
			}

			option = cat.Options["Refraction", true];
			if (option != null)
			{
				option.Value = this.m_fRefraction;
			}

			option = cat.Options["BaseTextureFile", true];
			if (option != null)
			{
				// Stores the path relative to the image default paths when GetRelativePath returns
				// one, and the full path otherwise, so ReadDefaults may get either form back.
				string filename = IOManager.IORegistry[CyFileType.Image].DefaultPaths.GetRelativePath(this.m_strBaseTextureFile);
				if (filename != null)
				{
					option.Value = filename;
				}
				else
				{
					option.Value = this.m_strBaseTextureFile;
				}
			}

			option = cat.Options["NormalMapFile", true];
			if (option != null)
			{
				string filename = null;
				// The normal map path is made relative against the NormalMap category, as in
				// FilenameHelper; if that category is not registered, the full path is stored.
				IFileTypeCategory mngrTextures = IOManager.IOCategories[FileTypeCategoryType.NormalMap];
				if (mngrTextures != null)
				{
					filename = mngrTextures.DefaultPaths.GetRelativePath(this.m_strNormalMapFile);
				}

				if (filename != null)
				{
					option.Value = filename;
				}
				else
				{
					option.Value = this.m_strNormalMapFile;
				}
			}

			option = cat.Options["NormalMapGain", true];
			if (option != null)
			{
				option.Value = this.m_fNormalMapGain;
			}

			option = cat.Options["ReflectionMap", true];
			if (option != null)
			{
				option.Value = this.m_bReflectionMap;
			}

			option = cat.Options["TextureMix", true];
			if (option != null)
			{
				option.Value = this.m_fTextureMix;
			}

			option = cat.Options["ScaleTexcoords", true];
			if (option != null)
			{
				option.Value = this.m_bScaleTexcoords;
			}

			option = cat.Options["ObjectType", true];
			if (option != null)
			{
				option.Value = (int)this.m_enuObjectType;
			}

			// Returns whatever PersistChanges reports; the option values above have already been
			// assigned either way.
			return cat.Configuration.PersistChanges();
		}


		#endregion


		#region ICyDialogPresetProvider Members

		/// <summary>
		/// Resets to Empty's initializer values first, so if the application category is missing
		/// and ReadDefaults returns false, the built-in defaults remain. FireUpdateDialog is raised
		/// only after both steps.
		/// </summary>
		public void InitPresetData()
		{
			// set base props (init all members to default values)
			this.CopyValuesFrom(BaseMaterialData.Empty);

			// populate with config values
			CyDialogDefaultsEventArgs eventArgs = new CyDialogDefaultsEventArgs();
			eventArgs.ConfigCategory = GlobalConfig.Categories[this.GetCategoryName(CyConfigCategoryType.Application)];
			
			// init
			this.ReadDefaults(eventArgs);
			this.FireUpdateDialog(null);
		}


		/// <summary>
		/// Returns false when the dialog is cancelled or the chosen loader is not an
		/// IMaterialLoader. The loaded material is disposed only after CopyValuesFrom has read it
		/// and the dialog update has fired.
		/// </summary>
		public bool LoadPresetData()
		{
			CyOpenFileDialog dialog = new CyOpenFileDialog(CyFileType.Material);
			
			if (DialogResult.OK == dialog.ShowDialog(Application.MDIWindow))
			{
				IMaterialLoader loader = dialog.ChosenLoader as IMaterialLoader;
				if (loader == null)
				{
					return false;
				}

				IMaterial material = loader.Load(dialog.ChosenFile);
				
				//
				// transfer data from loader result to this instance
				//
				this.CopyValuesFrom(material);

				this.FireUpdateDialog(null);

				SceneManager.DisposeMaterial(material);

				return true;
			}

			return false;
		}


		/// <summary>
		/// The values go into a temporary material from SceneManager, which is written and then
		/// disposed. An exception from copying or writing is logged as a warning and not rethrown,
		/// and true is still returned, so true only means that a file and a material writer were
		/// chosen.
		/// </summary>
		public bool SavePresetData()
		{
			CySaveFileDialog dialog = new CySaveFileDialog(CyFileType.Material);
			
			if (DialogResult.OK == dialog.ShowDialog(Application.MDIWindow))
			{
				IMaterialWriter writer = dialog.ChosenWriter as IMaterialWriter;
				if (writer == null)
				{
					return false;
				}

				IMaterial material = SceneManager.CreateBaseMaterial();
				
				try
				{
					this.CopyValuesTo(material);
					writer.Write(material, dialog.ChosenFile);
				}
				catch (Exception e)
				{
					Logging.Log(this, "SavePresetData()", e, LoggingType.Warning);
				}

				SceneManager.DisposeMaterial(material);
				
				return true;
			}

			return false;
		}


		#endregion


		#region ICyDialogPreviewProvider Members

		/// <summary>
		/// Must be set before CreatePreviewObject or UpdatePreviewObject do anything; while it is
		/// null, both return without effect.
		/// </summary>
		public BrivelinPreview Preview3D
		{
			get
			{
				return this.m_oPreview;
			}
			set
			{
				this.m_oPreview = value;
			}
		}


		/// <summary>
		/// Null until CreatePreviewObject has run with a preview set.
		/// </summary>
		public object PreviewObject
		{
			get
			{
				return this.m_oPreviewObject;
			}
		}


		/// <summary>
		/// Adds a solid node, gives its material the current values and shows the preview.
		/// ScaleTexcoords and ObjectType are applied only by UpdatePreviewObject.
		/// </summary>
		public void CreatePreviewObject()
		{
			if (this.m_oPreview != null)
			{
				this.m_oPreviewObject = this.m_oPreview.AddSolid("MaterialPreviewNode");

				//
				// apply 2D properties to 3D object (copy from this instance to target's material)
				//
				this.CopyValuesTo(this.m_oPreviewObject.Material);

				this.m_oPreview.ShowAll();
			}
		}


		/// <summary>
		/// Copies all values into the existing preview node on each call, or creates the node when
		/// none exists yet.
		/// </summary>
		public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
		{
			if (this.m_oPreview == null)
			{
				return;
			}

			if (this.m_oPreviewObject != null)
			{
				this.CopyValuesTo(this.m_oPreviewObject.Material);

				if (this.m_oPreviewObject.Material.BaseTexture != null)
				{
					// The transform is reset before any scaling so that a scale from an earlier
					// update does not compound; with ScaleTexcoords off or a square texture, it is
					// left unscaled.
					this.m_oPreviewObject.TextureTransform.Reset();

					if (this.m_bScaleTexcoords)
					{
						// The width-to-height ratio goes on the second axis for a wider texture
						// and on the first for a taller one: 512x256 gives Scale(1.0, 2.0), and
						// 256x1024 gives Scale(4.0, 1.0).
						if (this.m_oPreviewObject.Material.BaseTexture.Width > this.m_oPreviewObject.Material.BaseTexture.Height)
						{
							this.m_oPreviewObject.TextureTransform.Scale(1.0, ((double)this.m_oPreviewObject.Material.BaseTexture.Width / (double)this.m_oPreviewObject.Material.BaseTexture.Height));
						}
						else if (this.m_oPreviewObject.Material.BaseTexture.Height > this.m_oPreviewObject.Material.BaseTexture.Width)
						{
							this.m_oPreviewObject.TextureTransform.Scale(((double)this.m_oPreviewObject.Material.BaseTexture.Height / (double)this.m_oPreviewObject.Material.BaseTexture.Width), 1.0);
						}
					}
				}

				// Only a node implementing IMaterialPreviewNode has its type updated; it is taken
				// out of the scene, given the new ObjectType and added back before the final
				// Refresh.
				IMaterialPreviewNode node = this.m_oPreviewObject as IMaterialPreviewNode;
				
				if (node != null)
				{
					this.m_oPreview.Scene.RemoveObject(node);
					node.ObjectType = this.m_enuObjectType;
					this.m_oPreview.Scene.AddObject(node);
				}

				this.m_oPreview.Refresh();
			}
			else
			{
				this.CreatePreviewObject();
			}
		}


		#endregion



		#region members

		/// <summary>
		/// Shared instance holding the initializer defaults that InitPresetData copies from;
		/// changing its properties would change the defaults every preset reset starts from.
		/// </summary>
		public static readonly BaseMaterialData Empty = new BaseMaterialData();

        /// <summary>
        /// Texture objects used when no existing file backs the texture; each is cleared whenever
        /// its file path setter accepts or clears a path.
        /// </summary>
        private ITexture m_oBaseTexture;
		private ITexture m_oNormalMap;
		private string m_strName = string.Empty;
		private bool m_bTwoSided = false;
        private Color m_cBaseColor = Color.Empty;
        private double m_fAmbientIntensity = 0.2;
        private double m_fDiffuseIntensity = 0.6;
        private Color m_cSpecularColor = Color.Empty;
        private double m_fSpecularIntensity = 0.4;
        private double m_fShininess = 0.5;
        private bool m_bIsReflective = false;
        private Color m_cEmissiveColor = Color.Empty;
        private double m_fEmissiveIntensity = 0.0;
        private double m_fTransparency = 0.0;
        private double m_fRefraction = 1.0;
        /// <summary>
        /// Holds a resolved path after a successful setter call, but ReadDefaults, CopyValuesFrom
        /// and deserialization assign strings directly, so it may also hold a relative path or a
        /// texture name that is not a file.
        /// </summary>
        private string m_strBaseTextureFile = string.Empty;
		private string m_strNormalMapFile = string.Empty;
		private double m_fNormalMapGain = 0.5;
		private bool m_bReflectionMap = false;
		private double m_fTextureMix = 0.0f;
		private bool m_bScaleTexcoords = false;
		private PreviewObjectType m_enuObjectType = PreviewObjectType.Box;

		/// <summary>
		/// Page customizations from CustomizeText and CustomizeImage; the images are owned by this
		/// object and disposed when replaced.
		/// </summary>
		private string m_strPageText;
		private Image m_oPageImage;
		private Image m_oPageImage16;

		/// <summary>
		/// Preview host and the node created in it; the node stays null until CreatePreviewObject
		/// runs.
		/// </summary>
		private BrivelinPreview m_oPreview;
		private ISceneNode m_oPreviewObject;

		#endregion

	}
}
