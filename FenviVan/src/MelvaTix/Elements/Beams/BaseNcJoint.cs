/*
 * Abstract base for document elements that hold NC joint properties. It keeps the element's
 * visualization materials in step with the materials of its AECProperties, and rebuilds the solid
 * geometry and view representation when dialog data is applied, when references are rebuilt, or
 * when a steel girder reports a name or transform change. The joint's NcNode (Bough) lives in its
 * BaseNcJointProperties, and jointed elements are found through the referenced guids.
 * ConstructSolidGeometry is empty at this level, so the geometry comes from derived classes. Most
 * methods log the exception's stack trace instead of rethrowing it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CySolid;
using Brivelin.CySolid.Collections;
using Brivelin.PrilaZo;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;

namespace FenviVan.MelvaTix.Elements.Beams
{
	[Serializable]
    public abstract class BaseNcJoint : AECElement, ISerializable
	{
		#region Constructors and destructors

		/// <summary>
		/// With null properties nothing is added. Otherwise the properties are added, their
		/// visualization materials are cloned on request, and they are registered in
		/// visualizationMaterials. When that list exists but is still empty, each material's visu
		/// index is reset first so UpdateVisuMaterials assigns indices against an empty list. Each
		/// material must be an AECMaterial, or the cast throws.
		/// </summary>
		public BaseNcJoint(Document doc, AECProperties properties, bool cloneVisuMat) : base(doc)
		{
            if (properties != null)
            {
				objectProps.Add(properties);
				if (cloneVisuMat)
					properties.Materials.CloneOrInstantiateVisuMaterials();
				if (visualizationMaterials != null && visualizationMaterials.Count < 1)
				{
					foreach (IAECMaterial mat in properties.Materials)
					{
						AECMaterial aMat = (AECMaterial)mat;
						aMat.ResetVisuMaterialIndex();
					}
				}
				properties.Materials.UpdateVisuMaterials(visualizationMaterials);
			}
		}
		public BaseNcJoint(BaseNcJoint src)
			: base(src)
		{
		}
		public BaseNcJoint(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}
		#endregion

		#region Overwrites

		/// <summary>
		/// Visualization materials are refreshed before any rebuild. Null event args, or args with
		/// no inner args, get a full rebuild of geometry and visualization object. GeometryChanged
		/// does the same. MaterialsChanged only recolours the existing scene nodes. Any other
		/// reason stops after the material refresh.
		/// </summary>
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			base.OnAppliedData(eventArgs);
			AECProperties lAECProps = this.GetAECProperties;
			if (lAECProps != null)
				lAECProps.Materials.UpdateVisuMaterials(this.visualizationMaterials);
            if (eventArgs == null || eventArgs.EventArgs == null)
            {
                ConstructSolidGeometry();
                visualizationObject = CreateVisualizationObject();
                return;
            }

			switch (eventArgs.EventArgs.Reason)
			{
				case DialogChangeReason.GeometryChanged:
                    ConstructSolidGeometry();
					visualizationObject = CreateVisualizationObject();
					break;
				case DialogChangeReason.MaterialsChanged:
					// no geometry changes need to be made because material handling is much
					// faster in visualization.
					this.UpdateVisuMaterialProperties();
					break;
			}
		}

		public override void OnReconstructReferences()
		{
			try
			{
				base.OnReconstructReferences();
				AECProperties lAECProps = this.GetAECProperties;
				if (lAECProps != null)
					lAECProps.Materials.UpdateVisuMaterials(this.visualizationMaterials);
                // InsertBough returns the node now placed under the new tree's root, and that node
                // replaces Bough in the joint properties.
                if (Bough != null)
                {
                    NcTree aTree = new NcTree();
                    Bough = aTree.Root.InsertBough(Bough);
                }
            }
			catch (System.Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}

		public override void OnReconstructSolidGeometry()
		{
			base.OnReconstructSolidGeometry();
			ConstructSolidGeometry();
		}
		public override bool IsMutableBy(Modifications modification)
		{
			// Only modifications that include the Transform flag may change this element.
			if (FlagSet.AnyFlagsSet(modification, Modifications.Transform))
				return true;


			return false;
		}

		/// <summary>
		/// Hook for derived joints. Returning true makes OnBaseObjectNotification remove the
		/// element from the views and insert it again.
		/// </summary>
		public virtual bool OnClipElement(AECElement element)
		{
			return false;
		}
		public override void Insert2DRep(Brivelin.CyCore.ViewMan2D viewMan)
		{
			try
			{
				// Without solids nothing is drawn, not even the base representation.
				if (solids == null)
					return;
				if (solids.Count < 1)
					return;
				if (viewMan is ViewManTopView)
				{
					foreach (Solid solid in solids)
					{
						// In the top view each solid's face polygons are inserted one by one.
						// Polygons with no contours are skipped.
						Poly3ExList polys = solid.FacesPolys();
						foreach (Poly3Ex poly in polys)
						{
							if (poly.Contours.Count < 1)
								continue;
							viewMan.InsertPoly3Ex(this, poly, new LineProperties(), new FillProperties(),
								(V2DObjectBehaviorFlags.CanBreakLines | V2DObjectBehaviorFlags.CanJoinLines | V2DObjectBehaviorFlags.CanSnapLine));
						}
					}
				}
				else
					base.Insert2DRep(viewMan);
				return;
			}
			catch (Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}


		public override void Insert3DRep(ViewMan3D viewMan)
		{
			try
			{
                // Same guard as the 2D case: an element without solids is not inserted into 3D
                // views.
                if (solids == null)
                    return;
                if (solids.Count < 1)
                    return;
				base.Insert3DRep(viewMan);
			}
			catch (Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}
		protected override void OnBaseObjectNotification(BaseObjectEventArgs eventArgs)
		{
			base.OnBaseObjectNotification(eventArgs);
			// Only notifications from a BaseSteelGirder with NameChanged or TransformChanged are
			// handled. The joint rebuilds its geometry first, so clipping works against the new
			// shape. Each jointed element is then passed to OnClipElement; one that is not a
			// BaseSteelGirder reaches the hook as null. The joint itself is re-inserted last.
			BaseSteelGirder lBase = eventArgs.Sender as BaseSteelGirder;
			if (lBase != null)
			{
				switch (eventArgs.Description)
				{
					case BaseObjectEventDescription.NameChanged:
					case BaseObjectEventDescription.TransformChanged:
						{
							ConstructSolidGeometry();
							List<AECElement> lElems = GetJointedElements();
							foreach (AECElement aecElement in lElems)
							{
								if (OnClipElement(aecElement as BaseSteelGirder))
								{
									Document.ViewManRemove(aecElement, true);
									Document.ViewManInsert(aecElement, true);
								}
							}
							Document.ViewManRemove(this, true);
							Document.ViewManInsert(this, true);
						}
						break;
				}
			}
		}
        public void CreateBaseNcJointViewObject()
        {
            try
            {
                // The element is removed from the views before the rebuild and inserted again
                // afterwards, so the views pick up the new solids.
                Document.ViewManRemove(this, true);
                ConstructSolidGeometry();
                Document.ViewManInsert(this, true);
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
            }
        }
        public void CallUpdateModifiedObjectChanged()
        {
            // Sends a NameChanged event with this joint as sender through UpdateModified.
            UpdateModified(new BaseObjectEventArgs(this, BaseObjectEventDescription.NameChanged, null));
        }
		/// <summary>
		/// None of the listed descriptions triggers any action here. Every call still ends in
		/// base.UpdateModified, and a failure in the sender check is logged first.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
			try
			{
				if (eventArgs.Sender is BaseNcJoint)
				{
					switch (eventArgs.Description)
					{
						case BaseObjectEventDescription.NameChanged:
							break;
						case BaseObjectEventDescription.GeometryChanged:
							break;
						case BaseObjectEventDescription.RowDeleted:
							break;
						case BaseObjectEventDescription.RowAdded:
							break;
						case BaseObjectEventDescription.InGroupRemoved:
							break;
						case BaseObjectEventDescription.InGroupAdded:
							break;
						case BaseObjectEventDescription.TransformChanged:
							break;
						case BaseObjectEventDescription.LineTypeChanged:
							break;
						case BaseObjectEventDescription.LineWidthChanged:
							break;
					}
				}
			}
			catch (Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
			base.UpdateModified(eventArgs);
		}
		public override void ConstructSolidGeometry()
		{
            
		}
        
		#region Material handling

		/// <summary>
		/// A null material is ignored. The values are copied into the joint's own material, whose
		/// visu index is then reset and registered again in visualizationMaterials.
		/// </summary>
		public void CopyMaterialFrom(AECMaterial material)
		{
			if (material == null)
				return;
			try
			{
				if (material != null)
				{
					AECMaterial lMat = NcJointProperties.Material as AECMaterial;
					lMat.CopyValuesFrom(material);
					lMat.ResetVisuMaterialIndex();
					lMat.UpdateVisuMaterials(this.visualizationMaterials);
				}
			}
			catch (Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}

		#endregion

        /// <summary>
        /// The plane passes through the matrix origin. Its normal is the transformed unit X minus
        /// that origin. Example: origin (1,2,3) with unit X mapped to (1,3,3) gives the normal
        /// (0,1,0). Returns null if the computation throws.
        /// </summary>
        public PlanePN GetPlaneFromMatrix(Matrix4 m4)
        {
            try
            {
                Vector3 directionEnd = Matrix4.Multiply(m4, Vector3.unitX);
                Vector3 directionVec = directionEnd - m4.Origin;
                return new PlanePN(m4.Origin, directionVec);
            }
            catch (Exception e)
            {
                Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
                return null;
            }
        }

        /// <summary>
        /// Each referenced guid is looked up in the document. Only hits that are AECNcNodeElement
        /// are kept, and unresolved guids are skipped. Any failure yields an empty list, never
        /// null.
        /// </summary>
        public List<AECElement> GetJointedElements()
        {
            try
            {
                List<AECElement> rValue = new List<AECElement>();
                if (ReferencedGuids != null)
                {
                    foreach (Guid referenced in ReferencedGuids)
                    {
                        AECElement element = Document.FindBaseObjectByGuid(referenced) as AECNcNodeElement;
                        if (element != null)
                            rValue.Add(element);
                    }
                }
                return rValue;
            }
            catch (System.Exception e)
            {
                Logging.Log(this, e.StackTrace, LoggingType.Error);
                return new List<AECElement>();
            }
        }
		#endregion

		#region Properties

		/// <summary>
		/// Returns the first AECProperties in Properties, or null when there is none.
		/// </summary>
		public AECProperties GetAECProperties
		{
			get
			{
                AECProperties rValue;
				foreach (BaseProperties props in Properties)
				{
					rValue = props as AECProperties;
					if (rValue != null)
					{
						return rValue;
					}
				}
				return null;
			}
		}
        /// <summary>
        /// Checks Properties[0] first, then scans the whole collection. Returns null after a debug
        /// log when no BaseNcJointProperties exists.
        /// </summary>
        public BaseNcJointProperties NcJointProperties
        {
            get
            {
                BaseNcJointProperties rValue = Properties[0] as BaseNcJointProperties;
                if (rValue != null)
                    return rValue;
                foreach (BaseProperties props in Properties)
                {
                    rValue = props as BaseNcJointProperties;
                    if (rValue != null)
                    {
                        return rValue;
                    }

                }
                Logging.Log(this, "Grrr", LoggingType.Debug);
                return rValue;
            }
        }
        /// <summary>
        /// Delegates to NcJointProperties, so it throws when the element has no joint properties.
        /// </summary>
        public NcNode Bough
        {
            get { return NcJointProperties.Bough;}
            set { NcJointProperties.Bough = value;}
        }
		#endregion

		#region IClone members

		public abstract override object Clone();

		public abstract override object CloneUndo();

		#endregion

		#region LookGL

		void UpdateVisuMaterialProperties()
		{
			if (visualizationObject == null)
				return;
			UpdateVisuMatRecursive(visualizationObject);
		}

		/// <summary>
		/// Walks the scene graph depth first. A node whose SolidMaterialIndex is a valid index into
		/// visualizationMaterials, for example 0 with two materials, gets that material and the
		/// joint's texture transform. Out-of-range indices such as -1 leave the node unchanged, but
		/// its children are still visited.
		/// </summary>
		void UpdateVisuMatRecursive(ISceneNode node)
		{
			try
			{
				if (node == null)
					return;
				if (node.SolidMaterialIndex >= 0 && node.SolidMaterialIndex < visualizationMaterials.Count)
				{
					node.Material.CopyFrom(visualizationMaterials[node.SolidMaterialIndex], false);
					node.TextureTransform.CopyValuesFrom(NcJointProperties.TextureTransform);
				}
				for (int i = 0; i < node.ChildCount; i++)
				{
					UpdateVisuMatRecursive(node.GetChild(i));
				}
			}
			catch (Exception e)
			{
				Brivelin.PrilaZo.Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}

        public abstract Transform3D TextureTransform { get; }

        /// <summary>
        /// First material of the AECProperties, or null without AECProperties.
        /// </summary>
        public IAECMaterial Material
        {
            get
            {
                AECProperties aecProps = GetAECProperties;
                if (aecProps == null)
                    return null;
                return aecProps.Materials[0] as IAECMaterial;
            }
        }

		#endregion

	}

}
