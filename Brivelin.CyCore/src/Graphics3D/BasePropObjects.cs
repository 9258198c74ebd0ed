/*
 * Holds the editable settings of one light source for a dialog and writes them back to scene
 * lights, and wraps a material for editing in a dialog. LightSourceProperties reads an ILightNode
 * through CopyValuesFrom, is edited through its properties, and writes back through the two
 * CopyValuesTo overloads or through serialization. For the 3D preview it either builds its own
 * light from the Factory name (PreviewIndex below zero) or picks the light at PreviewIndex from
 * the preview node. It also draws a half-transparent shape for that light, which the user can drag
 * to move it. MaterialHandler loads or takes an IMaterial, exposes it as one BaseMaterialData, and
 * on apply copies the edits into the material and, for a file-backed material, writes the file.
 */
#region Using directives

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.Serialization;


using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

using Brivelin.CyMath;
using Brivelin.CySolid;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.CyVisu.Renderer;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Serialization;

using Brivelin.Preview;


#endregion

namespace Brivelin.CyCore.Graphics3D
{
	[Serializable]
	public class LightSourceProperties : BaseProperties, ICyDialogPageProvider, ICyDialogPreviewProvider
	{
		/// <summary>
		/// Shared instance built with the parameterless constructor.
		/// </summary>
		public static readonly LightSourceProperties Empty = new LightSourceProperties();

		public LightSourceProperties() : base(null, 0)
		{
		}

		public LightSourceProperties(Type baseObjectType, int subType) : base(baseObjectType, subType)
		{
		}

		/// <summary>
		/// Copy constructor that Clone relies on.
		/// </summary>
		public LightSourceProperties(LightSourceProperties source) : base(source)
		{
            CopyValuesFrom(source);
		}

	    /// <summary>
	    /// Builds the object from a live light node: no base object type, subtype 0, then every
	    /// light value is read through CopyValuesFrom(ILightNode).
	    /// </summary>
	    public LightSourceProperties(ILightNode source) : base(null, 0)
	    {
	        CopyValuesFrom(source);
	    }

	    /// <summary>
	    /// The keys match those written by GetObjectData. The preview fields and ShowLightPreview
	    /// are not stored, so a deserialized object starts with no preview attached.
	    /// </summary>
	    public LightSourceProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			mName = (string) info.GetValue("Name", typeof(string));
			mFactory = (string) info.GetValue("Factory", typeof(string));

			mEnabled = (bool) info.GetValue("Enabled", typeof(bool));
			mLightColor = (Color) info.GetValue("LightColor", typeof(Color));
			mIntensity = (double) info.GetValue("Intensity", typeof(double));
			mHasAmbient = (bool) info.GetValue("HasAmbient", typeof(bool));
			mAmbientIntensity = (double) info.GetValue("AmbientIntensity", typeof(double));
			mHasPosition = (bool) info.GetValue("HasPosition", typeof(bool));
			// Position and direction are stored as separate components and written into the
			// vectors made by the field initializers.
			mPosition.x = (double) info.GetValue("PositionX", typeof(double));
			mPosition.y = (double) info.GetValue("PositionY", typeof(double));
			mPosition.z = (double) info.GetValue("PositionZ", typeof(double));
			mHasDirection = (bool) info.GetValue("HasDirection", typeof(bool));
			mDirection.x = (double) info.GetValue("DirectionX", typeof(double));
			mDirection.y = (double) info.GetValue("DirectionY", typeof(double));
			mDirection.z = (double) info.GetValue("DirectionZ", typeof(double));
			mHasCone = (bool) info.GetValue("HasCone", typeof(bool));
			mCutoffAngle = (double) info.GetValue("CutoffAngle", typeof(double));
			mCutoffExponent = (double) info.GetValue("CutoffExponent", typeof(double));
			mHasDistanceAttenuation = (bool) info.GetValue("HasDistanceAttenuation", typeof(bool));
			mConstantAttenuation = (double) info.GetValue("ConstantAttenuation", typeof(double));
			mLinearAttenuation = (double) info.GetValue("LinearAttenuation", typeof(double));
			mQuadraticAttenuation = (double) info.GetValue("QuadraticAttenuation", typeof(double));
			mPower = (double) info.GetValue("Power", typeof(double));
			mCastsShadows = (bool) info.GetValue("CastsShadows", typeof(bool));

            mPreviewIndex = (int) info.GetValue("PreviewIndex", typeof(int));
			// These three are read through Util.Deserialize, which takes a third argument equal to
			// the field's initializer (0 radius, 25 samples, smooth shadows on).
			mRadius = Brivelin.PrilaZo.Serialization.Util.Deserialize(info, "Radius", 0.00);
		    mShadowSamples = Brivelin.PrilaZo.Serialization.Util.Deserialize(info, "ShadowSamples", 25);
            mCastsSmoothShadows = Brivelin.PrilaZo.Serialization.Util.Deserialize(info, "CastsSmoothShadows", true);
		}
		/// <summary>
		/// The setter ignores null, so a value that was set can only be replaced by another string.
		/// </summary>
		public string Name {
			get {
				return mName;
			}
			set {
				if (value != null)
					mName = value;
			}
		}

		/// <summary>
		/// The name of the light node's factory. CopyValuesTo(ILightNode) compares it with
		/// destination.Factory.Name, and CreatePreviewObject passes it to AddSolid to build a
		/// light.
		/// </summary>
		public string Factory {
			get {
				return mFactory;
			}
			set {
				if (value != null)
					mFactory = value;
			}
		}

		public bool Enabled {
			get {
				return mEnabled;
			}
			set {
				mEnabled = value;
			}
		}
		
		/// <summary>
		/// The color is kept fully opaque. Any alpha below 255 is replaced by 255 with RGB
		/// unchanged, and the getter also stores the corrected value. For example, the initial
		/// Color.Empty reads back as opaque black. GetObjectData and the copy to another
		/// LightSourceProperties use the field directly.
		/// </summary>
		public Color LightColor {
			get {
				if (mLightColor.A < 255)
					mLightColor = Color.FromArgb(255, mLightColor);
				return mLightColor;
			}
			set {
				mLightColor = value;
				if (mLightColor.A < 255)
					mLightColor = Color.FromArgb(255, mLightColor);
			}
		}

		public double Intensity {
			get {
				return mIntensity;
			}
			set {
				mIntensity = value;
			}
		}

		public bool HasAmbient {
			get {
				return mHasAmbient;
			}
			set {
				mHasAmbient = value;
			}
		}

		public double AmbientIntensity {
			get {
				return mAmbientIntensity;
			}
			set {
				mAmbientIntensity = value;
			}
		}
		
		public bool HasPosition {
			get {
				return mHasPosition;
			}
			set {
				mHasPosition = value;
			}
		}

		/// <summary>
		/// The setter copies the components into the held vector and ignores null.
		/// </summary>
		public Vector3 Position {
			get {
				return mPosition;
			}
			set {
				if (value != null)
					mPosition.CopyValuesFrom(value);
			}
		}

		public bool HasDirection {
			get {
				return mHasDirection;
			}
			set {
				mHasDirection = value;
			}
		}

		/// <summary>
		/// Same copy-in rule as Position. The default direction points along negative z.
		/// </summary>
		public Vector3 Direction {
			get {
				return mDirection;
			}
			set {
				if (value != null)
					mDirection.CopyValuesFrom(value);
			}
		}

		public bool HasCone {
			get {
				return mHasCone;
			}
			set {
				mHasCone = value;
			}
		}
		
		public double CutoffAngle {
			get {
				return mCutoffAngle;
			}
			set {
				mCutoffAngle = value;
			}
		}

		public double CutoffExponent {
			get {
				return mCutoffExponent;
			}
			set {
				mCutoffExponent = value;
			}
		}

		public bool HasDistanceAttenuation {
			get {
				return mHasDistanceAttenuation;
			}
			set {
				mHasDistanceAttenuation = value;
			}
		}
		
		public double ConstantAttenuation {
			get {
				return mConstantAttenuation;
			}
			set {
				mConstantAttenuation = value;
			}
		}

		public double LinearAttenuation {
			get {
				return mLinearAttenuation;
			}
			set {
				mLinearAttenuation = value;
			}
		}

		public double QuadraticAttenuation {
			get {
				return mQuadraticAttenuation;
			}
			set {
				mQuadraticAttenuation = value;
			}
		}

		public double Power {
			get {
				return mPower;
			}
			set {
				mPower = value;
			}
		}
		
		public bool CastsShadows {
			get {
				return mCastsShadows;
			}
			set {
				mCastsShadows = value;
			}
		}

		/// <summary>
		/// Selects which extracted light of the preview node this object edits. The default of -1
		/// makes the preview create its own light node instead.
		/// </summary>
		public int PreviewIndex {
			get {
				return mPreviewIndex;
			}
			set {
				mPreviewIndex = value;
			}
		}

		/// <summary>
		/// Not copied or serialized. It decides whether UpdateLightHandler builds a visualization,
		/// and whether an existing one is shown.
		/// </summary>
		public bool ShowLightPreview {
			get {
				return mShowLightPreview;
			}
			set {
				mShowLightPreview = value;
			}
		}

		/// <summary>
		/// Backed by mHandleNode: either the light created by CreatePreviewObject, or the node
		/// whose lights are extracted when PreviewIndex is 0 or more.
		/// </summary>
		public ISceneNode PreviewNode {
			get {
				return mHandleNode;
			}
			set {
				mHandleNode = value;
			}
		}

		/// <summary>
		/// Takes effect only when Preview3D is assigned afterwards. At that point it becomes the
		/// preview node and is added to the scene.
		/// </summary>
		public ISceneNode ExternalPreviewNode {
			get {
				return mExternalPreviewNode;
			}
			set {
				mExternalPreviewNode = value;
			}
		}

		public double Radius {
			get {
				return mRadius;
			}
			set {
				mRadius = value;
			}
		}

        public int ShadowSamples
        {
		    get { return mShadowSamples; }
		    set { mShadowSamples = value; }
		}

	    public bool CastsSmoothShadows
        {
		    get { return mCastsSmoothShadows; }
		    set { mCastsSmoothShadows = value; }
		}

	    /// <summary>
	    /// A null destination throws, and a destination that is this object or not a
	    /// LightSourceProperties is left untouched. Preview index and external node are copied, but
	    /// the attached preview, nodes, visualization and ShowLightPreview are not, so the copy has
	    /// no live preview.
	    /// </summary>
	    public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			LightSourceProperties data = destination as LightSourceProperties;
			if (ReferenceEquals(data, null))
				return;

			data.mName = this.mName;
			data.mFactory = this.mFactory;

			data.mEnabled = this.mEnabled;
			data.mLightColor = this.mLightColor;
			data.mIntensity = this.mIntensity;
			data.mHasAmbient = this.mHasAmbient;
			data.mAmbientIntensity = this.mAmbientIntensity;
			data.mHasPosition = this.mHasPosition;
			data.mPosition.CopyValuesFrom(this.mPosition);
			data.mHasDirection = this.mHasDirection;
			data.mDirection.CopyValuesFrom(this.mDirection);
			data.mHasCone = this.mHasCone;
			data.mCutoffAngle = this.mCutoffAngle;
			data.mCutoffExponent = this.mCutoffExponent;
			data.mHasDistanceAttenuation = this.mHasDistanceAttenuation;
			data.mConstantAttenuation = this.mConstantAttenuation;
			data.mLinearAttenuation = this.mLinearAttenuation;
			data.mQuadraticAttenuation = this.mQuadraticAttenuation;
			data.mPower = this.mPower;
			data.mCastsShadows = this.mCastsShadows;

            data.mPreviewIndex = this.mPreviewIndex;
			data.mExternalPreviewNode = this.mExternalPreviewNode;
			data.mRadius = this.mRadius;
            data.mShadowSamples = this.mShadowSamples;
            data.mCastsSmoothShadows = this.mCastsSmoothShadows;
		}

		/// <summary>
		/// Throws when Factory differs from the node's factory name. Each optional group (ambient,
		/// position, direction, cone, attenuation) is written only when the destination's own flag
		/// is set; this object's flags are not checked.
		/// </summary>
		public void CopyValuesTo(ILightNode destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (this.Factory != destination.Factory.Name)
				throw new BaseInvalidOperationException("Wrong light source type");

			destination.Name = this.Name;			
			destination.Enabled = this.Enabled;
			// The System.Drawing color is converted into the renderer's Color4 here.
			destination.LightColor = new Brivelin.CyVisu.Color4(this.LightColor);
			destination.Intensity = this.Intensity;
			if (destination.HasAmbient)
				destination.AmbientIntensity = this.AmbientIntensity;
			if (destination.HasPosition)
				destination.Position = this.Position;
			if (destination.HasDirection)
				destination.Direction = this.Direction;
			if (destination.HasCone)
			{
				destination.CutoffAngle = this.CutoffAngle;
				destination.CutoffExponent = this.CutoffExponent;
			}
			if (destination.HasDistanceAttenuation)
			{
				destination.ConstantAttenuation = this.ConstantAttenuation;
				destination.LinearAttenuation = this.LinearAttenuation;
				destination.QuadraticAttenuation = this.QuadraticAttenuation;
			}					
			destination.Power = this.Power;
			destination.CastsShadows = this.CastsShadows;

		    destination.Radius = this.Radius;
            destination.ShadowSamples = this.ShadowSamples;
            destination.CastsSmoothShadows = this.CastsSmoothShadows;
		}

		/// <summary>
		/// Unlike the write direction, the source's flags are copied first and then decide which
		/// values are read. Values of disabled groups keep their previous contents. The color goes
		/// through the LightColor setter, so its alpha becomes 255.
		/// </summary>
		public void CopyValuesFrom(ILightNode source)
		{
			if (ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");

			this.Name = source.Name;
			this.Factory = source.Factory.Name;
			
			this.Enabled = source.Enabled;
			Color color = default(Color);
			source.LightColor.CopyValuesTo(out color);
			this.LightColor = color;
			this.Intensity = source.Intensity;
			this.HasAmbient = source.HasAmbient;
			if (this.HasAmbient)
				this.AmbientIntensity = source.AmbientIntensity;
			this.HasPosition = source.HasPosition;
			if (this.HasPosition)
				this.Position = source.Position;
			this.HasDirection = source.HasDirection;
			if (this.HasDirection)
				this.Direction = source.Direction;
			this.HasCone = source.HasCone;
			if (this.HasCone)
			{
				this.CutoffAngle = source.CutoffAngle;
				this.CutoffExponent = source.CutoffExponent;
			}
			this.HasDistanceAttenuation = source.HasDistanceAttenuation;
			if (this.HasDistanceAttenuation)
			{
				this.ConstantAttenuation = source.ConstantAttenuation;
				this.LinearAttenuation = source.LinearAttenuation;
				this.QuadraticAttenuation = source.QuadraticAttenuation;
			}
			this.Power = source.Power;
			this.CastsShadows = source.CastsShadows;

		    this.Radius = source.Radius;
            this.ShadowSamples = source.ShadowSamples;
            this.CastsSmoothShadows = source.CastsSmoothShadows;
		}
		#region ICyDialogPageProvider implementation

		/// <summary>
		/// Returns false only for null args. The page type follows the flags: position and
		/// direction give the spot page, direction alone the directional page, position alone the
		/// positional page, neither the ambient page. Each call creates a new page.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (ReferenceEquals(args, null))
				return false;

            CyUserDialogPage page;
		    // The spot and positional pages also listen to UpdateDialog. These two kinds have a
		    // position that dragging in the preview (OnObjectMoved) can change.
		    if ( this.mHasPosition && this.mHasDirection )
		    {
		        SpotLightSourcePropertyPage hlpPage = new SpotLightSourcePropertyPage();
		        this.UpdateDialog += hlpPage.OnDialogPageChangedExternal;
		        page = hlpPage;
		    }
		    else
		        if ( this.mHasDirection )
		            page = new DirectionalLightSourcePropertyPage();
		        else
		            if ( this.mHasPosition )
		            {
		                PositionalLightSourcePropertyPage hlpPage = new PositionalLightSourcePropertyPage();
		                this.UpdateDialog += hlpPage.OnDialogPageChangedExternal;
		                page = hlpPage;
		            }
		            else
		                page = new AmbientLightSourcePropertyPage();

		    page.SetDataReference(this);

			page.Text = Name;
			page.ListImage = ResourceHelper.LoadBitmap("imgLightPropertyPage");
			page.TreeImage = null;
			// The page goes under the given parent node, or at the top level of the page container
			// when there is none.
			if (!ReferenceEquals(args.ParentPageNode, null))
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);
		    return true;
		}

		#endregion
		#region ICyDialogPreviewProvider

		public BrivelinPreview Preview3D
		{
			get
			{
				return mPreview3D;
			}
			set
			{
				if ( mPreview3D != null )
				{
					mPreview3D.ObjectBeginMove -= OnObjectBeginMove;
					mPreview3D.ObjectEndMove -= OnObjectEndMove;
					mPreview3D.ObjectMoved -= OnObjectMoved;
				}
				mPreview3D = value;
                // Move handlers are detached from the previous preview and attached to each
                // non-null preview assigned.
                if ( mPreview3D != null )
                {
                    mPreview3D.ObjectBeginMove += OnObjectBeginMove;
                    mPreview3D.ObjectEndMove += OnObjectEndMove;
                    mPreview3D.ObjectMoved += OnObjectMoved;
				    // An external node becomes the preview node, is shown in the scene, and the
				    // preview's InternalLightsOn is switched off.
				    if(mExternalPreviewNode != null)
				    {
					    PreviewNode = mExternalPreviewNode;
					    mPreview3D.Scene.AddObject(mExternalPreviewNode);
					    mPreview3D.ShowAll();
					    mPreview3D.InternalLightsOn = false;
				    }
                }
			}
		}

		public object PreviewObject
		{
			get
			{
				return mHandleNode;
			}
		}
		
		/// <summary>
		/// Acts only when there is no preview node yet, a preview is attached, and the light is not
		/// taken from a mesh (index below zero). AddSolid must return an ILightNode here. Otherwise
		/// mHandleNode is null and the following CopyValuesTo throws BaseArgumentNullException.
		/// </summary>
		public void CreatePreviewObject()
		{
			if (mHandleNode == null && mPreview3D != null && mPreviewIndex < 0)
			{
				mPreview3D.AddSolid("MaterialPreviewNode");
                mHandleNode = mPreview3D.AddSolid(this.mFactory) as ILightNode;

				this.CopyValuesTo((ILightNode) mHandleNode);
				mPreview3D.ShowAll();
				mPreview3D.InternalLightsOn = false;
				mPreview3D.ObjectsLightsOn = true;
			}
		}

		/// <summary>
		/// Callers must have checked mPreview3D and mHandleNode for null, as UpdatePreviewObject
		/// does. Any old visualization is removed and disposed first, so at most one exists. No new
		/// one is built without an enabled light node with ShowLightPreview on.
		/// </summary>
		private void UpdateLightHandler()
		{
			if (mLightVisualization != null)
			{
				mPreview3D.Scene.RemoveObject(mLightVisualization);
				SceneManager.DisposeSceneNode(mLightVisualization);
				mLightVisualization = null;
			}
			if (mLightNode == null || !mLightNode.Enabled || !mShowLightPreview)
				return;

			// One material for the shape: the light's color as emissive, no diffuse or specular,
			// full emissive, and half transparency.
			MaterialList materialList = new MaterialList();
			materialList.Add(SceneManager.CreateBaseMaterial());
			materialList[0].EmissiveColor = mLightNode.LightColor;
			materialList[0].DiffuseIntensity = 0;
			materialList[0].SpecularIntensity = 0;
			materialList[0].EmissiveIntensity = 1;
			materialList[0].Transparency = 0.5;

		    if (this.mHasPosition  && this.mHasDirection)
		    {
                // Shapes scale with dim, the largest world extent of the preview node. The sphere
                // uses Radius unless it is below 0.01; in that case it uses 2.5% of dim, e.g. dim
                // 10 gives 0.25.
                double dim = this.mHandleNode.GetWorldExtends().MaxVal();
                
                Solid sphereUnderCone = new Solid();
                if(this.mRadius < 0.01)
                    sphereUnderCone.Sphere(dim* 0.025);
                else
                    sphereUnderCone.Sphere(this.mRadius);

		        Solid cone = new Solid();
		        // With L = 1.1·dim, the arguments are tan(CutoffAngle/2)·L, 0 and L, and the piece
		        // is then shifted back by L along z. For example, dim 10 and a half angle with
		        // tangent 0.5 give 5.5, 0 and 11, moved to z = -11.
		        cone.Frustrum(Brivelin.CyMath.Util.Tan(this.CutoffAngle / 2.0) * dim * 1.1, 0.0, dim * 1.1);
                cone.Translate(0.0, 0.0, -dim * 1.1);

		        Solid sonnenkino = Solid.Union(sphereUnderCone, cone);

                // Rotates the shape so that its -z axis lies along mDirection. The axis is the
                // cross product, and the angle is minus the arccosine of the dot product. That is
                // the angle between the vectors only if mDirection has unit length.
                Vector3 vv = new Vector3(0, 0, -1);
                Vector3 axis = Vector3.CrossProduct(this.mDirection, vv);
                double angle = -Brivelin.CyMath.Util.ACos(Vector3.DotProduct(vv, this.mDirection));
                Matrix4 mt = new Matrix4();
                mt.InitAxisRotated(axis, angle);
                sonnenkino.Transform(mt);

				mLightVisualization = sonnenkino.VisualizationObject(materialList);
                // The light's local position goes through the light node's world matrix, so the
                // shape sits at the light's place in the scene. Moveable lets it be dragged, which
                // OnObjectMoved handles.
                mLightVisualization.HardTranslate(mPosition.Transformed(mLightNode.WorldTransform.Matrix));
                mLightVisualization.Moveable = true;

		    }
			else 
				if (this.mHasDirection)
				{
                    // Directional lights get an arrow: a cylinder of radius 0.025·dim and length
                    // 1.1·dim, with a cone (0.05·dim, 0, 0.1·dim) moved to z = 1.1·dim. It is
                    // turned from +z onto mDirection and centered. It is not moveable, as there is
                    // no position to change.
                    double dim = this.mHandleNode.GetWorldExtends().MaxVal();
                    
                    Solid cylinderOverCone = new Solid();
                    cylinderOverCone.Cylinder(dim* 0.025, dim * 1.1);

                    Solid cone = new Solid();
                    cone.Frustrum(dim * 0.05, 0, dim * 0.1);
                    cone.Translate(0.0, 0.0, dim * 1.1);

                    Solid sonnenkino = Solid.Union(cylinderOverCone, cone);

                    Vector3 vv = new Vector3(0, 0, 1);
                    Vector3 axis = Vector3.CrossProduct(this.mDirection, vv);
                    double angle = -Brivelin.CyMath.Util.ACos(Vector3.DotProduct(vv, this.mDirection));
                    Matrix4 mt = new Matrix4();
                    mt.InitAxisRotated(axis, angle);
                    sonnenkino.Transform(mt);

                    mLightVisualization = sonnenkino.VisualizationObject(materialList);
                    mLightVisualization.HardCenterObject();
                    
				    	
				}
				else
					if (this.mHasPosition)
					{
                        // A positional light gets a sphere sized by the same Radius rule as the
                        // spot. It is centered, then moved to the light's world position and can
                        // be dragged.
                        Solid spherik = new Solid();
                        if (this.mRadius < 0.01)
                            spherik.Sphere(this.mHandleNode.GetWorldExtends().MaxVal() * 0.025);
                        else
                            spherik.Sphere(this.mRadius);
						mLightVisualization = spherik.VisualizationObject(materialList);
                        mLightVisualization.HardCenterObject();
						mLightVisualization.HardTranslate(mPosition.Transformed(mLightNode.WorldTransform.Matrix));
                        mLightVisualization.Moveable = true;
					}
					else
					{
						// With neither position nor direction, a box 1.1 times the preview node's
						// extents is centered on the node's world position.
						Solid boxer = new Solid();
						boxer.Box(mHandleNode.GetWorldExtends() * 1.1);
						mLightVisualization = boxer.VisualizationObject(materialList);
						mLightVisualization.HardCenterObject();
						mLightVisualization.HardTranslate(mHandleNode.GetWorldPosition());
					}
			// If no visualization was made, the material is disposed here, because no scene object
			// holds it.
			if (mLightVisualization != null)
				mPreview3D.Scene.AddObject(mLightVisualization);
			else
				SceneManager.DisposeMaterial(materialList[0]);
		}
		
		/// <summary>
		/// Does nothing without a preview. When this object created its own light (index below
		/// zero), the values go straight into that node before a refresh.
		/// </summary>
		public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
		{
			if (mPreview3D == null)
				return;

			if(this.mHandleNode != null)
			{
				if (mPreviewIndex < 0)
				{
					this.CopyValuesTo((ILightNode) mHandleNode);
					mPreview3D.Refresh();
					return;
				}
				// The first call extracts the preview node's lights and caches the one at
				// PreviewIndex, which must be below their count. Later calls reuse it.
				if (mLightNode == null)
				{
                    ISceneNodeList lightList = new SceneNodeList();
					mHandleNode.ExtractLights(lightList);
					mLightNode = (ILightNode) lightList[mPreviewIndex];
					UpdateLightHandler();
				}
				// A material reload rebuilds the visualization after copying, so its shape follows
				// new position, direction, cone or radius values.
				if (eventArgs != null && eventArgs.Reason == DialogChangeReason.MaterialReload)
				{
					this.CopyValuesTo(mLightNode);
					UpdateLightHandler();
					mPreview3D.Refresh();
					return;
				}
				// Other changes only update the color and visibility of the existing
				// visualization. Its shape stays as last built.
				if (mLightNode != null)
				{
					this.CopyValuesTo(mLightNode);
					if (mLightVisualization != null)
					{
						mLightVisualization.Material.EmissiveColor = mLightNode.LightColor;
						mLightVisualization.Visible = mLightNode.Enabled && mShowLightPreview;
					}
					mPreview3D.Refresh();
				}
			}
		}
		#endregion

		#region ISerializable implementation

		/// <summary>
		/// Writes the same keys the deserialization constructor reads. Preview state is not
		/// written.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("Name", this.mName);
			info.AddValue("Factory", this.mFactory);

			info.AddValue("Enabled", this.mEnabled);
			info.AddValue("LightColor", this.mLightColor);
			info.AddValue("Intensity", this.mIntensity);
			info.AddValue("HasAmbient", this.mHasAmbient);
			info.AddValue("AmbientIntensity", this.mAmbientIntensity);
			info.AddValue("HasPosition", this.mHasPosition);
			info.AddValue("PositionX", this.mPosition.x);
			info.AddValue("PositionY", this.mPosition.y);
			info.AddValue("PositionZ", this.mPosition.z);
			info.AddValue("HasDirection", this.mHasDirection);
			info.AddValue("DirectionX", this.mDirection.x);
			info.AddValue("DirectionY", this.mDirection.y);
			info.AddValue("DirectionZ", this.mDirection.z);
			info.AddValue("HasCone", this.mHasCone);
			info.AddValue("CutoffAngle", this.mCutoffAngle);
			info.AddValue("CutoffExponent", this.mCutoffExponent);
			info.AddValue("HasDistanceAttenuation", this.mHasDistanceAttenuation);
			info.AddValue("ConstantAttenuation", this.mConstantAttenuation);
			info.AddValue("LinearAttenuation", this.mLinearAttenuation);
			info.AddValue("QuadraticAttenuation", this.mQuadraticAttenuation);
			info.AddValue("Power", this.mPower);
			info.AddValue("CastsShadows", this.mCastsShadows);

			info.AddValue("PreviewIndex", this.mPreviewIndex);
			info.AddValue("Radius", this.mRadius);
            info.AddValue("ShadowSamples", this.mShadowSamples);
            info.AddValue("CastsSmoothShadows", this.mCastsSmoothShadows);
		}

		/// <summary>
		/// When the parent is a BMeshObject and a mesh light is selected, the restored values are
		/// pushed into that light of the mesh's visualization object. An index at or beyond the
		/// light count is skipped.
		/// </summary>
		public override void OnDeserialization(Object sender)
		{
			base.OnDeserialization (sender);

			BMeshObject baseMesh;
			baseMesh = this.Parent as BMeshObject;
			if(baseMesh != null && mPreviewIndex >= 0)
			{
                ISceneNode vizObj;

				vizObj = baseMesh.GetVisualizationObject();
				if(vizObj != null)
				{
                    ISceneNodeList lights = new SceneNodeList();
					vizObj.ExtractLights(lights);
					if(mPreviewIndex < lights.Count)
                        this.CopyValuesTo((ILightNode) lights[mPreviewIndex]);
				}
			}
		}

		#endregion

		#region ICloneable implementation
		public override object Clone()
		{
			return new LightSourceProperties(this);
		}
		#endregion

		private string mName = string.Empty;
		private string mFactory = string.Empty;
			
		private bool mEnabled;
		private Color mLightColor = Color.Empty;
		private double mIntensity;

		private bool mHasAmbient;
		private double mAmbientIntensity;

		private bool mHasPosition;
		private Vector3 mPosition = new Vector3();
		private bool mHasDirection;
		private Vector3 mDirection = new Vector3(0.0, 0.0, -1.0);

		private bool mHasCone;
		private double mCutoffAngle;
		private double mCutoffExponent;
		
		private bool mHasDistanceAttenuation;
		private double mConstantAttenuation;
		private double mLinearAttenuation;
		private double mQuadraticAttenuation;

		private double mPower;

		private bool mCastsShadows;
        
        // Index of light source when read from an mesh object, -1 if light is inserted into the preview from file
		private int mPreviewIndex = -1;
		private int mShadowSamples = 25;

		/// <summary>
		/// The offset from the picked point to the light position at drag start, so the light keeps
		/// that offset instead of jumping to the cursor. For example, position (2,0,0) picked at
		/// (1,0,0) gives (1,0,0); dragging the pick to (1,3,0) sets the position to (2,3,0).
		/// </summary>
		private Vector3 mDragStart;

        private bool mCastsSmoothShadows = true;

        // Params for the material preview
		private BrivelinPreview mPreview3D;
		private ISceneNode mExternalPreviewNode;
		/// <summary>
		/// The node the preview works on: the created light, or the node holding the lights.
		/// </summary>
		private ISceneNode mHandleNode;
		private ISceneNode mLightVisualization;
		/// <summary>
		/// The light at PreviewIndex, cached by UpdatePreviewObject.
		/// </summary>
		private ILightNode mLightNode;
		private bool mShowLightPreview;
        private double mRadius;

        /// <summary>
        /// Reacts only to drags of this object's own visualization and only for lights with a
        /// position. A match implies mLightNode is set, because UpdateLightHandler builds a
        /// visualization only for a non-null light node. FireUpdateDialog is then raised with null.
        /// </summary>
        private void OnObjectMoved(object sender, IObjectPickedEventArgs e)
        {
            if (object.ReferenceEquals(e.SubNode, mLightVisualization) && mHasPosition)
            {
                this.mPosition = e.Position + mDragStart;
                mLightNode.Position = mPosition;
                FireUpdateDialog(null);
            }
        }

        private void OnObjectBeginMove(object sender, IObjectPickedEventArgs e)
        {
            // Records the offset for any picked object; OnObjectMoved decides whether it is used.
            mDragStart = mPosition - e.Position;
        }

        private void OnObjectEndMove(object sender, IObjectPickedEventArgs e)
        {
        }
	}

    /// <summary>
    /// Dialog object holding exactly one BaseMaterialData for one IMaterial.
    /// </summary>
    public class MaterialHandler : CyDialogObject
    {
        private string mFilePath;
        private IMaterial mMaterial;

        /// <summary>
        /// A missing or nonexistent path, or a failed load, falls back to a base material with an
        /// empty path. Later applies then update only the material in memory and never write a
        /// file.
        /// </summary>
        public MaterialHandler(string path)
        {
            if (path != null && System.IO.File.Exists(path))
            {
                this.mFilePath = path;
                mMaterial = SceneManager.LoadMaterial(path);
            }
            if (mMaterial == null)
            {
                this.mFilePath = string.Empty;
                mMaterial = SceneManager.CreateBaseMaterial();
            }
            BaseMaterialData data = new BaseMaterialData();
            data.Parent = this;
            data.CopyValuesFrom(mMaterial);
            this.dataObjects.Add(data);
        }

        /// <summary>
        /// Throws on null. The empty path keeps edits in memory, with no file write.
        /// </summary>
        public MaterialHandler(IMaterial material)
        {
            if (material == null)
                throw new BaseArgumentNullException("material");
            this.mFilePath = string.Empty;
            mMaterial = material; 
            BaseMaterialData data = new BaseMaterialData();
            data.Parent = this;
            data.CopyValuesFrom(material);
            this.dataObjects.Add(data);
        }

        /// <summary>
        /// Sets the dialog title and has data, defaults and preview events handled on every page
        /// activation.
        /// </summary>
        public override IList PreparePageDialog(CyDialogPageArgs args)
        {
            args.PageDialog.Text = ResourceHelper.GetString("strMaterialDialogTitle");
            args.PageDialog.DataEventHandling = PageEventHandlingType.OnEveryPageActivation;
            args.PageDialog.DefaultsEventHandling = PageEventHandlingType.OnEveryPageActivation;
            args.PageDialog.PreviewEventHandling = PageEventHandlingType.OnEveryPageActivation;
            return base.PreparePageDialog(args);
        }

        /// <summary>
        /// The &amp;&amp; means the material is updated only after the base apply succeeds.
        /// </summary>
        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            return base.ApplyDataToObject(dataObjects, eventArgs) && UpdateAndWriteMaterial();
        }

        public override bool ApplyDataToObject(CyDialogData data, CyDialogChangeEventArgs eventArgs)
        {
            return base.ApplyDataToObject(data, eventArgs) && UpdateAndWriteMaterial();
        }

        /// <summary>
        /// Returns false when the data object or material is missing, and true without writing when
        /// there is no path. Otherwise it returns the result of WriteMaterial, or false if writing
        /// throws; the exception is logged.
        /// </summary>
        private bool UpdateAndWriteMaterial()
        {
            BaseMaterialData data = this.dataObjects.GetTypedObject(typeof(BaseMaterialData)) as BaseMaterialData;
            if (data == null || mMaterial == null)
                return false;
            data.CopyValuesTo(mMaterial);
            if (this.mFilePath == null || this.mFilePath.Length < 1)
                return true;
            bool res = false;
            try
            {
                res = SceneManager.WriteMaterial(mMaterial, mFilePath);
            }
            catch (Exception ex)
            {
                Logging.Log(this, "UpdateAndWriteMaterial", ex.ToString(), LoggingType.Error);
            }
            return res;
        }
    }
}
