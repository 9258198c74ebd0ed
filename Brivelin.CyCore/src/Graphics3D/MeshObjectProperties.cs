/*
 * Holds the editable and serialized settings of a mesh object: descriptive texts, target width,
 * depth and height, floor height, drop mode and geometry counts. Copies between instances go
 * through Copy, which the copy constructor, Clone and CopyValuesTo all use. GetObjectData writes
 * named entries and the serialization constructor reads them back. As a dialog data object it adds
 * a property page and drives a 3D preview: CreatePreviewObject puts a clone of the parent's
 * visualization node into the preview scene, and UpdatePreviewObject rescales that clone to the
 * entered dimensions. CalcDropHeight and CalcTranslateToFloor turn the drop mode into vertical
 * offsets.
 */
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.IO;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Brivelin.CyCore.Graphics3D
{
	[Serializable]
	public class MeshObjectProperties : BaseProperties, ICyDialogPageProvider, ICyDialogPreviewProvider
	{
		string article;

		string manufacturer;

		string web;

		string notes;

		string fileName;

		double depth;

		double height;

		double width;

		double heightFloor;

		DropMode dropMode;

		double installHeight;

		/// <summary>
		/// The count fields are not serialized; they start at zero after deserialization and are
		/// carried only by Copy.
		/// </summary>
		int areaCount;

		int pointCount;

		int materialCount;

		int textureCount;

		int subobjectCount;

		/// <summary>
		/// Copy hands this reference to the destination, so copies share one chunk list; it is not
		/// serialized.
		/// </summary>
		IFileChunkList objectInfo;

		bool bScaleDistorted;

		/// <summary>
		/// Neither the preview nor its node is serialized or copied by Copy.
		/// </summary>
		BrivelinPreview preview3D;

		ISceneNode previewNode;

		public string Article
		{
			get
			{
				return article;
			}
			set
			{
				article = value;
			}
		}

		public string Manufacturer
		{
			get
			{
				return manufacturer;
			}
			set
			{
				manufacturer = value;
			}
		}

		public string Internet
		{
			get
			{
				return web;
			}
			set
			{
				web = value;
			}
		}

		public string Info
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
			set
			{
				fileName = value;
			}
		}

		/// <summary>
		/// Depth pairs with boxSize.y, Width with boxSize.x and Height with boxSize.z, both in
		/// UpdateSize and in the preview scale factors.
		/// </summary>
		[AssignableProperty(typeof(ResourceHelper), "strMeshObjectDepth", AssignablePropertyType.Wide)]
		public double Depth
		{
			get
			{
				return depth;
			}
			set
			{
				depth = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strMeshObjectHeight", AssignablePropertyType.Wide)]
		public double Height
		{
			get
			{
				return height;
			}
			set
			{
				height = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strMeshObjectWidth", AssignablePropertyType.Wide)]
		public double Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		/// <summary>
		/// In FloorHeight drop mode this value is returned as the drop height unchanged.
		/// </summary>
		[AssignableProperty(typeof(ResourceHelper), "strMeshObjectHeightFloor", AssignablePropertyType.Wide)]
		public double HeightFloor
		{
			get
			{
				return heightFloor;
			}
			set
			{
				heightFloor = value;
			}
		}

		[AssignableProperty(typeof(ResourceHelper), "strMeshObjectDropMode", AssignablePropertyType.Wide)]
		public DropMode DropMode
		{
			get
			{
				return dropMode;
			}
			set
			{
				dropMode = value;
			}
		}

		public int SubobjectCount
		{
			get
			{
				return subobjectCount;
			}
			set
			{
				subobjectCount = value;
			}
		}

		public int MaterialCount
		{
			get
			{
				return materialCount;
			}
			set
			{
				materialCount = value;
			}
		}

		public int TextureCount
		{
			get
			{
				return textureCount;
			}
			set
			{
				textureCount = value;
			}
		}

		public int AreaCount
		{
			get
			{
				return areaCount;
			}
			set
			{
				areaCount = value;
			}
		}

		public int PointCount
		{
			get
			{
				return pointCount;
			}
			set
			{
				pointCount = value;
			}
		}

		public IFileChunkList ObjectInfo
		{
			get
			{
				return objectInfo;
			}
			set
			{
				objectInfo = value;
			}
		}

		public bool ScaleDistorted
		{
			get
			{
				return bScaleDistorted;
			}
			set
			{
				bScaleDistorted = value;
			}
		}

		public MeshObjectProperties()
			: base(typeof(BMeshObject), 0)
		{
		}

		public MeshObjectProperties(MeshObjectProperties source)
			: base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source", "Trying to initialize a 'MeshObjectProperties' object using a null reference.");
			}
			// Copy runs on the source and writes its fields into the new instance.
			source.Copy(this);
		}

		protected MeshObjectProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			article = (string)info.GetValue("Article", typeof(string));
			manufacturer = (string)info.GetValue("Manufacturer", typeof(string));
			web = (string)info.GetValue("Internet", typeof(string));
			notes = (string)info.GetValue("Info", typeof(string));
			fileName = (string)info.GetValue("FileName", typeof(string));
			depth = (double)info.GetValue("Depth", typeof(double));
			height = (double)info.GetValue("Height", typeof(double));
			width = (double)info.GetValue("Width", typeof(double));
			heightFloor = (double)info.GetValue("HeightFloor", typeof(double));
			dropMode = (DropMode)info.GetValue("DropMode", typeof(DropMode));
			// The counts are not in the stream, so they are reset here.
			areaCount = 0;
			pointCount = 0;
			materialCount = 0;
			textureCount = 0;
			subobjectCount = 0;
			// ScaleDistorted is located by enumerating the entries, so a stream without it still
			// loads, leaving the flag false, where GetBoolean on a missing name would throw.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			bScaleDistorted = false;
			while (enumerator.MoveNext())
			{
				if (string.Compare(enumerator.Name, "ScaleDistorted") == 0)
				{
					bScaleDistorted = info.GetBoolean("ScaleDistorted");
					break;
				}
			}
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself is a no-op.
			if (ReferenceEquals(destination, this))
			{
				return;
			}
			MeshObjectProperties meshObjectProperties = destination as MeshObjectProperties;
			if (meshObjectProperties == null)
			{
				throw new BaseArgumentException("Parameter 'destination' is not of type 'MeshObjectProperties'.");
			}
			Copy(meshObjectProperties);
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}
			MeshObjectPropertiesPage meshObjectPropertiesPage = new MeshObjectPropertiesPage();
			// The page edits this instance; a 32×32 list image is built only when the parent is a
			// BMeshObject.
			meshObjectPropertiesPage.SetDataReference(this);
			BMeshObject bMeshObject = base.Parent as BMeshObject;
			if (bMeshObject != null)
			{
				meshObjectPropertiesPage.ListImage = SceneManager.CreatePreviewForObject(bMeshObject.GetVisualizationObject(), 32, 32);
			}
			// The page nests under the given parent node if there is one, otherwise at the
			// container's top level; false is returned only for null args.
			if (args.ParentPageNode != null)
			{
				args.ParentPageNode.PageNodes.Add(meshObjectPropertiesPage);
			}
			else
			{
				args.PageContainer.PageNodes.Add(meshObjectPropertiesPage);
			}
			return true;
		}

		public BrivelinPreview Preview3D
		{
			get
			{
				return preview3D;
			}
			// The preview is passed on to each LightSourceProperties among DialogDataObjects so
			// they act on the same preview.
			set
			{
				preview3D = value;
				foreach (BaseProperties item in DialogDataObjects)
				{
					if (item is LightSourceProperties)
					{
						LightSourceProperties lightSourceProperties = item as LightSourceProperties;
						lightSourceProperties.Preview3D = value;
					}
				}
			}
		}

		public object PreviewObject => previewNode;

		public void CreatePreviewObject()
		{
			BMeshObject bMeshObject = base.Parent as BMeshObject;
			if (preview3D != null && bMeshObject != null)
			{
				// The preview scene receives a clone, and later transforms are set on this clone.
				previewNode = (ISceneNode)((ICloneable)bMeshObject.GetVisualizationObject()).Clone();
				previewNode.Selected = false;
				preview3D.Scene.AddObject(previewNode);
				preview3D.ShowAll();
				foreach (BaseProperties item in DialogDataObjects)
				{
					if (item is LightSourceProperties)
					{
						LightSourceProperties lightSourceProperties = item as LightSourceProperties;
						lightSourceProperties.PreviewNode = previewNode;
						lightSourceProperties.UpdatePreviewObject(null);
						// Once at least one light source property is present, the preview's
						// internal lights are switched off.
						preview3D.InternalLightsOn = false;
					}
				}
			}
		}

		public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
		{
			BMeshObject bMeshObject = base.Parent as BMeshObject;
			if (preview3D == null || bMeshObject == null)
			{
				return;
			}
			// The first update with no preview node creates it instead of transforming it.
			if (previewNode != null)
			{
				Vector3 vector = new Vector3();
				Vector3 transPart = new Vector3();
				Vector3 vector2 = new Vector3();
				Vector3 shearFactors = new Vector3();
				// The parent's matrix is split into parts; its translation and rotation are kept,
				// the scale is replaced below and the shear factors are not reused.
				Brivelin.CyMath.Matrix4.Decompose(bMeshObject.Transformation.Matrix, vector, transPart, vector2, shearFactors);
				// Each factor is entered size over box size, e.g. width 3.0 over boxSize.x 2.0
				// gives 1.5; a near-zero box extent gives 1.0 so there is no division by zero.
				vector.x = (Util.NearZero(bMeshObject.boxSize.x) ? 1.0 : (width / bMeshObject.boxSize.x));
				vector.y = (Util.NearZero(bMeshObject.boxSize.y) ? 1.0 : (depth / bMeshObject.boxSize.y));
				vector.z = (Util.NearZero(bMeshObject.boxSize.z) ? 1.0 : (height / bMeshObject.boxSize.z));
				// The transform is built as scale, then rotation, then move to the kept
				// translation.
				Transform3D transform3D = new Transform3D();
				transform3D.Scale(vector);
				transform3D.Rotate(vector2);
				transform3D.MoveTo(transPart);
				// The node's transform is reset before the new one is set.
				previewNode.TransformControl.Reset();
				previewNode.TransformControl.SetTransform(transform3D);
				((Control)preview3D).Refresh();
			}
			else
			{
				CreatePreviewObject();
			}
		}

		public override object Clone()
		{
			return new MeshObjectProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Article", article);
			info.AddValue("Manufacturer", manufacturer);
			info.AddValue("Internet", web);
			info.AddValue("Info", notes);
			info.AddValue("FileName", fileName);
			info.AddValue("Depth", depth);
			info.AddValue("Height", height);
			info.AddValue("Width", width);
			info.AddValue("HeightFloor", heightFloor);
			info.AddValue("DropMode", dropMode);
			// Counts, ObjectInfo and preview state are not written.
			info.AddValue("ScaleDistorted", bScaleDistorted);
		}

		/// <summary>
		/// Overwrites the entered dimensions with the parent's box size, which makes the preview
		/// scale 1.0 on each axis, then refreshes the dialog.
		/// </summary>
		internal void UpdateSize()
		{
			BMeshObject bMeshObject = base.Parent as BMeshObject;
			if (bMeshObject != null)
			{
				width = bMeshObject.boxSize.x;
				depth = bMeshObject.boxSize.y;
				height = bMeshObject.boxSize.z;
				FireUpdateDialog(null);
			}
		}

		/// <summary>
		/// Null foil or location yields 0. ToFloor returns the GetDropLevel difference at (x, y)
		/// between the false and true queries; Smart returns location.z minus the true level, e.g.
		/// z 2.5 and level 0.5 give 2.0.
		/// </summary>
		internal double CalcDropHeight(Vector3 location, BFoil pFoil)
		{
			if (pFoil == null || location == null)
			{
				return 0.0;
			}
			double bottomLevel = 0.0;
			double topLevel = 0.0;
			switch (dropMode)
			{
			case DropMode.ToFloor:
				bottomLevel = pFoil.GetDropLevel(location.x, location.y, true);
				topLevel = pFoil.GetDropLevel(location.x, location.y, false);
				break;
			case DropMode.Smart:
				bottomLevel = pFoil.GetDropLevel(location.x, location.y, true);
				topLevel = location.z;
				break;
			case DropMode.Absolute:
				return 0.0;
			case DropMode.FloorHeight:
				return heightFloor;
			}
			// A drop mode without its own case leaves both levels at zero and returns 0.
			return topLevel - bottomLevel;
		}

		/// <summary>
		/// The passed vector is changed in place and returned; null gives a new vector.
		/// </summary>
		internal Vector3 CalcTranslateToFloor(Vector3 location)
		{
			if (location == null)
			{
				return new Vector3();
			}
			// ToFloor raises z by half the height and other modes lower it, e.g. height 0.8 and z
			// 1.0 give 1.4 or 0.6.
			if (dropMode == DropMode.ToFloor)
			{
				location.z += 0.5 * height;
			}
			else
			{
				location.z -= 0.5 * height;
			}
			return location;
		}

		/// <summary>
		/// Copies every data field, including the base objectName, but not preview3D or
		/// previewNode.
		/// </summary>
		private void Copy(MeshObjectProperties destination)
		{
			destination.objectName = base.objectName;
			destination.article = article;
			destination.manufacturer = manufacturer;
			destination.web = web;
			destination.notes = notes;
			destination.fileName = fileName;
			destination.depth = depth;
			destination.height = height;
			destination.width = width;
			destination.heightFloor = heightFloor;
			destination.dropMode = dropMode;
			destination.areaCount = areaCount;
			destination.pointCount = pointCount;
			destination.materialCount = materialCount;
			destination.textureCount = textureCount;
			destination.subobjectCount = subobjectCount;
			destination.bScaleDistorted = bScaleDistorted;
			destination.objectInfo = objectInfo;
		}
	}
}
