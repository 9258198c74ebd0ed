using System;
using App.Cameras;
using Brivelin.PrilaZo;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyVisu.SceneLighting
{
    #region Internal scene node types
    
    /// <summary>
    ///     Internal light node class
    /// </summary>
    internal class LightNode : SceneNode, ILightNode
    {
        #region Creation and destruction
        
        /// <summary>
        ///     Standard constructor called by the creator
        /// </summary>
        public LightNode( ISceneNodeFactory creator )
            : base( creator )
        { 
            // Defaults are white with alpha 0, a position one unit up the y axis, and a direction
            // pointing straight down.
            m_Color.Set( 1.0, 1.0, 1.0, 0.0 );
            m_Position.SetValues( 0.0, 1.0, 0.0 );
            m_Direction.SetValues( 0.0, -1.0, 0.0 );
        }
        
        #endregion
        #region ISceneNode interface

        /// <summary>
        /// Accepts any ILightNode, not only LightNode, and copies all values through the interface.
        /// </summary>
        public override void CopyFrom( 
            ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures
        ){
            // Check the sourceNode type
            if( !( sourceNode is ILightNode ))
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }
            
            // Copy base class properties
            base.CopyFrom( sourceNode, cloneMaterials, cloneTextures );
            
            // Copy member properties
            m_Enabled                = ( sourceNode is LightNode ) ? ((LightNode)sourceNode).m_Enabled : ((ILightNode)sourceNode).Enabled;
            // The Enabled getter also reports false for an invisible node, so the stored flag is
            // read directly from a LightNode source.
            m_Intensity              = ((ILightNode)sourceNode).Intensity;
            m_AmbientIntensity       = ((ILightNode)sourceNode).AmbientIntensity;
            // Position and Direction are cloned so the two nodes never share a vector instance.
            // The colour is copied by value into this node's own Color4.
            m_Position               = (Vector3)((ILightNode)sourceNode).Position.Clone();
            m_Direction              = (Vector3)((ILightNode)sourceNode).Direction.Clone();
            m_CutoffAngle            = ((ILightNode)sourceNode).CutoffAngle;
            m_CutoffExponent         = ((ILightNode)sourceNode).CutoffExponent;
            m_ConstantAttenuation    = ((ILightNode)sourceNode).ConstantAttenuation;
            m_LinearAttenuation      = ((ILightNode)sourceNode).LinearAttenuation;
            m_QuadraticAttenuation   = ((ILightNode)sourceNode).QuadraticAttenuation;
            m_Power                  = ((ILightNode)sourceNode).Power;
            m_CastsShadows           = ((ILightNode)sourceNode).CastsShadows;
            ((ILightNode)sourceNode).LightColor.CopyValuesTo( m_Color );
            m_Radius                 = ((ILightNode)sourceNode).Radius;
            m_ShadowSamples          = ((ILightNode)sourceNode).ShadowSamples;
            m_CastsSmoothShadows     = ((ILightNode)sourceNode).CastsSmoothShadows;
        }
        
        #endregion

        #region ILightNode interface

        /// <summary>
        ///     Property.
        ///     Gets / sets the status if the light is turned on or off
        /// </summary>
        public virtual bool Enabled
        { 
            get 
            {
                // Reports off while the node is invisible, whatever the stored flag is. The setter
                // changes only the flag.
                if( !m_Enabled || !Visible )
                {
                    return false;
                }
                return true;
            }
            set { m_Enabled = value; }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the light color
        /// </summary>
        /// <remarks>
        ///     Default value is a white
        /// </remarks>
        public virtual Color4 LightColor 
        { 
            get { return m_Color; }
            set 
            {
                // Values are copied into the existing Color4, so references handed out by the
                // getter keep tracking this light. Clip is applied afterwards.
                m_Color.CopyValuesFrom( value );
                m_Color.Clip();
            }
        }
        
        /// <summary>
        ///     Property.
        ///     Gets / sets the light intensity. (0..1)
        /// </summary>
        /// <remarks>
        ///     Obsolete, replaced by LightColor.
        ///     <para>
        ///     Default value is 1.
        ///     </para></remarks>
        public virtual double Intensity
        { 
            get { return m_Intensity; }
            set 
            { 
                // Out-of-range values are clamped to 0..1 instead of rejected. The other
                // unit-range setters below follow the same rule.
                if( value < 0.0 )
                {
                    m_Intensity = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_Intensity = 1.0;
                    return;
                }
                m_Intensity = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines if the light has an ambient component
        /// </summary>
        public virtual bool HasAmbient
        {
            // The base light reports no optional features. Each subclass overrides only the Has*
            // flags it supports, while all values stay stored on every light.
            get { return false; }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the light's ambient intensity (0..1)
        /// </summary>
        /// <remarks>
        ///     Default value is 0.
        /// </remarks>
        public virtual double AmbientIntensity
        { 
            get { return m_AmbientIntensity; }
            set 
            { 
                if( value < 0.0 )
                {
                    m_AmbientIntensity = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_AmbientIntensity = 1.0;
                    return;
                }
                m_AmbientIntensity = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines if the light has a position respectively direction vector
        /// </summary>
        public virtual bool HasPosition
        {
            get { return false; }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the light position
        /// </summary>
        /// <remarks>
        ///     Default is (0,1,0)
        /// </remarks>
        public virtual Vector3 Position 
        { 
            get { return m_Position; }
            // Copied by value without normalising, unlike Direction.
            set { m_Position.CopyValuesFrom( value ); }
        }

        /// <summary>
        ///     Property
        ///     Determines if the light has a direction vector
        /// </summary>
        public virtual bool HasDirection
        {
            get { return false; }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the light direction (for LightTypes.Directional or LightTypes.Spot).
        /// </summary>
        /// <remarks>
        ///     Default is (0.0, -1.0, 0.0)
        /// </remarks>
        public virtual Vector3 Direction 
        { 
            get { return m_Direction; }
            set 
            {
                // The direction vector should not be (0,0,0)!
                if( value.Length < 1e-8 )
                {
                    // A near-zero vector cannot be normalised, so anything shorter than 1e-8 is
                    // rejected. The stored direction always has length 1.
                    throw new BaseArgumentOutOfRangeException( "value" );
                }

                // Copy and normalize
                m_Direction.CopyValuesFrom( value );
                m_Direction.Normalize();
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines if the light has a cone of influence
        /// </summary>
        public virtual bool HasCone
        {
            get { return false; }
        }

        /// <summary>
        ///     Property.
        ///     Gets / sets the cutoff angle for spot light
        /// </summary>
        /// <remarks>
        ///     Note: Default value is 45.
        ///     <para>
        ///     This parameter is ignored for non-spot lights.
        ///     </para></remarks>
        public virtual double CutoffAngle 
        { 
            get { return m_CutoffAngle; }
            set 
            {
                // The angle is in radians. The default of 45 degrees is about 0.785, and values
                // are clamped to 0..pi (180 degrees).
                if( value < 0.0 )
                {
                    m_CutoffAngle = 0.0;
                    return;
                }
                if( value > Util.DegreesToRadians( 180.0 ))
                {
                    m_CutoffAngle = Util.DegreesToRadians( 180.0 );
                    return;
                }
                m_CutoffAngle = value;
            }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the cutoff exponent (spot lights only)
        /// </summary>
        /// <remarks>
        ///     Possible values are in range 0..1.
        ///     <para>
        ///     The default is 1.
        ///     </para><para>
        ///     Ignored, if the light type is not <see cref="LightTypes.Spot">LightTypes.Spot</see>.
        ///     </para>
        /// </remarks>
        public virtual double CutoffExponent 
        { 
            get { return m_CutoffExponent; }
            set 
            {
                // Clamped to 0..1, the range given in the remarks.
                if( value < 0.0 )
                {
                    m_CutoffExponent = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_CutoffExponent = 1.0;
                    return;
                }
                m_CutoffExponent= value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Determines if the light supports distance attenuation
        /// </summary>
        public virtual bool HasDistanceAttenuation
        {
            get { return false; }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the attenuation factor constant factor
        /// </summary>
        /// <remarks>
        ///     See <see cref="LinearAttenuation">LinearAttenuation</see> for notes.
        /// </remarks>
        public virtual double ConstantAttenuation
        {
            get { return m_ConstantAttenuation; }
            set 
            {
                // Clamped to 0..1, so a constant term above 1 cannot be stored.
                if( value < 0.0 )
                {
                    m_ConstantAttenuation = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_ConstantAttenuation = 1.0;
                    return;
                }
                m_ConstantAttenuation = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the attenuation factor linear factor
        /// </summary>
        /// <remarks>
        ///     The final attenuation factor is computed as 
        ///     <c>1 / ( constant + linear * d + quadratic * d^2 )</c> 
        ///     with d being the distance between the light position and the current vertex.
        ///     <para>
        ///     The default values for constant = 1, linear = 0, quadratic = 0 give no
        ///     attenuation at all, while e.g. constant = 0, linear = 0, quadratic = 1 
        ///     gives quadratic attenuation (most realistic). A common value for the linear
        ///     attenuation factor would be 0.01. Ignored, if attenuation is not supported.
        ///     </para>
        /// </remarks>
        public virtual double LinearAttenuation
        {
            get { return m_LinearAttenuation; }
            set 
            {
                // Example: constant 1, linear 0.01 and quadratic 0 at distance 100 give 1 / (1 +
                // 1) = 0.5.
                if( value < 0.0 )
                {
                    m_LinearAttenuation = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_LinearAttenuation = 1.0;
                    return;
                }
                m_LinearAttenuation = value;
            }
        }
        
        /// <summary>
        ///     Property
        ///     Gets / sets the attenuation factor quadratic factor
        /// </summary>
        /// <remarks>
        ///     See <see cref="LinearAttenuation">LinearAttenuation</see> for notes.
        /// </remarks>
        public virtual double QuadraticAttenuation
        {
            get { return m_QuadraticAttenuation; }
            set 
            {
                if( value < 0.0 )
                {
                    m_QuadraticAttenuation = 0.0;
                    return;
                }
                if( value > 1.0 )
                {
                    m_QuadraticAttenuation = 1.0;
                    return;
                }
                m_QuadraticAttenuation = value;
            }
        }
        
        /// <summary>
        ///     Property.
        ///     Gets / sets the light power
        /// </summary>
        /// <remarks>
        ///     The default value is 100.
        /// </remarks>
        public virtual double Power 
        {
            get { return m_Power; }
            // Power, Radius and ShadowSamples are stored without any range check.
            set { m_Power = value; }
        }
        
        /// <summary>
        ///     Property.
        ///     Gets / sets if the light casts shadows
        /// </summary>
        /// <remarks>
        ///     Default value is true.
        /// </remarks>
        public virtual bool CastsShadows
        {
            get { return m_CastsShadows; }
            set { m_CastsShadows = value; }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the light radius (for shadow calculations)
        /// </summary>
        public virtual double Radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets the light shadow sampling quality
        /// </summary>
        public virtual int ShadowSamples
        {
            get { return m_ShadowSamples; }
            set { m_ShadowSamples = value; }
        }

        /// <summary>
        ///     Property
        ///     Gets / sets if soft shadows are enabled (use <see cref="ShadowSamples">ShadowSamples</see> as sampling parameter).
        /// </summary>
        public virtual bool CastsSmoothShadows
        {
            get { return m_CastsSmoothShadows; }
            set { m_CastsSmoothShadows = value; }
        }

        #endregion
        #region Object data members
        
        private bool    m_Enabled = false;
        private Color4  m_Color = new Color4();
        private double  m_Intensity = 1.0;
        private double  m_AmbientIntensity = 0.0;
        private Vector3 m_Position = new Vector3();
        private Vector3 m_Direction = new Vector3();
        private double  m_CutoffAngle = Util.DegreesToRadians( 45.0 );
        private double  m_CutoffExponent = 1.0;
        private double  m_ConstantAttenuation = 1.0;
        private double  m_LinearAttenuation = 0.0;
        private double  m_QuadraticAttenuation = 0.0;
        private double  m_Radius = 0.0;
        private double  m_Power = 100.0;
        private bool    m_CastsShadows = true;
        private int     m_ShadowSamples = 25;
        private bool    m_CastsSmoothShadows = true;

        #endregion
    }
    
    /// <summary>
    ///     Internal light node class providing ambient features
    /// </summary>
    internal class AmbientLightNode : LightNode
    {
        #region Creation and destruction
        
        /// <summary>
        ///     Standard constructor called by the creator
        /// </summary>
        public AmbientLightNode( ISceneNodeFactory creator )
            : base( creator )
        { 
        }
        
        #endregion
        #region ISceneNode interface

        /// <summary>
        /// Subclasses require the source to be of their own node type, which is stricter than the
        /// base check for ILightNode.
        /// </summary>
        public override void CopyFrom( 
            ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures
        ){
            // Check the sourceNode type
            if( !( sourceNode is AmbientLightNode ))
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }
            
            // Copy base class properties
            base.CopyFrom( sourceNode, cloneMaterials, cloneTextures );
        }

        #endregion
        #region ILightNode interface

        /// <summary>
        ///     Property
        ///     Determines if the light has an ambient component
        /// </summary>
        public override bool HasAmbient
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    ///     Internal light node class providing a direction vector
    /// </summary>
    internal class DirectionalLightNode : LightNode
    {
        #region Creation and destruction
        
        /// <summary>
        ///     Standard constructor called by the creator
        /// </summary>
        public DirectionalLightNode( ISceneNodeFactory creator )
            : base( creator )
        { 
        }
        
        #endregion
        #region ISceneNode interface

        public override void CopyFrom( 
            ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures
        ){
            // Check the sourceNode type
            if( !( sourceNode is DirectionalLightNode ))
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }
            
            // Copy base class properties
            base.CopyFrom( sourceNode, cloneMaterials, cloneTextures );
        }

        #endregion
        #region ILightNode interface

        /// <summary>
        ///     Property
        ///     Determines if the light has a direction vector
        /// </summary>
        public override bool HasDirection
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    ///     Internal light node class providing a position and distance attenuation
    /// </summary>
    internal class PositionalLightNode : LightNode
    {
        #region Creation and destruction
        
        /// <summary>
        ///     Standard constructor called by the creator
        /// </summary>
        public PositionalLightNode( ISceneNodeFactory creator )
            : base( creator )
        { 
        }
        
        #endregion
        #region ISceneNode interface

        public override void CopyFrom( 
            ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures
        ){
            // Check the sourceNode type
            if( !( sourceNode is PositionalLightNode ))
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }
            
            // Copy base class properties
            base.CopyFrom( sourceNode, cloneMaterials, cloneTextures );
        }

        #endregion
        #region ILightNode interface

        /// <summary>
        ///     Property
        ///     Determines if the light has a position respectively direction vector
        /// </summary>
        public override bool HasPosition
        {
            get { return true; }
        }

        /// <summary>
        ///     Property
        ///     Determines if the light supports distance attenuation
        /// </summary>
        public override bool HasDistanceAttenuation
        {
            get { return true; }
        }

        #endregion
    }

    /// <summary>
    ///     Internal light node class providing a position, direction and spot specifics and distance attenuation
    /// </summary>
    internal class SpotLightNode : LightNode
    {
        #region Creation and destruction
        
        /// <summary>
        ///     Standard constructor called by the creator
        /// </summary>
        public SpotLightNode( ISceneNodeFactory creator )
            : base( creator )
        { 
        }
        
        #endregion
        #region ISceneNode interface

        public override void CopyFrom( 
            ISceneNode sourceNode, bool cloneMaterials, bool cloneTextures
        ){
            // Check the sourceNode type
            if( !( sourceNode is SpotLightNode ))
            {
                throw new BaseInvalidOperationException( "sourceNode" );
            }
            
            // Copy base class properties
            base.CopyFrom( sourceNode, cloneMaterials, cloneTextures );
        }

        #endregion
        #region ILightNode interface

        /// <summary>
        ///     Property
        ///     Determines if the light has a position respectively direction vector
        /// </summary>
        public override bool HasPosition
        {
            get { return true; }
        }

        /// <summary>
        ///     Property
        ///     Determines if the light has a direction vector
        /// </summary>
        public override bool HasDirection
        {
            get { return true; }
        }

        /// <summary>
        ///     Property
        ///     Determines if the light has a cone of influence
        /// </summary>
        public override bool HasCone
        {
            get { return true; }
        }

        /// <summary>
        ///     Property
        ///     Determines if the light supports distance attenuation
        /// </summary>
        public override bool HasDistanceAttenuation
        {
            get { return true; }
        }

        #endregion
    }
    
    #endregion
    #region Internal factory classes

    /// <summary>
    ///     Creator for internal AmbientLightNode class
    /// </summary>
    internal class AmbientLightFactory : SceneNodeFactory
    {
        #region ISceneNodeFactory interface

        public override string Name
        {
            // The name identifies this factory. Each CreateNode call returns a new node with this
            // factory as its creator.
            get { return "AmbientLight"; }
        }
        
        public override ISceneNode CreateNode()
        {
            // Call constructor of node class
            return new AmbientLightNode( this );
        }

        #endregion
    }
    
    /// <summary>
    ///     Creator for internal LightNode class
    /// </summary>
    internal class BaseLightFactory : SceneNodeFactory
    {
        #region ISceneNodeFactory interface

        public override string Name
        {
            get { return "BaseLight"; }
        }

        public override ISceneNode CreateNode()
        {
            // Call constructor of node class
            return new LightNode( this );
        }

        #endregion
    }
    
    /// <summary>
    ///     Creator for internal DirectionalLightNode class
    /// </summary>
    internal class DirectionalLightFactory : SceneNodeFactory
    {
        #region ISceneNodeFactory interface

        public override string Name
        {
            get { return "DirectionalLight"; }
        }
        
        public override ISceneNode CreateNode()
        {
            // Call constructor of node class
            return new DirectionalLightNode( this );
        }

        #endregion
    }

    /// <summary>
    ///     Creator for internal PositionalLightNode class
    /// </summary>
    internal class PositionalLightFactory : SceneNodeFactory
    {
        #region ISceneNodeFactory interface

        public override string Name
        {
            get { return "PositionalLight"; }
        }
        
        public override ISceneNode CreateNode()
        {
            // Call constructor of node class
            return new PositionalLightNode( this );
        }

        #endregion
    }

    /// <summary>
    ///     Creator for internal SpotLightNode class
    /// </summary>
    internal class SpotLightFactory : SceneNodeFactory
    {
        #region ISceneNodeFactory interface

        public override string Name
        {
            get { return "SpotLight"; }
        }
        
        public override ISceneNode CreateNode()
        {
            // Call constructor of node class
            return new SpotLightNode( this );
        }

        #endregion
    }
    
    #endregion
}
