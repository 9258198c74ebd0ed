namespace Brivelin.PlugIns.SurfaceEditor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.Serialization;

	using Brivelin.PrilaZo;
	using Brivelin.CyCore;
	using Brivelin.CyMath;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyAEC;
	using Brivelin.CyAEC.Materials;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyAEC.Elements;

	#region Surface element properties
	/// <summary>
	/// This class contains data members describing the settings for creating components.
	/// </summary>
	[Serializable]
	public class SurfaceElementsProperties : AECProperties, ICyDialogPageProvider {
		#region Constructors
		/// <summary>
		/// Copies dimensions, the texture transform, rabbet and the sub-element flag.
		/// </summary>
		internal SurfaceElementsProperties(SurfaceElementsProperties original) : base(original)
		{
			CopyCtorCopyMembers(original, this);
		}

		/// <summary>
		/// The texture transform list must hold m_texTrafo before materials are created, so a new
		/// instance always has exactly one transform in the list.
		/// </summary>
		public SurfaceElementsProperties() : base(typeof(BaseSurface), 0)
		{
			m_texTrafo = new Transform3D();
			m_texTrafoList.Add(m_texTrafo);
			CreateDefaultMaterials();
			m_dimensions = new Vector3(0, 0, 0.1);
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Rabbet is not read back, so a deserialized instance always has a rabbet of 0.
		/// </summary>
		protected SurfaceElementsProperties(SerializationInfo info, StreamingContext context) : base(info, context) {
			m_dimensions = (Vector3)info.GetValue("Dimensions", typeof(Vector3));
			m_createSubElements = (bool)info.GetValue("CreateSubElements", typeof(bool));
			m_texTrafo = (Transform3D)info.GetValue("TexTransform", typeof(Transform3D));
			// The list is rebuilt from the single stored transform, because the list itself is
			// never written.
			m_texTrafoList.Add(m_texTrafo);
		}
		#endregion
		
		#region Overrides
		public override void CopyValuesTo(CyDialogData destination) {
			if(Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if(Object.ReferenceEquals(destination, this))
				return;

			// The direct cast throws InvalidCastException for a foreign type, so the null check
			// below is reached only if the cast yields null.
			SurfaceElementsProperties dest = (SurfaceElementsProperties)destination;					// always use throwing cast here
			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'SurfaceElementsProperties'.", "destination");		// use cast-operator to generate error message

			// Base values are copied first, then the dimensions, rabbet, sub-element flag and
			// texture transform are copied over them.
			base.CopyValuesTo(dest);
			CopyCtorCopyMembers(this, dest);
		}

		public override object Clone() {
			return new SurfaceElementsProperties(this);
		}

		/// <summary>
		/// Creates default AEC materials.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			// Existing visual materials are disposed before clearing so that repeated calls do not
			// keep them alive.
			if (base.materials.Count > 0) {
				base.materials.DisposeVisuMaterials();
				base.materials.Clear();
			}

			// Materials are looked up under stair names; when a lookup yields null that slot is
			// skipped, so the list may hold zero, one or two entries.
			AECMaterial stepMat		= AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatStairSteps"),false, true);
			AECMaterial panelMat	= AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatStairFlightpanel"), false, true);

			if (stepMat != null)
				base.materials.Add(stepMat);
			if (panelMat != null)
				base.materials.Add(panelMat);
		}

		/// <summary>
		/// Gets the highest order associativity transformation list of the user data.
		/// </summary>
		/// <value>
		/// The texture transformation list.
		/// </value>
		public override Transform3DList TextureTransformList { get { return m_texTrafoList; }}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the thickness of the surface element.
		/// </summary>
		/// <value>
		/// The thickness of the surface element.
		/// </value>
		public double Thickness { 
			get { 
				return m_dimensions.z; 
			}
			set { 
				m_dimensions.z = value; 
			}
		}

		/// <summary>
		/// Gets or sets the width of the surface element.
		/// </summary>
		/// <value>
		/// The width of the surface element.
		/// </value>
		public double Width { 
			get { 
				return m_dimensions.x; 
			}
			set { 
				m_dimensions.x = value; 
			}
		}

		/// <summary>
		/// Gets or sets the height of the surface element.
		/// </summary>
		/// <value>
		/// The height of the surface element.
		/// </value>
		public double Height { 
			get { 
				return m_dimensions.y; 
			}
			set { 
				m_dimensions.y = value; 
			}
		}

		/// <summary>
		/// Gets the material of the surface element.
		/// </summary>
		/// <value>
		/// The material of the surface element.
		/// </value>
		public IAECMaterial Material {
			get {
				// Returns null when the material list is empty, for example when no default
				// material could be created.
				if (base.materials.Count > 0)
					return base.materials[0];
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the rabbet depth of the surface element.
		/// </summary>
		/// <value>
		/// The rabbet depth of the surface element.
		/// </value>
		public double Rabbet { 
			get { 
				return m_rabbet; 
			}
			set { 
				m_rabbet = value; 
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether sub elements should be used.
		/// </summary>
		/// <value>
		///   <c>true</c> if [create sub elements]; otherwise, <c>false</c>.
		/// </value>
		public bool CreateSubElements { 
			get { 
				return m_createSubElements; 
			}
			set {  
				m_createSubElements = value; 
			}
		}
		
		/// <summary>
		/// Gets the dimensions of the surface element.
		/// </summary>
		/// <value>
		/// The dimensions.
		/// </value>
		public Vector3 Dimensions {
			get {
				return m_dimensions;
			}
			set {
				m_dimensions = value;
			}
		}
		#endregion

		#region ICyDialogPageProvider members

		/// <summary>
		/// Adds dialog pages.
		/// </summary>
		/// <param name="args">CyDialogPageProviderArgs class instance, containing values for creating and managing dialog pages.</param>
		/// <returns>
		/// Returns <c>true</c>, if args was valid and pages were created; <c>false</c>, otherwise.
		/// </returns>
		public bool AddDialogPages(CyDialogPageArgs args) {
			if (args == null)
				return false;

			SurfacePropertiesPage element = new SurfacePropertiesPage();
			// The page title comes from ObjectName; the other surface class does not set it.
			element.Text = ObjectName;
			element.SetDataReference(this);
			element.ListImage = ResourceHelper.LoadBitmap("imgSurface32");

			// With no parent node the page is added at the container's top level.
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(element);
			else
				args.PageContainer.PageNodes.Add(element);
			return true;
		}
		#endregion

		#region Private methods
		private void CopyCtorCopyMembers(SurfaceElementsProperties original, SurfaceElementsProperties duplicate) {
			// A new vector is built so that later edits to the copy's dimensions do not reach the
			// original.
			duplicate.m_dimensions = new Vector3(original.m_dimensions.x, original.m_dimensions.y, original.m_dimensions.z);
			duplicate.m_rabbet = original.m_rabbet;
			duplicate.m_createSubElements = original.m_createSubElements;

			// The list is emptied rather than appended to, so it keeps holding only the one
			// current transform.
			if (duplicate.m_texTrafoList == null)
				duplicate.m_texTrafoList = new Transform3DList();
			else
				duplicate.m_texTrafoList.Clear();

			// The transform is cloned and then registered in the copy's list, keeping m_texTrafo
			// and the list entry the same object.
			duplicate.m_texTrafo = new Transform3D(original.m_texTrafo);
			duplicate.TextureTransformList.Add(duplicate.m_texTrafo);
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Only dimensions, texture transform and the sub-element flag are written; rabbet is left
		/// out.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Dimensions",				this.m_dimensions);
			info.AddValue("TexTransform",			this.m_texTrafo);
			info.AddValue("CreateSubElements",		this.m_createSubElements);
		}
		#endregion

		#region Private variables
		/// <summary>
		/// Contains the dimensions of the surface element.
		/// x: Width, y: Height, z: Thickness.
		/// </summary>
		Vector3			m_dimensions;
		Transform3DList	m_texTrafoList = new Transform3DList(1);
		Transform3D		m_texTrafo;
		bool			m_createSubElements = false;
		double			m_rabbet = 0;
		#endregion
	}
	#endregion
}
