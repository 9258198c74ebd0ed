using System;
using Brivelin.CyCore;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyAEC.Elements.RoofPanels
{
	/// <summary>
	/// Size, model file and laying of a panel on a roof (a solar panel): width along the eaves,
	/// height up the slope, depth off the surface.
	/// </summary>
	[Serializable]
	public abstract class BaseRoofPanelProperties : OpeningDimensionProperties, ICyDialogPageProvider
	{
		/// <summary>
		/// Where the panel lies: on the roof's top (its cladding, ParentRoof) or on the roof
		/// surface itself.
		/// </summary>
		public enum RoofPanelPositionType
		{
			ParentRoof,
			Surface
		}

		/// <summary>
		/// A generator panel (photovoltaics, with a peak power) or a collector (solar heat).
		/// </summary>
		public enum RoofPanelType
		{
			Generator,
			Collector
		}

		private double depth = 0.04;
		private double depthOffset;
		private string objectFile = string.Empty;
		private RoofPanelPositionType positionType = RoofPanelPositionType.ParentRoof;
		private RoofPanelType panelType = RoofPanelType.Generator;
		private double peakPower;
		private bool isExternalOffset;
		private Vector3 objectSize;
		[NonSerialized]
		private Brivelin.CyVisu.Files.CygFileInfo fileInfo;
		[NonSerialized]
		private Brivelin.PrilaZo.IO.FileChunk pdfChunk;

		protected BaseRoofPanelProperties(Type baseObjectType, int subType)
			: base(baseObjectType, subType, 1.0, 1.0, 0.0)
		{
		}

		protected BaseRoofPanelProperties(BaseRoofPanelProperties source)
			: base(source)
		{
			source.CopyPanelValuesTo(this);
		}

		protected BaseRoofPanelProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			depth = info.GetDouble("Depth");
			depthOffset = info.GetDouble("DepthOffset");
			objectFile = info.GetString("ObjectFile");
			positionType = (RoofPanelPositionType)info.GetInt32("PositionType");
			panelType = (RoofPanelType)info.GetInt32("PanelType");
			peakPower = info.GetDouble("PeakPower");
			isExternalOffset = info.GetBoolean("IsExternalOffset");
			objectSize = (Vector3)info.GetValue("ObjectSize", typeof(Vector3));
		}

		public double Depth
		{
			get { return depth; }
			set { depth = value; }
		}

		/// <summary>
		/// Distance of the panel's back from the surface it lies on.
		/// </summary>
		public double DepthOffset
		{
			get { return depthOffset; }
			set { depthOffset = value; }
		}

		/// <summary>
		/// The 3D object file the panel is shown with, or empty.
		/// </summary>
		public string ObjectFile
		{
			get { return objectFile; }
			set { objectFile = value ?? string.Empty; }
		}

		public RoofPanelPositionType PositionType
		{
			get { return positionType; }
			set { positionType = value; }
		}

		public RoofPanelType PanelType
		{
			get { return panelType; }
			set { panelType = value; }
		}

		public double PeakPower
		{
			get { return peakPower; }
			set { peakPower = value; }
		}

		/// <summary>
		/// True when the depth offset is given by the panel's model (not editable on the page).
		/// </summary>
		public bool IsExternalOffset
		{
			get { return isExternalOffset; }
			set { isExternalOffset = value; }
		}

		/// <summary>
		/// The extents of the panel's model file (x width, y height, z depth), or null.
		/// </summary>
		public Vector3 ObjectSize
		{
			get { return objectSize; }
		}

		/// <summary>
		/// The product and company of the panel's model (its info chunk), or null.
		/// </summary>
		public Brivelin.CyVisu.Files.CygFileInfo FileInfo
		{
			get { return fileInfo; }
		}

		/// <summary>
		/// The data sheet of the panel's model (its PDF chunk), or null.
		/// </summary>
		public Brivelin.PrilaZo.IO.FileChunk PdfChunk
		{
			get { return pdfChunk; }
		}

		/// <summary>
		/// Takes what the loaded model of the object file tells of the panel: its extents, its
		/// product and company (info chunk) and its data sheet (PDF chunk).
		/// </summary>
		public void UpdateObjectFileInfoFromSceneNode(ISceneNode sceneNode)
		{
			if (sceneNode == null)
				return;
			Vector3 extends = sceneNode.GetWorldExtends();
			objectSize = extends == null ? null : new Vector3(extends);
			fileInfo = null;
			pdfChunk = null;
			if (sceneNode.NonVisualChunks == null)
				return;
			foreach (Brivelin.PrilaZo.IO.FileChunk chunk in sceneNode.NonVisualChunks)
			{
				if (chunk.ChunkID == Brivelin.PrilaZo.IO.BrivelinChunkIDs.CYG_CHUNK_ID_PDF)
					pdfChunk = chunk;
				else if (chunk.ChunkID == Brivelin.PrilaZo.IO.BrivelinChunkIDs.CYG_CHUNK_ID_INFO)
					fileInfo = Brivelin.CyVisu.Files.CygFile.DecodeInfoChunk(chunk);
			}
		}

		private void CopyPanelValuesTo(BaseRoofPanelProperties dest)
		{
			dest.depth = depth;
			dest.depthOffset = depthOffset;
			dest.objectFile = objectFile;
			dest.positionType = positionType;
			dest.panelType = panelType;
			dest.peakPower = peakPower;
			dest.isExternalOffset = isExternalOffset;
			dest.objectSize = objectSize == null ? null : new Vector3(objectSize);
			dest.fileInfo = fileInfo;
			dest.pdfChunk = pdfChunk;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			base.CopyValuesTo(destination);
			BaseRoofPanelProperties props = destination as BaseRoofPanelProperties;
			if (props != null)
				CopyPanelValuesTo(props);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Depth", depth);
			info.AddValue("DepthOffset", depthOffset);
			info.AddValue("ObjectFile", objectFile);
			info.AddValue("PositionType", (int)positionType);
			info.AddValue("PanelType", (int)panelType);
			info.AddValue("PeakPower", peakPower);
			info.AddValue("IsExternalOffset", isExternalOffset);
			info.AddValue("ObjectSize", objectSize);
		}
	}
}
