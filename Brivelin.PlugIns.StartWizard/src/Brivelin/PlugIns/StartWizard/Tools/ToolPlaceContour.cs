/*
 * Places a new plan outline in the document with one point. The constructor builds the outline
 * polygon from the plan data and wraps it in a wall element whose shape becomes a half-transparent
 * green preview on a standard cursor, and whose toggle offsets are registered with the tool. When
 * the point is taken, TransferPoint adds the current toggle offset, moves the polygon there and
 * passes it with the plan, story, roof and cladding data to StartWizard.InsertPlan. It then
 * reports the tool as finished.
 */
namespace Brivelin.PlugIns.StartWizard.Tools
{
	using System.Drawing;

	using Brivelin.CyCore;
	using Brivelin.CyCore.Cursors;
	using Brivelin.CyMath;
	using Brivelin.CyMath.Collections;
	using Brivelin.CyMath.Geo2D;
	using Brivelin.CyMath.Geo3D;

	using Brivelin.CyVisu.Public;

	public class ToolPlaceContour : Brivelin.CyCore.Tools.ToolOnePoint
	{
		private readonly Poly2 m_poly;
		private readonly NewPlanData m_planData;

		private NewRoofData m_roofData;

		private NewStoryData m_storyData;

		private SpecialCladdingData specialCladdingData;

		/// <summary>
		/// Initializes a new instance of the <see cref="Brivelin.PlugIns.StartWizard.Tools.ToolPlaceContour"/> class.
		/// </summary>
		/// <param name="doc">The doc.</param>
		/// <param name="foil">The foil.</param>
		/// <param name="undoText">The undo text.</param>
		/// <param name="cursor">The cursor.</param>
		/// <param name="exclusiveMode">The exclusive mode.</param>
		/// <param name="planData">The plan info data.</param>
		public ToolPlaceContour(Brivelin.CyCore.Document doc, Brivelin.CyCore.BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, Brivelin.CyCore.Tools.Tool.ExclusiveMode exclusiveMode, NewPlanData planData, NewStoryData storyData, NewRoofData roofData, SpecialCladdingData specialCladdingData)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			this.m_planData = planData;
			this.m_roofData = roofData;
			this.m_storyData = storyData;
			this.specialCladdingData = specialCladdingData;

			// The preview and the later insertion use this same polygon, which TransferPoint
			// translates to the chosen point.
			this.m_poly = planData.BuildOutline(true);

			// The wall element here feeds the cursor preview and the toggle offsets.
			var contour = new App.Planning.WallElement(doc, this.m_poly, planData);
			this.CreateContourCursorShape(contour);
			contour.AddToggleOffsets(this.toggleOffsets, Brivelin.CyCore.Modifications.Appearance | Brivelin.CyCore.Modifications.Rotate);
		}

		/// <summary>
		/// Creates a visual contour to show in cursor mode
		/// </summary>
		/// <param name="current">The current construction.</param>
		private void CreateContourCursorShape(Brivelin.CyCore.BConstructionalElement current)
		{
			CyCore.Cursors.CursorStandard stdCurs = this.cursor as Brivelin.CyCore.Cursors.CursorStandard;
			// With any other cursor type no preview is drawn, though the toggle offsets are still
			// added.
			if (stdCurs == null)
			{
				return;
			}

			stdCurs.TypeOfCursor = Brivelin.CyCore.Cursors.CursorStandard.CursorType.Crosshair;
			stdCurs.Lines3DClear();

			ISceneNode sc = current.GetVisualizationObject();
			// The first child node gets a fresh base material so the preview shows green at 0.5
			// transparency.
			sc.GetChild(0).Material = Brivelin.CyVisu.Public.SceneManager.CreateBaseMaterial();
			sc.GetChild(0).Material.BaseColor = new Brivelin.CyVisu.Color4(System.Drawing.Color.Green);
			sc.GetChild(0).Material.Transparency = 0.5;
			stdCurs.Cursor3D = sc;

			// Outline lines come from the faces of the element's first solid.
			Poly3ExList polys = current.Solids[0].FacesPolys();
			stdCurs.Lines3DAddPolys(polys);
		}

		protected override Brivelin.CyCore.Tools.Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			base.TransferPoint(point);
			// The current ToggleOffset is applied before placing; its options were registered from
			// the contour in the constructor.
			point += this.ToggleOffset;
			// Only x and y move the 2D outline, while the full point, including z, still goes to
			// InsertPlan.
			this.m_poly.Translate(point.x, point.y);

			Brivelin.PlugIns.StartWizard.StartWizard.InsertPlan(point, this.m_poly, this.m_planData, this.m_storyData, this.m_roofData, specialCladdingData);

			return Brivelin.CyCore.Tools.Tool.Result.Finished;
		}
	}
}
