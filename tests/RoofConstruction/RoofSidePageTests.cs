using System.Reflection;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PlugIns.RoofConstruction;
using FenviVan.MelvaTix.Elements.Roof;
using Tests.CyAEC;
using Xunit;

namespace Tests.RoofConstruction
{
	public class RoofSidePageTests
	{
		private class MaterialsPage : RoofMaterialsPropertiesPage
		{
			public MaterialsPage() : base(true) { }

			// As the roof's dialog shows the page once it is picked (Brivelin.PlugIns.RoofConstruction adds it pre-initialized).
			public void Open(CyDialogData data)
			{
				SetDataReference(data);
				PostInitialize();
				OnInitDialogPage(this, new CyInitDialogEventArgs(data));
			}
		}

		// As the roof's Properties... dialog leaves the roof once a texture size typed for its
		// cladding on the materials page is confirmed: the cladding's texture is that size.
		[Fact]
		public void ATextureSizeTypedOnTheRoofsMaterialsPageIsKeptOnOk()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShape shape = new BaseRoofShape(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");

			System.Collections.IList data = shape.PreparePageDialog(new CyDialogPageArgs(new CyTreeDialog(), null, true));
			RoofShapeProperties props = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data));
			BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
			using (MaterialsPage page = new MaterialsPage())
			{
				page.Open(props);
				// The cladding's texture button opens its editor, whose width is typed as 2 m.
				Brivelin.CyCore.Graphics3D.TextureTransformSelector cladding = (Brivelin.CyCore.Graphics3D.TextureTransformSelector)page.Controls.Find("tTsCladding", true)[0];
				typeof(Brivelin.CyCore.Graphics3D.TextureTransformSelector).GetMethod("ultraPopupControlContainer1_Opening", hidden).Invoke(cladding, new object[] { cladding, new System.ComponentModel.CancelEventArgs() });
				System.Windows.Forms.Control editor = (System.Windows.Forms.Control)typeof(Brivelin.CyCore.Graphics3D.TextureTransformSelector).GetField("textureTransformEditor", hidden).GetValue(cladding);
				foreach (System.Windows.Forms.Control c in editor.Controls.Find("numTextureWidth", true)[0].Controls)
					if (c is System.Windows.Forms.TextBox)
						c.Text = (2.0).ToString(System.Globalization.CultureInfo.CurrentCulture);
			}
			bool initialized = shape.InitializeUpdate();
			Assert.True(shape.ApplyDataToObject(data, null));
			shape.FinalizeUpdate(initialized);

			Vector3 scale = new Vector3(), translate = new Vector3(), rotate = new Vector3(), shear = new Vector3();
			Matrix4.Decompose(shape.ShapeProps.TextureTransformList[1].Matrix, scale, translate, rotate, shear);
			Assert.Equal(0.5, scale.x, 6);
		}

		// A style whose rafters have a bevel first cut and a right-angled second one (as the
		// start wizard's hall roof sets them), opened on the rafter page and left with OK: the
		// first cut stays a bevel.
		[Fact]
		public void TheRafterPageKeepsTheFirstCutOfAStyleWithARightAngledSecondCut()
		{
			RoofShapeProperties props = new RoofShapeProperties();
			props.DefaultCrease.Rafter.CutType1 = Brivelin.CyAEC.Elements.Roof.eRafterCutType.Bevel;
			props.DefaultCrease.Rafter.CutType2 = Brivelin.CyAEC.Elements.Roof.eRafterCutType.Normal;
			using (RafterPage page = new RafterPage())
			{
				page.SetDataReference(props);
				MethodInfo update = typeof(RafterPage).GetMethod("UpdateDialogData", BindingFlags.NonPublic | BindingFlags.Instance);
				update.Invoke(page, new object[] { false });
				update.Invoke(page, new object[] { true });
			}
			Assert.Equal(Brivelin.CyAEC.Elements.Roof.eRafterCutType.Bevel, props.DefaultCrease.Rafter.CutType1);
		}

		private static RoofMaterialsPropertiesPage MaterialsPageIn(CyPageNodeCollection nodes)
		{
			foreach (CyPageNode node in nodes)
			{
				RoofMaterialsPropertiesPage page = node.DialogPage as RoofMaterialsPropertiesPage ?? MaterialsPageIn(node.PageNodes);
				if (page != null)
					return page;
			}
			return null;
		}

		// As Roof by rectangle places a roof (RoofToolUtil.CreateAndInsertRoof): a texture size
		// chosen for the cladding on the materials page of the dialog it opens (the texture editor
		// sets the transform that the page shows) is the placed roof's after OK.
		[Fact]
		public void ATextureSizeChosenInTheDialogOfARoofBeingPlacedIsThePlacedRoofs()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			AddDialogPagesEventHandler pages = (AddDialogPagesEventHandler)System.Delegate.CreateDelegate(typeof(AddDialogPagesEventHandler), typeof(Brivelin.PlugIns.RoofConstruction.RoofConstruction), "BaseProperties_AddingDialogPages");
			System.EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					CyPageDialog dialog = form as CyPageDialog;
					if (dialog == null)
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					((Brivelin.CyAEC.Elements.Roof.RoofStyleBaseProperties)MaterialsPageIn(dialog.PageContainer.PageNodes).Data).TextureTransformList[1].Scale(0.5, 0.5);
					dialog.AcceptButton.PerformClick();
					return;
				}
			};
			BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				RoofToolUtil.CreateAndInsertRoof(doc, foil, "Roof", Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			}
			finally
			{
				BaseProperties.AddingDialogPages -= pages;
			}

			BaseRoofShape roof = Assert.Single(System.Linq.Enumerable.OfType<BaseRoofShape>(foil.BaseObjectList));
			Vector3 scale = new Vector3(), translate = new Vector3(), rotate = new Vector3(), shear = new Vector3();
			Matrix4.Decompose(roof.RoofProps.TextureTransformList[1].Matrix, scale, translate, rotate, shear);
			Assert.Equal(0.5, scale.x, 6);
		}
	}
}
