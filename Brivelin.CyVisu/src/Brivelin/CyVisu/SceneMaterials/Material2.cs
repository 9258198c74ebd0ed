using System;
using System.IO;
using System.Text;
using System.Drawing;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Globalization;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneMaterials
{
    #region Internal classes

    /// <summary>
    ///     Implementation of the IMaterial interface
    /// </summary>
    internal class Material2 : IMaterial
    {
        #region Properties

        /// <summary>
        ///     The unique name of the instance
        /// </summary>
        public virtual string Name
        {
            get 
            { 
                // The name is not stored in a field. It lives in Dictionary, keyed by m_nameGUID.
                return Dictionary.GetEntry( m_nameGUID ); 
            }
            set 
            { 
                Dictionary.SetEntry( m_nameGUID, value );
            }
        }
        
        /// <summary>
        ///     The unique namespace name's GUID
        /// </summary>
        public virtual Guid NameGUID
        {
            get
            {
                return m_nameGUID;
            }
            set
            {
                m_nameGUID = value;
            }
        }

        /// <summary>
        ///     The unique GUID of the instance
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                return m_guid;
            }
            set
            {
                // The previous GUID is captured first so SceneManager receives both the old and
                // the new value.
                Guid oldGuid = m_guid;
                m_guid = value;
                SceneManager.OnMaterialGuidChanged( this, oldGuid, m_guid );
            }
        }

        /// <summary>
        ///     The material factory the instance has been created with
        /// </summary>
        public virtual IMaterialFactory Factory
        {
            get
            {
                return m_factory;
            }
        }
        
        #endregion
        #region Constructor & destructor

        /// <summary>
        ///     Constructor initializing the instance to default values
        /// </summary>
        public Material2( IMaterialFactory creator )
        {
            m_factory = creator;
            // Every instance registers an empty name entry here. The finalizer removes it again.
            Dictionary.AddEntry( m_nameGUID, "" );
        }

        /// <summary>
        ///     Destructor
        /// </summary>
        ~Material2()
        {
            // The finalizer drops this material's hold on its textures and removes its name
            // entries.
            Dictionary.RemoveEntries( m_nameGUID );

            // Release textures
            if( m_texture != null )
            {
                m_texture.ReferenceCount--;
            }
            if( m_normalMap != null )
            {
                m_normalMap.ReferenceCount--;
            }
            m_texture = null;
            m_normalMap = null;
        }

        #endregion
        #region IMaterial interface

        /// <summary>
        ///     Property
        ///     Gets / sets whether the material is two-sided enabled or not.
        /// </summary>
        public virtual bool TwoSided
        {
            get 
            { 
                return m_twoSided; 
            }
            set
            {
                m_twoSided = value;
            }
        }
        
        /// <summary>
        ///     Property. 
        ///     Returns whether the material is colored (read-only).
        /// </summary>
        public virtual bool HasColor
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the material's base color
        /// </summary>
        public virtual Color4 BaseColor
        { 
            get 
            { 
                return m_baseColor; 
            }
            set 
            {
                m_baseColor.CopyValuesFrom( value );
                // Copied by value into the existing instance, then clipped.
                m_baseColor.Clip();
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's diffuse intensity
        /// </summary>
        /// <remarks>
        ///     Default value is 0.6.
        /// </remarks>
        public virtual double DiffuseIntensity
        { 
            get 
            { 
                return m_diffuseIntensity; 
            }
            set 
            { 
                if( value < 0.0 )
                {
                    m_diffuseIntensity = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_diffuseIntensity = 1.0;
                    return;
                }
                m_diffuseIntensity = value;
            }
        }

        /// <summary>
        ///     Property.
        ///     Determines if the material has a specular color (gloss) component.
        /// </summary>
        public virtual bool HasSpecular { get { return true; } }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's specular (gloss) color
        /// </summary>
        /// <remarks>
        ///     Setting this color to black may disables specular highlights.
        /// </remarks>
        public virtual Color4 SpecularColor 
        {
            get
            {
                return m_specularColor;
            }
            set
            {
                m_specularColor.CopyValuesFrom( value );
                m_specularColor.Clip();
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's specular intensity (multiplied with SpecularColor)
        /// </summary>
        /// <remarks>
        ///     Default value is 0.4.
        /// </remarks>
        public virtual double SpecularIntensity
        { 
            get 
            { 
                return m_specularIntensity; 
            }
            set 
            { 
                if( value < 0.0 )
                {
                    m_specularIntensity = 0.0;
                    return;
                }
                // Specular intensity allows 0..2, unlike the 0..1 range of the other intensities.
                if( value > 2.0 )
                {
                    m_specularIntensity = 2.0;
                    return;
                }
                m_specularIntensity = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets shininess in the range from 0.0 (broad highlight) .. 1.0 (sharp highlight)
        /// </summary>
        /// <remarks>
        ///     Default value is 0.5.
        /// </remarks>
        public virtual double Shininess
        { 
            get 
            { 
                return m_shininess; 
            }
            set 
            { 
                if( value < 0.0 )
                {
                    m_shininess = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_shininess = 1.0;
                    return;
                }
                m_shininess = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Determines whether the material is reflective or not.
        /// </summary>
        public virtual bool IsReflective
        {
            get
            {
                return m_isReflective;
            }
            set
            {
                m_isReflective = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines if the material has an emissive component
        /// </summary>
        /// <remarks>
        ///     Returns true if the emissive component will have an affect on the final
        ///     color of the material or false if the component will be ignored.
        /// </remarks>
        public virtual bool HasEmissive
        {
            get
            {
                // 0.00390625 is 1/256. Intensity or a colour below that in every channel counts as
                // off, and alpha is not considered.
                if( m_emissiveIntensity < 0.00390625 )
                {
                    return false;
                }
                if( m_emissiveColor.r < 0.00390625 && 
                    m_emissiveColor.g < 0.00390625 && 
                    m_emissiveColor.b < 0.00390625 
                ){
                    return false;
                }
                return true;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the material's emissive (self-glowing) color
        /// </summary>
        /// <remarks>
        ///     Setting this color disables the emissive component if set to black.
        /// </remarks>
        public virtual Color4 EmissiveColor 
        { 
            get 
            { 
                return m_emissiveColor; 
            }
            set 
            {
                m_emissiveColor.CopyValuesFrom( value );
                m_emissiveColor.Clip();
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's emissive intensity (multiplied with EmissiveColor)
        /// </summary>
        /// <remarks>
        ///     Default value is 0.
        /// </remarks>
        public virtual double EmissiveIntensity
        { 
            get 
            { 
                return m_emissiveIntensity; 
            }
            set 
            { 
                if( value < 0.0 )
                {
                    m_emissiveIntensity = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_emissiveIntensity = 1.0;
                    return;
                }
                m_emissiveIntensity = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Determines if the material requires blending (read-only).
        /// </summary>
        public virtual bool HasTransparency
        {
            get
            {
                // Texture with alpha channel?
                if( m_texture != null && m_texture.AlphaChannel )
                {
                    return true;
                }

                // Transparency attribute?
                return m_transparency > 0.00390625;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the material's transparency
        /// </summary>
        /// <remarks>
        ///     Default value is 0 (opaque).
        /// </remarks>
        public virtual double Transparency
        { 
            get 
            { 
                return m_transparency; 
            }
            set 
            { 
                if( value < 0.0 )
                {
                    m_transparency = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_transparency = 1.0;
                    return;
                }
                m_transparency = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's refraction index of light (transparent objects only)
        /// </summary>
        /// <remarks>
        ///     Value must be greater than 1. Default value is 1.
        /// </remarks>
        public virtual double Refraction
        { 
            get 
            { 
                return m_refraction; 
            }
            set 
            { 
                // Values below 1 are raised to 1. There is no upper bound.
                if( value < 1.0 )
                {
                    m_refraction = 1.0;
                    return;
                }
                m_refraction = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines whether the material has a texture or not
        /// </summary>
        public virtual bool HasTexture
        {
            get
            {
                return ( m_texture != null );
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's texture object
        /// </summary>
        public virtual ITexture BaseTexture
        {
            get 
            { 
                return m_texture; 
            }
            set 
            {
                // Same?
                ITexture t = m_texture;
                // Assigning the texture already held returns early so its reference count is not
                // changed. The new texture is counted up before the old one is counted down.
                if( t == value )
                {
                    return;
                }

                // Set and update references
                m_texture = value;
                if( m_texture != null )
                {
                    m_texture.ReferenceCount++;
                }
                if( t != null )
                {
                    t.ReferenceCount--;
                }
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines whether the material has a normal map or not
        /// </summary>
        public virtual bool HasNormalMap
        {
            get
            {
                return ( m_normalMap != null );
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the material's normal map (needed for bump mapping etc.)
        /// </summary>
        public virtual ITexture NormalMap
        {
            get 
            { 
                return m_normalMap; 
            }
            set 
            {
                // Same?
                ITexture t = m_normalMap;
                // Same reference handling as BaseTexture.
                if( t == value )
                {
                    return;
                }

                // Set and update references
                m_normalMap = value;
                if( m_normalMap != null )
                {
                    m_normalMap.ReferenceCount++;
                }
                if( t != null )
                {
                    t.ReferenceCount--;
                }
            }
        }
         
        /// <summary>
        ///     Property
        ///     Gets / sets the material's normal map gain (needed for bump mapping etc.)
        /// </summary>
        public virtual double NormalMapGain
        { 
            get 
            { 
                return m_normalMapGain; 
            }
            set 
            { 
                // The gain allows -1..1.
                if( value < -1.0 )
                {
                    m_normalMapGain = -1.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_normalMapGain = 1.0;
                    return;
                }
                m_normalMapGain = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Determines if the material can render environment mapping
        /// </summary>
        public virtual bool ReflectionMap
        {
            get
            {
                return m_reflectionMap;
            }
            set
            {
                m_reflectionMap = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Determines if the material resulting texture color will be modulated with the material color
        /// </summary>
        /// <remarks>
        ///     Default value is false (use raw texture colors). Ignored, if the material doesn't have a texture.
        /// </remarks>
        public virtual bool TextureModulation
        {
            get
            {
                return m_textureModulation;
            }
            set
            {
                m_textureModulation = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the amount of texture color (if available) mixed with the material color
        /// </summary>
        /// <remarks>
        ///     Possible values are in range 0..1. Default value is 1 (use texture 100%).
        ///     Ignored, if this material has no texture.
        /// </remarks>
        public virtual double TextureMix
        { 
            get 
            { 
                return m_textureMix; 
            }
            set 
            {
                if( value < 0.0 )
                {
                    m_textureMix = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_textureMix = 1.0;
                    return;
                }
                m_textureMix = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the tag, user data attribute
        /// </summary>
        public virtual object Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the dispose lock
        /// </summary>
        public virtual bool LockDispose
        {
            get
            {
                return m_lockDispose;
            }
            set
            {
                m_lockDispose = value;
            }
        }
		
		/// <summary>
		///		Property
		///		Gets / sets the reference counter
		/// </summary>
		/// <remarks>
		///		The material is deleted if the reference counter reaches 0 or less.
		/// </remarks>
		public virtual int ReferenceCount
		{
			get { return m_referenceCount; }
			set 
			{ 
				m_referenceCount = value;
				// Any value of 0 or less removes the material from SceneManager. The count starts
				// at 0.
				if( m_referenceCount <= 0 )
				{
					// Remove material
					SceneManager.RemoveMaterial( this );
				}
			}
		}

        /// <summary>
        ///     Method
        ///     Creates a clone.
        /// </summary>
        public virtual object Clone()
        {
            // The parameterless clone shares textures rather than copying them.
            return Clone( false );
        }
        
        /// <summary>
        ///     Method
        ///     Creates a clone of the material. 
        /// </summary>
        /// <param name="cloneTextures">Determines whether to clone or reuse textures</param>
        public virtual IMaterial Clone( bool cloneTextures )
        {
            // Create a new material of the same type
            IMaterial m = SceneManager.CreateMaterial( Factory.Name );

            // Copy settings
            m.CopyFrom( this, cloneTextures );
            return m;
        }

        /// <summary>
        ///     Method
        ///     Copies from another material. 
        /// </summary>
        public virtual void CopyFrom( IMaterial sourceMaterial, bool cloneTextures )
        {
            if( sourceMaterial == null )
            {
                throw new BaseArgumentNullException( "sourceMaterial" );
            }

            // Copy settings
            Name              = sourceMaterial.Name;
            m_twoSided        = sourceMaterial.TwoSided;
            m_baseColor.CopyValuesFrom( sourceMaterial.BaseColor );
            m_diffuseIntensity = sourceMaterial.DiffuseIntensity;
            m_specularColor.CopyValuesFrom( sourceMaterial.SpecularColor );
            m_specularIntensity = sourceMaterial.SpecularIntensity;
            m_shininess       = sourceMaterial.Shininess;
            m_isReflective    = sourceMaterial.IsReflective;
            m_emissiveColor.CopyValuesFrom( sourceMaterial.EmissiveColor );
            m_emissiveIntensity = sourceMaterial.EmissiveIntensity;
            m_transparency    = sourceMaterial.Transparency;
            m_refraction      = sourceMaterial.Refraction;
            m_normalMapGain   = sourceMaterial.NormalMapGain;
            m_reflectionMap   = sourceMaterial.ReflectionMap;
            m_textureModulation = sourceMaterial.TextureModulation;
            m_textureMix      = sourceMaterial.TextureMix;
                
            // Clone textures
            ITexture t1 = m_texture;
            ITexture t2 = m_normalMap;
            if( cloneTextures )
            {
                // Clone textures
                if( sourceMaterial.BaseTexture != null )
                {
                    m_texture = (ITexture)sourceMaterial.BaseTexture.Clone();
                }
                else
                {
                    m_texture = null;
                }
                if( sourceMaterial.NormalMap != null )
                {
                    m_normalMap = (ITexture)sourceMaterial.NormalMap.Clone();
                }
                else
                {
                    m_normalMap = null;
                }
            }
            else
            {
                // Share textures
                m_texture = sourceMaterial.BaseTexture;
                m_normalMap = sourceMaterial.NormalMap;
            }
            // Cloned textures are counted up just like shared ones.
            if( m_texture != null )
            {
                m_texture.ReferenceCount++;
            }
            if( m_normalMap != null )
            {
                m_normalMap.ReferenceCount++;
            }

            // Release old textures
            if( t1 != null )
            {
                t1.ReferenceCount--;
            }
            if( t2 != null )
            {
                t2.ReferenceCount--;
            }
        }
        
        /// <summary>
        ///     Method
        ///     Copies internally to the target.
        /// </summary>
        public virtual void CopyTo( IMaterial targetMaterial, bool cloneTextures )
        {
            if( targetMaterial == null )
            {
                throw new BaseArgumentNullException( "targetMaterial" );
            }
            targetMaterial.CopyFrom( this, cloneTextures );
        }

        /// <summary>
        ///     Method. 
        ///     Writes out all member variables in binary format.
        /// </summary>
        /// <param name="inStream">The stream to write to</param>
        /// <returns>The data chunk length in bytes</returns>
        public virtual int WriteChunk( Stream inStream )
        {
            // Prepare
            Encoding iso = Encoding.Default;
            // The writer is not disposed, so the stream stays open for the caller.
            BinaryWriter w = new BinaryWriter( inStream, iso );
            int nBytes = 0;

            // Texture mix factor
            w.Write((byte)( m_textureMix * 255.0 ) ); ++nBytes;
            w.Write((byte)( Math.Abs( m_normalMapGain ) * 255.0 ) ); ++nBytes;
            w.Write((float)m_specularIntensity ); nBytes += 4;
            // A negative gain is stored as its size above and this trailing sign.
            if( m_normalMapGain < 0.0 )
            {
                w.Write( true ); ++nBytes;
            }
            return nBytes;
        }

        /// <summary>
        ///     Method. 
        ///     Reads in and sets all member variables in internal binary format the material was written with.
        /// </summary>
        /// <param name="inStream">The stream to read from</param>
        /// <param name="dataLen">The data chunk length in bytes which was stored to the stream</param>
        /// <returns>True, if the material could be read successfully, false otherwise</returns>
        public virtual bool ReadChunk( Stream inStream, int dataLen )
        {
            // Check data length
            if( dataLen > 0 )
            {
                // Prepare
                Encoding iso = Encoding.Default;
                BinaryReader r = new BinaryReader( inStream, iso );
                // dataLen decides how many fields are read. Shorter chunks leave later fields at
                // their current values. The method always returns true.
                m_textureMix = r.ReadByte() / 255.0;
                if( dataLen > 1 )
                {
                    m_normalMapGain = r.ReadByte() / 255.0;
                    if( dataLen > 2 )
                    {
                        // A dataLen of 3 already triggers this 4-byte float read.
                        m_specularIntensity = r.ReadSingle();
                        if( dataLen > 6 && r.ReadBoolean() )
                        {
                            m_normalMapGain = -m_normalMapGain;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        ///     Method
        ///     Determines whether this material is equal to another one
        /// </summary>
        public virtual bool IsEqualTo( IMaterial mat )
        {
            return IsEqualTo( mat, false );
        }
        
        /// <summary>
        ///     Method
        ///     Determines whether this material is equal to another one, ignoring name if ignoreName is true.
        /// </summary>
        public virtual bool IsEqualTo( IMaterial mat, bool ignoreName )
        {
            // Check attributes
            if( GetType() != mat.GetType())
            {
                return false;
            }
            if( !ignoreName && String.Compare( Name, mat.Name ) != 0 )
            {
                return false;
            }
            if( TwoSided != mat.TwoSided )
            {
                return false;
            }
            if( IsReflective != mat.IsReflective )
            {
                return false;
            }
            if( TextureModulation != mat.TextureModulation )
            {
                return false;
            }
            if( ReflectionMap != mat.ReflectionMap )
            {
                return false;
            }
            // Colours and most values are compared with a tolerance of 1/256.
            if( BaseColor.CompareTo( mat.BaseColor, 0.00390625 ) != 0 )
            {
                return false;
            }
            if( SpecularColor.CompareTo( mat.SpecularColor, 0.00390625 ) != 0 )
            {
                return false;
            }
            if( EmissiveColor.CompareTo( mat.EmissiveColor, 0.00390625 ) != 0 )
            {
                return false;
            }
            if( !Util.NearEqual( DiffuseIntensity, mat.DiffuseIntensity, 0.00390625 ))
            {
                return false;
            }
            if( !Util.NearEqual( SpecularIntensity, mat.SpecularIntensity, 0.00390625 ))
            {
                return false;
            }
            if( !Util.NearEqual( Shininess, mat.Shininess, 0.00390625 ))
            {
                return false;
            }
            if( !Util.NearEqual( EmissiveIntensity, mat.EmissiveIntensity, 0.00390625 ))
            {
                return false;
            }
            if( !Util.NearEqual( Transparency, mat.Transparency, 0.00390625 ))
            {
                return false;
            }
            // Using double.Epsilon makes the refraction comparison effectively exact.
            if( !Util.NearEqual( Refraction, mat.Refraction, double.Epsilon ))
            {
                return false;
            }
            if( !Util.NearEqual( NormalMapGain, mat.NormalMapGain, 0.00390625 ))
            {
                return false;
            }
            if( !Util.NearEqual( TextureMix, mat.TextureMix, 0.00390625 ))
            {
                return false;
            }

            // Check textures
            if( BaseTexture == null && mat.BaseTexture != null )
            {
                return false;
            }
            if( BaseTexture != null && mat.BaseTexture == null )
            {
                return false;
            }
            // Textures are compared by GUID, so two distinct instances with equal GUIDs count as
            // equal.
            if( BaseTexture != null && BaseTexture.GUID != mat.BaseTexture.GUID )
            {
                return false;
            }
            if( NormalMap == null && mat.NormalMap != null )
            {
                return false;
            }
            if( NormalMap != null && mat.NormalMap == null )
            {
                return false;
            }
            if( NormalMap != null && NormalMap.GUID != mat.NormalMap.GUID )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///     Method
        ///     Gets the basic color (for display purposes only)
        /// </summary>
        public virtual Color GetBaseColor()
        {
            Color result = new Color();
            m_baseColor.CopyValuesTo( out result );
            return result;
        }
        
        /// <summary>
        ///     Method
        ///     Sets the basic color
        /// </summary>
        public virtual void SetBaseColor( Color col )
        {
            // Unlike the BaseColor setter, no Clip is applied here.
            m_baseColor.CopyValuesFrom( col );
        }
        
        /// <summary>
        ///     Method
        ///     Gets the specular color (for display purposes only)
        /// </summary>
        public virtual Color GetSpecularColor()
        {
            Color result = new Color();
            m_specularColor.CopyValuesTo( out result );
            return result;
        }
        
        /// <summary>
        ///     Method
        ///     Sets the specular color
        /// </summary>
        public virtual void SetSpecularColor( Color col )
        {
            m_specularColor.CopyValuesFrom( col );
        }

        #endregion
		#region Object data members
		
		private Guid m_nameGUID = Guid.NewGuid();
        private Guid m_guid = Guid.NewGuid();
        private IMaterialFactory m_factory = null;
        private bool m_twoSided = false;
        private object m_tag = null;
        /// <summary>
        /// Default colours are white with alpha 0. The emissive colour is also white, but emission
        /// stays off because EmissiveIntensity starts at 0.
        /// </summary>
        private Color4 m_baseColor = new Color4( 1.0, 1.0, 1.0, 0.0 );
        private double m_diffuseIntensity = 0.6;
        private Color4 m_specularColor = new Color4( 1.0, 1.0, 1.0, 0.0 );
        private double m_specularIntensity = 0.4;
        private double m_shininess = 0.5;
        private bool m_isReflective = false;
        private Color4 m_emissiveColor = new Color4( 1.0, 1.0, 1.0, 0.0 );
        private double m_emissiveIntensity = 0.0;
        private double m_transparency = 0.0;
        private double m_refraction = 1.0;
        private ITexture m_texture = null;
        private ITexture m_normalMap = null;
        private double m_normalMapGain = 1.0;
        private bool m_reflectionMap = false;
        private bool m_textureModulation = false;
        private double m_textureMix = 1.0;
		private bool m_lockDispose = false;
		private int m_referenceCount = 0;

        #endregion
    }

    #endregion
}
