namespace Brivelin.PlugIns.SurfaceEditor {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.Serialization;
	using System.Collections.Generic;

	using Brivelin.PrilaZo;
	using Brivelin.PrilaZo.Attributes;
	using Brivelin.CyCore;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Drawing;

	using Brivelin.CyAEC;
	using Brivelin.CyAEC.Materials;
	using Brivelin.CyAEC.Elements;
	using Brivelin.PrilaZo.Configuration;
	using Brivelin.CyAEC.Elements.Wall;

	#region Surface properties
	/// <summary>
	/// This class contains data members describing the settings for creating components.
	/// </summary>
	[Serializable]
	public class SurfaceProperties : AECProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider {
		#region Constructors
		/// <summary>
		/// The copy reuses the transform object already in its field, and CopyCtorCopyMembers
		/// overwrites its values, so the list entry shares state with m_texTrafo.
		/// </summary>
		internal SurfaceProperties(SurfaceProperties original) : base(original)
		{
			CopyCtorCopyMembers(original, this);
			m_texTrafoList.Add(m_texTrafo);
		}

		public SurfaceProperties() : base(typeof(BaseSurface), 0)
		{
			// CreateDefaultMaterials sets m_texTrafo and adds it to the list, so this call must
			// come before any code that reads the texture transform.
			CreateDefaultMaterials();
			m_dimensions	= new Vector3(0, 0, 0.1);
			// A new instance starts with no contours, so MainContour throws until a contour is
			// added.
			m_contours		= new List<SurfaceContour>();
		}
		#endregion

		#region Serialization
		protected SurfaceProperties(SerializationInfo info, StreamingContext context) : base(info, context) {
			m_dimensions	= (Vector3)info.GetValue("Dimensions", typeof(Vector3));
			m_texTrafo		= (Transform3D)info.GetValue("TexTransform", typeof(Transform3D));
			m_texTrafoList.Add(m_texTrafo);

			// Offset and line properties are read together; if either is missing, offset falls
			// back to 0 and line properties keep their field default.
			try {
				m_offset = info.GetDouble("Offset");
				m_lineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			} catch {
				m_offset = 0;
			}

			// When no contours are stored, a single contour with an empty id takes their place, so
			// MainContour still has an element.
			try { 
				m_contours = (List<SurfaceContour>)info.GetValue("Contours", typeof(List<SurfaceContour>));
			} catch {
				m_contours = new List<SurfaceContour>();
				m_contours.Add(new SurfaceContour(Guid.Empty));
			}
		}
		#endregion
		
		#region Overrides
		/// <summary>
		/// The base values are copied before the surface members, so the surface members are set
		/// last.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination) {
			if(Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if(Object.ReferenceEquals(destination, this))
				return;

			// The direct cast throws for a foreign type before the null check is reached.
			SurfaceProperties dest = (SurfaceProperties)destination;					// always use throwing cast here
			if (dest == null)
				throw new BaseArgumentException("Parameter has not type 'SurfaceProperties'.", "destination");		// use cast-operator to generate error message

			base.CopyValuesTo(dest);
			CopyCtorCopyMembers(this, dest);
		}

		public override object Clone() {
			return new SurfaceProperties(this);
		}

		/// <summary>
		/// Creates default AEC materials.
		/// </summary>
		public override void CreateDefaultMaterials()
		{
			// Materials and transforms are cleared together because the transform list is rebuilt
			// below for the new material.
			if (base.materials.Count > 0) {
				base.materials.DisposeVisuMaterials();
				base.materials.Clear();
				m_texTrafoList.Clear();
			}

			// When the material cannot be created, the transform stays at identity and the
			// material list stays empty.
			AECMaterial mat = AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatSurface"), false, true);
			m_texTrafo = new Transform3D();

			if (mat != null) {
				base.materials.Add(mat);
				mat.LoadVisuMaterial();
				// Scaling by the inverse of the physical texture size maps one texture repeat onto
				// that size; for a 2 by 0.5 texture the scale is 0.5 by 2. A zero size would
				// divide by zero, so scaling is then skipped.
				if (mat.VisuMaterial != null && mat.VisuMaterial.BaseTexture != null)
					if (mat.VisuMaterial.BaseTexture.PhysicalWidth != 0 && mat.VisuMaterial.BaseTexture.PhysicalHeight != 0)
						m_texTrafo.Scale(1 / mat.VisuMaterial.BaseTexture.PhysicalWidth,
							1 / mat.VisuMaterial.BaseTexture.PhysicalHeight);
			}
			// The transform is added in every case, so the list holds exactly one entry after this
			// call.
			m_texTrafoList.Add(m_texTrafo);
		}

		/// <summary>
		/// Gets the highest order associativity transformation list of the user data.
		/// </summary>
		/// <value>
		/// The texture transformation list.
		/// </value>
		public override Transform3DList TextureTransformList { get { return m_texTrafoList; }}
		#endregion

		#region Contour-Stuff
		/// <summary>
		/// Gets or sets the thickness of the surface element.
		/// </summary>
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
		/// The width.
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
		/// The height.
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
		/// Gets or sets the offset to the wall, if surface is within a wall.
		/// </summary>
		/// <value>
		/// The offset of the surface element.
		/// </value>
		public double Offset { 
			get { 
				return m_offset; 
			}
			set { 
				m_offset = value; 
			}
		}

		/// <summary>
		/// Gets the surface material.
		/// </summary>
		/// <value>
		/// The material.
		/// </value>
		public IAECMaterial Material {
			get {
				if (base.materials.Count > 0)
					return base.materials[0];
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the list with the surfaces contours.
		/// The first contour is the main contour.
		/// </summary>
		public List<SurfaceContour> Contours { 
			get {
				return m_contours;
			}
			set {
				m_contours = value;
			}
		}

		/// <summary>
		/// Gets the main contour of the surface element.
		/// </summary>
		public SurfaceContour MainContour { 
			get {
				// Throws when the contour list is empty; callers rely on a main contour being
				// present.
				return m_contours[0];
			}
		}

		[AssignableProperty(typeof(Brivelin.CyAEC.ResourceHelper), "strContourLineProps", AssignablePropertyType.ExcludeReferencedProperties)]
		public LineProperties LineProps {
			get {
				return m_lineProps;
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
			element.SetDataReference(this);

			element.ListImage = ResourceHelper.LoadBitmap("imgSurface32");
			
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(element);
			else
				args.PageContainer.PageNodes.Add(element);
			return true;
		}
		#endregion

		#region Serialization
		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Dimensions", this.m_dimensions);
			info.AddValue("TexTransform", this.m_texTrafo);
			info.AddValue("Contours", this.m_contours);
			info.AddValue("Offset", m_offset);
			info.AddValue("LineProps", this.m_lineProps);
		}
		#endregion

		#region Private methods
		private void CopyCtorCopyMembers(SurfaceProperties original, SurfaceProperties duplicate) {
			duplicate.m_dimensions = new Vector3(original.m_dimensions.x, original.m_dimensions.y, original.m_dimensions.z);
			duplicate.m_offset = original.m_offset;
			// Each contour is rebuilt through its copy constructor, so the copy does not share the
			// original's list or contour objects.
			duplicate.m_contours = new List<SurfaceContour>();
			foreach (SurfaceContour contour in original.m_contours) {
				duplicate.m_contours.Add(new SurfaceContour(contour));
			}
			// Values are copied into the destination's existing objects, so the transform stays
			// the same object as its list entry.
			original.m_texTrafo.CopyValuesTo(duplicate.m_texTrafo);
			original.m_lineProps.CopyValuesTo(duplicate.m_lineProps);
		}

		/// <summary>
		/// With no configuration category, materials are reset to the built-in default and false
		/// tells the caller nothing was read.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null) {
				CreateDefaultMaterials();
				return false;
			}

			CyConfigOption option;

			option = category.Options["Thickness"];
			if (option != null && option.Value != null)
				m_dimensions.z = (double)option.Value;

			option = category.Options["Offset"];
			if (option != null && option.Value != null)
				m_offset = (double)option.Value;

			// A missing transform setting resets the texture transform to identity, dropping any
			// texture scaling derived from the material.
			option = category.Options["TexTransform"];
			if (option != null && option.Value != null) {
				Matrix4 mat = (Matrix4)option.Value;
				m_texTrafo.Matrix = mat;
			} else
				m_texTrafo.Matrix = Matrix4.identityMatrix;

			// A stored user material is preferred; the database default is used only when none was
			// saved under this type description.
			if (materials.Count == 0) {
				AECMaterial mat = AECManager.UserMaterials[this.UniqueTypeDescription, 0, 0];
				if (mat == null)
					mat = AECManager.MaterialDatabase.CreateMaterial(AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatSurface"), false, true);
				materials.Add(mat);
			}

			return true;
		}

		/// <summary>
		/// Options are created if missing, because the indexer is called with true.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category == null)
				return false;
			CyConfigOption option;

			option = category.Options["Thickness", true];
			if (option != null)
				option.Value = m_dimensions.z;

			option = category.Options["Offset", true];
			if (option != null)
				option.Value = m_offset;

			option = category.Options["TexTransform", true];
			if (option != null)
				option.Value = this.m_texTrafo.Matrix;

			// Assumes at least one material; an empty list throws here before the configuration is
			// saved.
			AECManager.UserMaterials.Add(new AECMaterialContainerElement(this.UniqueTypeDescription, 0, 0, materials[0]));
			AECManager.UserMaterials.Write();

			// The result reports only whether the configuration was saved; the user material file
			// has already been written.
			return category.Configuration.PersistChanges();
		}
		#endregion
		#region Private variables
		/// <summary>
		/// Contains the dimensions of the surface element.
		/// x: Width, y: Height, z: Thickness.
		/// </summary>
		Vector3		m_dimensions;
		/// <summary>
		/// Contains the contour list.
		/// </summary>
		List<SurfaceContour> m_contours;

		double m_offset = 0;

		Transform3D			m_texTrafo = new Transform3D();
		readonly Transform3DList	m_texTrafoList = new Transform3DList(1);

		readonly LineProperties		m_lineProps = new LineProperties();
		#endregion
	}
	#endregion
}
