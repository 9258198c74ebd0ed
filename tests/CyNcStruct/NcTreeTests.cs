/*
 * Builds timber structure trees and checks what they produce: beam nodes added under the root, the
 * solids the tree creates from them, the timber parts list that merges equal beams, and the tree
 * and parts-list window of a roof. The roof tests first make a new document, build a roof from a
 * rectangle on the active foil's story, rebuild its surfaces and construct its solid geometry.
 * Only then do they ask for the structure tree or the list.
 */
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo.IO;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyVisu.Public;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.CyNcStruct
{
    public class NcTreeTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the IO and scene managers are set up again
        /// before every test builds its nodes and solids.
        /// </summary>
        public NcTreeTests()
        {
            IOManager.Initialize();
            SceneManager.StartupInitialize();
        }

        [Fact]
        public void BeamNodeProducesItsSolidAtItsPlace()
        {
            NcTree tree = new NcTree();
            // The axis starts at (1, 2, 3) with bottom-middle posture, length 4 and cross-section
            // 0.1 by 0.2. The volume and bounds checked below show that 0.1 lies across y and 0.2
            // up z. LX is then set to 5, so the expected volume is 5 x 0.1 x 0.2 = 0.1.
            NcNode beam = tree.Root.CreateBeamNode(true, "Rafter", Matrix34.Translation(1, 2, 3),
                eAxisPosture.eBottomMiddle, 4.0, 0.1, 0.2, 1);
            // The brick's size comes from the beam's parameters through the expressions &LX, &WY, &HZ.
            beam.Parameter.Find("LX").mVal.dVal = 5.0;

            // Assert.Single holds only because this beam is the one node under the root.
            SolidObjCollection solids = tree.CreateSolids(null, false);

            Assert.Single(solids);
            Brivelin.CySolid.Solid solid = solids[0].mCySolid;
            Assert.Equal(5.0 * 0.1 * 0.2, solid.Volume(), 6);
            // min starts at the largest double and max at the most negative one, so the first
            // corner visited sets both.
            Vector3 min = new Vector3(double.MaxValue, double.MaxValue, double.MaxValue);
            Vector3 max = new Vector3(double.MinValue, double.MinValue, double.MinValue);
            // The outer contour (Contours[0]) of every face is walked, which reaches all eight
            // corners of the brick.
            foreach (Poly3Ex face in solid.FacesPolys())
                foreach (Vector3 p in face.Contours[0].Points)
                {
                    min.Minimize(min, p);
                    max.Maximize(max, p);
                }
            // The axis starts at (1, 2, 3) and runs along the bottom middle of the beam, so the
            // beam spans (1, 1.95, 3) to (6, 2.05, 3.2).
            Assert.True(min.GetDistanceTo(new Vector3(1, 1.95, 3)) < 1e-6, min.ToString());
            // The max corner is the start x plus the length 5, the axis y plus half the width
            // 0.05, and the start z plus the height 0.2.
            Assert.True(max.GetDistanceTo(new Vector3(6, 2.05, 3.2)) < 1e-6, max.ToString());
        }

        // SortX gives a copy sorted by Org.x and leaves the given array as it was.
        [Fact]
        public void SortXLeavesTheGivenRaysAsTheyWere()
        {
            Brivelin.CyNcStruct.Lib3D.RayXYZArray given = new Brivelin.CyNcStruct.Lib3D.RayXYZArray();
            // Org.x is set to 3, 1, 2 and each ray is tagged with its x, so the tags show the
            // order before and after sorting.
            foreach (double x in new double[] { 3, 1, 2 })
                given.Add(new Brivelin.CyNcStruct.Lib3D.RayXYZ(x, 0, 0, 1, 0, 0, "x" + x));

            Brivelin.CyNcStruct.Lib3D.RayXYZArray sorted = Brivelin.CyNcStruct.Lib3D.RayXYZArray.SortX(given);

            Assert.Equal(new object[] { "x1", "x2", "x3" }, new[] { sorted.Item(0).Tag, sorted.Item(1).Tag, sorted.Item(2).Tag });
            // The given array still reads x3, x1, x2, so SortX did not reorder it in place.
            Assert.Equal(new object[] { "x3", "x1", "x2" }, new[] { given.Item(0).Tag, given.Item(1).Tag, given.Item(2).Tag });
        }

        [Fact]
        public void TimberListCountsEqualBeamsTogether()
        {
            // A and B differ only in placement, so they count as equal beams. C has the same
            // cross-section but is 4 long instead of 3.
            NcTree tree = new NcTree();
            tree.Root.CreateBeamNode(true, "A", Matrix34.Translation(0, 0, 0), eAxisPosture.eCenter, 3.0, 0.1, 0.2, 1);
            tree.Root.CreateBeamNode(true, "B", Matrix34.Translation(0, 5, 0), eAxisPosture.eCenter, 3.0, 0.1, 0.2, 1);
            tree.Root.CreateBeamNode(true, "C", Matrix34.Translation(0, 9, 0), eAxisPosture.eCenter, 4.0, 0.1, 0.2, 1);

            TimberPartCollection parts = new TimberList(tree).Create();

            // Two parts. The first is the merged 3 m pair with Cnt 2, and the second is the single
            // 4 m beam with volume 4 x 0.1 x 0.2 = 0.08.
            Assert.Equal(2, parts.Count);
            Assert.Equal(2, parts[0].Cnt);
            Assert.Equal(3.0, parts[0].Size.x, 9);
            Assert.Equal(1, parts[1].Cnt);
            Assert.Equal(4.0 * 0.1 * 0.2, parts[1].Volume, 9);
        }

        // Roof by rectangle, base x -10..0, y 3.5..12.5, defaults (45 degrees): each hip rafter
        // (8.66 x 0.10 x 0.20) is bevelled to its two roof planes through its axis, 0.161 m3 in
        // the timber parts list (it got a valley cut 0.1 deep: 0.099).
        [Fact]
        public void TheHipRaftersOfARectangleRoofAreBevelledToTheirTwoRoofPlanes()
        {
            Brivelin.CyCore.Document doc = Tests.CyAEC.ProgramStart.NewDocument();
            Brivelin.CyCore.BFoil foil = doc.Views[0].ActiveFoil;
            Brivelin.CyMath.Collections.Vector3List points = new Brivelin.CyMath.Collections.Vector3List();
            foreach (double[] p in new double[][] { new double[] { -10, 3.5 }, new double[] { -10, 12.5 }, new double[] { 0, 12.5 }, new double[] { 0, 3.5 } })
                points.Add(new Vector3(p[0], p[1], 0));
            BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, Brivelin.CyAEC.AECManager.GetStoryFromFoil(doc, foil), new Poly3(points, true), new RoofShapeProperties());
            roof.Document = doc;
            roof.RebuildSurfaces(true);
            roof.ConstructSolidGeometryEx(true, true);
            // The structure tree is taken from the roof only after its surfaces and solid geometry
            // are built.
            NcTree tree = roof.CreateRoofStructureTree();
            // The list is built after CreateSolids. The volumes it reports are the bevelled ones,
            // near 0.161, and not the plain 8.66 x 0.1 x 0.2 = 0.173.
            tree.CreateSolids(null);
            // Equal hips may be merged into one part, so hips adds up Cnt over every part named
            // Hip rafter instead of counting parts.
            int hips = 0;
            foreach (TimberPart part in new TimberList(tree).Create())
                if (part.NodeRef.Name == "Hip rafter")
                {
                    hips += part.Cnt;
                    Assert.InRange(part.Volume, 0.158, 0.164);
                }
            Assert.Equal(4, hips);
        }

        // Roof dialog, Common page > Timber parts list: the list of a roof with timber opens with
        // its title and its sums row named.
        [Fact]
        public void TheTimberPartsListOfARoofHasItsTitleAndTotalRow()
        {
            Brivelin.CyCore.Document doc = Tests.CyAEC.ProgramStart.NewDocument();
            Brivelin.CyCore.BFoil foil = doc.Views[0].ActiveFoil;
            BaseRoofShapeEx roof = new BaseRoofShapeEx(doc, Brivelin.CyAEC.AECManager.GetStoryFromFoil(doc, foil), Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
            roof.Document = doc;
            roof.RebuildSurfaces(true);
            roof.ConstructSolidGeometryEx(true, true);
            string title = null, total = null;
            // The handler is hooked before ShowTimberPartsList is called. It runs from the message
            // loop while that call is still running, so it can read the list window and close it.
            // The handler unhooks itself at the first match, which means it reads the window only
            // once.
            System.EventHandler idle = null;
            idle = delegate
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (!(form is FormTimberPartsListExample))
                        continue;
                    System.Windows.Forms.Application.Idle -= idle;
                    title = form.Text;
                    // Controls[0] is taken as the list view. Its last row is the sums row, and
                    // that row's second column holds the name that is checked.
                    System.Windows.Forms.ListView list = (System.Windows.Forms.ListView)form.Controls[0];
                    total = list.Items[list.Items.Count - 1].SubItems[1].Text;
                    form.Close();
                    return;
                }
            };
            System.Windows.Forms.Application.Idle += idle;
            try
            {
                roof.ShowTimberPartsList();
            }
            finally
            {
                // The handler is unhooked even if the form never showed up or the call threw, so
                // it cannot fire during a later test.
                System.Windows.Forms.Application.Idle -= idle;
            }
            Assert.Equal("Timber parts list", title);
            Assert.Equal("Total", total);
        }
    }
}
