using System;
using System.Resources;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyGUI.Base;
using Brivelin.CySolid;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;


using FenviVan.MelvaTix;

namespace FenviVan.MelvaTix.Elements.Roof
{
#if DORMERSHAPE_REPEAT // a shorter repeat of BaseDormerShape: BaseDormerShape.cs builds the fuller copy
    /// <summary>
    /// Summary description for DormerShape.
    /// </summary>
    [Serializable]
    public abstract class BaseDormerShape : AECRoofElement
    {
        public BaseDormerShape(Document doc, BStory story, Polygon polygon, Roof parentRoof, bool rebuild)
            : base(doc, story, polygon, parentRoof, rebuild)
        {
        }

        public BaseDormerShape(BaseDormerShape src)
            : base(src)
        {
            // The properties are cloned so the copy and the source can be edited apart.
            objectDormerProps = ((DormerBaseProperties)src.objectDormerProps.Clone());
        }

        protected BaseDormerShape(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        // multi select support for dialog
        public override bool ApplyDataToObject(IList dataObjects, CyDialogChangeEventArgs eventArgs)
        {
            return base.ApplyDataToObject(dataObjects, eventArgs);
        }

        // TreeElement support (IAECTreeElement)
        public override void RebuildTree(AECElement sender, object data)
        {
            base.RebuildTree(sender, data);
        }

        public abstract DormerBaseProperties DormerProperties
        {
            get;
        }

        // fill the tool data into the library shape
        public virtual void UpdateLibraryShape(DormerBaseProperties parentDormerProperties, InsertTool parentTool, Point3 position, AECTransformation tr)
        {
        }


    }

#endif
    /// <summary>
    /// the shape properties
    /// </summary>
    [Serializable]
    public class DormerShapeProperties : DormerBaseProperties
    {
        /// <summary>
        /// Section list gathered from the parent dormer's sections; built lazily in RoofSections
        /// and reset by ClearBuffer.
        /// </summary>
        private RoofSectionList bufferedSectionList=null;
		private bool bIsCursoring = false;

        public DormerShapeProperties(eDormerTypes typ)
            : base(typ, typeof(BaseDormerShape))
        {
        }

        public DormerShapeProperties(eDormerTypes typ, RoofSection parentSection, Vector2 localPosition)
            : base(typ, parentSection, localPosition)
        {
        }

        public DormerShapeProperties(DormerShapeProperties source)
            : base(source)
        {
            // The copy does not share the buffered list and gathers its own when first read.
            bufferedSectionList = null;
			bIsCursoring = source.bIsCursoring;
        }

        public DormerShapeProperties(DormerBaseProperties source, eDormerTypes typ, RoofSection parentSection, Vector2 localPosition)
            : base(source, typ, parentSection, localPosition)
        {
		}

		public DormerShapeProperties(DormerBaseProperties source, bool cursoring)
			: base(source)
		{
			bufferedSectionList = null;
			bIsCursoring = cursoring;
		}

        protected DormerShapeProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        // for undo ops
        public override object Clone()
        {
            return new DormerShapeProperties(this);
        }

        

        public override void CopyValuesTo(CyDialogData destination)
        {
            DormerShapeProperties shape = destination as DormerShapeProperties;
            if (shape != null)
            {
                // The cursoring flag is copied before the base values.
                shape.IsCursoring = this.IsCursoring;
            }
            base.CopyValuesTo(destination);
        }

        private BaseRoof CreateHouseShape(BaseDormerShape dormer)
        {
            // Create the roof
            Poly3 roofPolygon = new Poly3();
            Vector3 a1 = this.ParentSection.ReferenceEdge.p1;
            Vector3 a2 = this.ParentSection.ReferenceEdge.p2;
            // Frame built from the reference edge; the points below are given in edge-local units
            // and mapped into it.
            Matrix34 invMatrix = Matrix34.FromTwoPoints(a1, a2);
            double referenceEdgeLength = this.ParentSection.ReferenceEdge.Length;
            roofPolygon.Points.Add(invMatrix.MultPoint(new Vector3()));
            roofPolygon.Points.Add(invMatrix.MultPoint(new Vector3(referenceEdgeLength, 0, 0)));
            // A rectangle as long as the reference edge and 5 units deep, for example 4 x 5 for an
            // edge of length 4.
            roofPolygon.Points.Add(invMatrix.MultPoint(new Vector3(referenceEdgeLength, 5, 0)));
            roofPolygon.Points.Add(invMatrix.MultPoint(new Vector3(0, 5, 0)));

            RoofShapeProperties roofShapeProps = (((AECRoofElement)dormer).ParentRoof.Properties.GetTypedObject(typeof(RoofShapeProperties))) as RoofShapeProperties;
            BaseRoofShape result = new BaseRoofShape(dormer.Document, dormer.ParentStory, roofPolygon, roofShapeProps);
            // Both parent stories are cleared so the preview shape stays apart from the story.
            dormer.ParentStory = null;
            result.ParentStory = null;

            BaseRoofSection currentSection = result.Children[0] as BaseRoofSection;
            if (currentSection == null)
                return null;
            currentSection.ChangeSectionShapeStructure(dormer.DormerProperties.ParentSection as IxreTia.Section);

            // fix pitches
            BaseObjectCollList sections = result.FindChildren(typeof(BaseRoofSection), false);
            // Starts at 1, so the first section keeps its pitch; each later section's last crease
            // is set to pi/2, which is vertical.
            for (int i = 1; i < sections.Count; i++)
            {
                try
                {
                    BaseRoofSection section = sections[i] as BaseRoofSection;
                    if(section==null)
                        continue;
                    BaseObjectCollList creases = section.FindChildren(typeof(BaseRoofCrease), false);
                    BaseRoofCrease topDragg = creases[creases.Count - 1] as BaseRoofCrease;
                    if (topDragg != null)
                    {
                        topDragg.CreaseProperties.Data.Pitch = Math.PI / 2;
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(this, ex);
                }
            }

            // The dormer is moved onto the new section before being added as its child, so its
            // section coordinates refer to the preview roof.
            dormer.ParentSection = (RoofSection)currentSection.SectionProperties.Data;

            currentSection.AddChildElement(dormer, false);

            DormerShapeProperties sectionInsertionProps = dormer.DormerProperties as DormerShapeProperties;
            if (sectionInsertionProps != null)
                sectionInsertionProps.SetOpposides();

            dormer.SetSectionCoordinates(currentSection);

            return result;
        }

        

        private BaseDormerShape CreatePreview()
        {
            try
            {
                BaseDormerShape dormer = null;
                BaseDormerShape origDormer = Parent as BaseDormerShape;
                if (origDormer != null)
                {
                    // The preview works on a clone, so the real dormer is never changed; with no
                    // dormer parent, dormer stays null and CreateHouseShape will throw, which is
                    // logged and gives null.
                    dormer = origDormer.CloneWithChildren(null, true, null, true) as BaseDormerShape;
                    if (dormer != null)
                    {
                        dormer.DormerProperties.CopyValuesFrom(this);
                    }
				}
				// Create the main shape
				BaseRoofShape roof = CreateHouseShape(dormer) as BaseRoofShape;
				if (roof == null)
				{
					return null;
				}
				roof.RebuildSurfaces(true);
				roof.ConstructSolidGeometryEx(false, false);
				if (dormer != null)
				{
					// The roof solids are added to the dormer so one visualization object shows
					// both.
					foreach (Solid solid in roof.Solids)
						dormer.Solids.Add(solid);
				}

				this.PreviewObject = dormer;
				//for highlighting...
				((Control)this.Preview3D).Tag = this.PreviewObject;

				return (this.PreviewObject as BaseDormerShape);
			}
			catch (Exception ex)
			{
				Logging.Log(null, ex);
				return null;
			}
		}

        public override void CreatePreviewObject()
        {
            try
            {
                if (Preview3D != null)
                {
                    BaseDormerShape dormer = CreatePreview();

                    Preview3D.Scene.ClearScene();
                    // CreatePreview can return null, which throws here; the catch only logs it.
                    Preview3D.Scene.AddObject(dormer.CreateVisualizationObject());
                    Preview3D.ShowAll();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
            }
        }

        public override void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs)
        {
            try
            {
                if (Preview3D != null)
                {
                    BaseDormerShape dormer = CreatePreview();

                    Preview3D.Scene.ClearScene();
                    Preview3D.Scene.AddObject(dormer.CreateVisualizationObject());
					//dont focus here, it will jump through all views and highlight in each dormer, that is too fixed
                    ((Control)this.Preview3D).Refresh();
                }
            }
            catch (Exception ex)
            {
                Logging.Log(null, ex);
            }
        }

        
        protected override void SetOpposides()
        {
            ClearBuffer();
            // Left and right are linked as opposite sections only when there are exactly three
            // sections.
            if (RoofSections.Count == 3)
            {
                SecLeft.OppositeSection = SecRight;
                SecRight.OppositeSection = SecLeft;
            }
        }

        public void ClearBuffer()
        {
            bufferedSectionList = null;
        }

        public override RoofSectionList RoofSections
        {
            get
            {
                // While cursoring, the template sections are used and the buffer is neither read
                // nor filled.
                if (IsCursoring)
                {
                    return TemplateRoofSections;
                }

                if (bufferedSectionList == null)
                    bufferedSectionList = new RoofSectionList(3);
                if (bufferedSectionList.Count < 1)
                {
                    BaseDormerShape tmpdormer = Parent as BaseDormerShape;
                    if (tmpdormer != null)
                    {
                        BaseObjectCollList subSections = tmpdormer.FindChildren(typeof(BaseRoofSection), false);
                        foreach (BaseRoofSection section in subSections)
                        {
                            // Duplicates are skipped, so each section's data appears only once.
                            if (!bufferedSectionList.Contains((RoofSection)section.SectionProperties.Data))
                                bufferedSectionList.Add((RoofSection)section.SectionProperties.Data);
                        }
                    }

                    if (bufferedSectionList.Count < 1)
                    {
                        // If nothing was found the buffer stays empty, so the parent is searched
                        // again on the next read.
                        return TemplateRoofSections;
                    }
                }
                return bufferedSectionList;
            }
        }

		public bool IsCursoring
		{
			get { return bIsCursoring; }
			set { bIsCursoring = value; }
		}
    }

}
