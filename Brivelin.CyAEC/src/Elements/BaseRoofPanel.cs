using System;
using System.IO;
using System.Runtime.Serialization;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Elements.RoofPanels;
using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.IO;
using SerializationUtil = Brivelin.PrilaZo.Serialization.Util;

namespace Brivelin.CyAEC.Elements
{
	/// <summary>
	/// A panel laid on a roof surface (a solar panel): it stands on a roof crease, which places it
	/// on its surface. Like an opening it has a width (along the eaves) and a height (up the
	/// slope), turned into the surface by RefNormalRotationZ and RefNormalRotationXY; unlike one it
	/// cuts nothing.
	/// </summary>
	[Serializable]
	public abstract class BaseRoofPanel : BaseOpening, IRoofElement
	{
		[NonSerialized]
		private RoofCrease parentRoofCrease;
		[NonSerialized]
		private bool autoValidateRoofCrease = true;

		protected BaseRoofPanel(Document doc, Vector3 insertionPoint, System.Collections.IEnumerable properties, bool cloneProperties)
			: base(doc, null, null, insertionPoint, properties, cloneProperties)
		{
			// Drawn over its roof in a plan, and found before it under the cursor (as a dormer).
			drawingPriority = AECManager.wallDrawingPriority + 2;
		}

		protected BaseRoofPanel(BaseRoofPanel source)
			: base(source)
		{
			parentRoofCrease = source.parentRoofCrease;
			autoValidateRoofCrease = source.autoValidateRoofCrease;
		}

		protected BaseRoofPanel(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The roof crease the panel stands on, or null while it follows the cursor.
		/// </summary>
		public RoofCrease ParentRoofCrease
		{
			get { return parentRoofCrease; }
		}

		public void SetParentRoofCrease(RoofCrease crease)
		{
			parentRoofCrease = crease;
		}

		/// <summary>
		/// False for a panel that follows the cursor: it is not checked against a roof, having
		/// none yet.
		/// </summary>
		public bool AutoValidateRoofCrease
		{
			get { return autoValidateRoofCrease; }
			set { autoValidateRoofCrease = value; }
		}

		/// <summary>
		/// A panel lies on the roof: it shows in no wall's plan outline.
		/// </summary>
		public override bool CutsPlan
		{
			get { return false; }
		}

		/// <summary>
		/// The rotation that lays the panel's own x/z plane into its roof surface: about x by
		/// RefNormalRotationXY, then about z by RefNormalRotationZ.
		/// </summary>
		public Matrix4 RefNormalRotationMatrix
		{
			get
			{
				Transform3D rotation = new Transform3D();
				rotation.RotateX(RefNormalRotationXY);
				rotation.RotateZ(RefNormalRotationZ);
				return rotation.Matrix;
			}
		}

		/// <summary>
		/// The panel was hung under another parent (its roof was rebuilt): its solid follows.
		/// </summary>
		public virtual void OnParentChanged()
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// The roof was computed again: the solid follows its surfaces.
		/// </summary>
		public virtual void OnParentRebuilt()
		{
			ConstructSolidGeometry();
		}

		/// <summary>
		/// A panel deleted by hand leaves its roof and crease (the roof's next rebuild drew it
		/// again); one that leaves the document with its roof's tree (reactive) stays in it.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			base.UpdateModified(eventArgs);
			AECRoofElement roof = Parent as AECRoofElement;
			if (roof == null || eventArgs.Reactive || eventArgs.Description != BaseObjectEventDescription.ObjectDocRemoved)
				return;
			roof.RemoveChildElement(this, false);
			if (parentRoofCrease != null)
				parentRoofCrease.RoofPanels.Remove(this);
		}

		/// <summary>
		/// The roof panel chunk of a panel's model (what the model file tells of the panel), or
		/// null when the model has none.
		/// </summary>
		public static BaseRoofPanelContour ReadRoofPanelChunkFromSceneNode(ISceneNode sceneNode)
		{
			if (sceneNode == null || sceneNode.NonVisualChunks == null)
				return null;
			foreach (FileChunk fc in sceneNode.NonVisualChunks)
			{
				if (fc.ChunkID != BrivelinChunkIDs.CYG_CHUNK_ID_ROOF_PANEL)
					continue;
				try
				{
					BinaryReader br = fc.OpenRead();
					int length = br.ReadInt32();
					MemoryStream ms = new MemoryStream(br.ReadBytes(length));
					BaseRoofPanelContour contour = SerializationUtil.DefaultFormatter.Deserialize(ms) as BaseRoofPanelContour;
					ms.Close();
					fc.Close();
					return contour;
				}
				catch (Exception ex)
				{
					Logging.Log(null, "ReadRoofPanelChunkFromSceneNode", ex.ToString(), LoggingType.Error);
				}
			}
			return null;
		}
	}
}
