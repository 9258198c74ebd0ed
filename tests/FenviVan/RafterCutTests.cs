using Tests.CyAEC;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Openings;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo3D;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Roof;
using Xunit;

namespace Tests.FenviVan
{
	/// <summary>
	/// The timber of a roof in the document as the tools change the roof: a roof window or roof
	/// opening put in, the battens tool's update.
	/// </summary>
	public class RafterCutTests
	{
		// As the roof tools leave a roof with RoofConsEx in: laid by its statics, on the foil.
		private static BaseRoofShapeEx InsertedLaidRoof(Document doc, BFoil foil)
		{
			BStory story = AECManager.GetStoryFromFoil(doc, foil);
			BaseRoofShapeEx shape = new BaseRoofShapeEx(doc, story, Tests.CyAEC.Roof.RoofTests.Rect(), new RoofShapeProperties());
			shape.Document = doc;
			shape.RebuildSurfaces(true);
			shape.ConstructSolidGeometryEx(true, true);
			story.AddRoof(shape);
			doc.Insert(shape, foil, "Roof");
			return shape;
		}

		internal static BaseRoofCrease CreaseAt(BaseRoofShape shape, Vector3 pos)
		{
			RoofCrease data = shape.GetRoofCreaseAtPos(pos);
			foreach (object obj in shape.FindChildren(typeof(BaseRoofCrease), true))
				if (((BaseRoofCrease)obj).CreaseProperties.Data == data)
					return (BaseRoofCrease)obj;
			return null;
		}

		// The rafters of the roof: their number and their whole length.
		private static double[] Rafters(BaseRoofShapeEx shape)
		{
			BaseObjectCollList rafters = shape.FindChildren(typeof(BeamRafter), true);
			double length = 0;
			foreach (BeamRafter rafter in rafters)
				length += rafter.Bough.GetParaDouble("LX");
			return new double[] { rafters.Count, length };
		}

		// A roof window placed as Brivelin.PlugIns.RoofConstruction's RoofWindowTool does (hung under the crease's roof, then
		// inserted), and a roof opening as Brivelin.PlugIns.RoofConsEx's opening tools do (a bough of the crease): the roof
		// is rebuilt at once, its new rafters on the foil in place of the old ones, cut around the
		// window (trimmers above and below it and along its sides, each with its body) and around
		// the opening (the kernel cuts it out of the crease's surface).
		[Fact]
		public void ARoofWindowOrOpeningPutInHasTheRoofsRaftersCutAroundItAtOnce()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			Vector3 pos = new Vector3(5, 1.5, 0);
			double[] before = Rafters(shape);
			Assert.Empty(shape.FindChildren(typeof(BeamTrimmerJoint), true));

			BeamRafter old = (BeamRafter)shape.FindChildren(typeof(BeamRafter), true)[0];
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
			window.Width = 1.34;
			window.SetParentRoofCrease(shape.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			Assert.True(window.ParentRoofCrease.ParentRoofElement.AddChildElement(window, false) >= 0);
			doc.Insert(window, foil, "Roof window");
			Assert.Null(old.Foil);
			Assert.Same(foil, ((BeamRafter)shape.FindChildren(typeof(BeamRafter), true)[0]).Foil);
			double[] withWindow = Rafters(shape);
			Assert.True(withWindow[0] > before[0] && withWindow[1] < before[1]);
			Assert.NotEmpty(shape.FindChildren(typeof(BeamTrimmerJoint), true));
			foreach (BeamTrimmerJoint trimmer in shape.FindChildren(typeof(BeamTrimmerJoint), true))
			{
				Matrix34 box;
				Vector3 size;
				Assert.NotEmpty(trimmer.Solids);
				Assert.True(trimmer.GetBoxParameter(out box, out size));
				string side = trimmer.Bough.Attributes.Find("Position").mVal;
				if (side == "Top" || side == "Btm")
					Assert.Equal(side == "Top", box.Origin.y > pos.y);
			}

			old = (BeamRafter)shape.FindChildren(typeof(BeamRafter), true)[0];
			RoofOpeningProperties props = new RoofOpeningProperties();
			props.ConturPolygon = new Poly3(new Vector3List { new Vector3(7, 0.5, 0), new Vector3(9, 0.5, 0), new Vector3(9, 2, 0), new Vector3(7, 2, 0) }, true);
			RoofOpening opening = new RoofOpening(doc, props);
			BaseRoofCrease crease = CreaseAt(shape, pos);
			opening.Parent = crease;
			opening.InitDelegates(TreeMutationReason.CreateNewElement);
			crease.InitDelegates(TreeMutationReason.CreateNewElement);
			crease.InsertBough(opening);
			Assert.Same(foil, opening.Foil);
			Assert.Null(old.Foil);
			Assert.Same(foil, ((BeamRafter)shape.FindChildren(typeof(BeamRafter), true)[0]).Foil);
			double[] withOpening = Rafters(shape);
			Assert.True(withOpening[0] > withWindow[0] && withOpening[1] < withWindow[1]);
		}

		// A roof window's Properties given a larger size and OK: the roof is rebuilt with its
		// trimmers around the larger window; the window deleted: the roof is rebuilt without it.
		[Fact]
		public void ARoofWindowEditedOrDeletedHasItsRoofRebuilt()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			Vector3 pos = new Vector3(5, 1.5, 0);
			double[] before = Rafters(shape);
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
			window.Width = 1.34;
			window.SetParentRoofCrease(shape.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			window.ParentRoofCrease.ParentRoofElement.AddChildElement(window, false);
			doc.Insert(window, foil, "Roof window");
			double[] withWindow = Rafters(shape);

			BaseRoofWindowProperties edited = (BaseRoofWindowProperties)window.RoofWindowProps.Clone();
			edited.Height = 2.4;
			Assert.True(window.ApplyDataToObject(new System.Collections.ArrayList { edited }, null));
			Assert.True(Rafters(shape)[1] < withWindow[1] - 1.0);

			doc.SelectObject(window, true);
			doc.DeleteSelectedObjects();
			Assert.Empty(shape.FindChildren(typeof(BeamTrimmerJoint), true));
			Assert.Equal(before, Rafters(shape));
		}

		// A roof window placed close to a hip: its top trimmer and a packing piece reach the hip and
		// are cut there at the roof's edge, which the crease's surfaces copied into its frame refer
		// to (the copies' edges had no cross reference: a NullReferenceException per edge).
		[Fact]
		public void TrimmersOfARoofWindowBesideAHipAreCutAtTheHip()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			long logged = ProgramStart.LogLength();
			Vector3 pos = new Vector3(2.0, 1.5, 0);
			BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
			window.SetParentRoofCrease(shape.GetRoofCreaseAtPos(pos));
			window.Transformation.Move(pos);
			window.ParentRoofCrease.ParentRoofElement.AddChildElement(window, false);
			doc.Insert(window, foil, "Roof window");

			Assert.Equal(4, shape.FindChildren(typeof(BeamTrimmerJoint), true).Count);
			Assert.DoesNotContain("CreateReplacementTrimmers", ProgramStart.LoggedSince(logged));
		}

		// Battens all surfaces (Brivelin.PlugIns.RoofConsEx): a roof surface picked; in the tool's dialog the field of
		// Offset z entered before With battens is ticked (no battens in the preview yet: nothing
		// to measure, it threw), then the battens ticked and OK: the battens are laid as one undo
		// step (Undo stayed greyed), and Undo takes them off again.
		[Fact]
		public void BattensOnAllSurfacesAreOneUndoStep()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			doc.DocUndoManager.ClearStacks();
			Brivelin.PlugIns.RoofConsEx.Tools.ToolInsertRoofBattens tool = new Brivelin.PlugIns.RoofConsEx.Tools.ToolInsertRoofBattens(doc, foil, "Battens", null, Brivelin.CyCore.Tools.Tool.ExclusiveMode.SingleExclusiveHandler);
			// the pick of the whole roof as a click over a roof surface leaves it (no view here)
			System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			object pick = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces));
			BaseRoofSurface surface = (BaseRoofSurface)shape.FindChildren(typeof(BaseRoofSurface), true)[0];
			surface.RoofSurface.Tag = surface;
			typeof(DortaRo.Common.Tools.CadTool3dUniversal).GetField("currentRoofSurface", field).SetValue(pick, surface.RoofSurface);
			typeof(DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces).GetField("cntMaxFaces", field).SetValue(pick, DortaRo.Common.Tools.Roof.ToolSelectRoofSurfaces.COMPLETE_ROOF);
			tool.ResultingObject = pick;
			System.Exception thrown = null;
			System.EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!(form is Brivelin.PlugIns.RoofConsEx.RoofProfile.RoofBattensForm))
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					object offsetZ = form.GetType().GetField("numRoofDistance", field).GetValue(form);
					try
					{
						typeof(System.Windows.Forms.Control).GetMethod("OnEnter", field).Invoke(offsetZ, new object[] { System.EventArgs.Empty });
					}
					catch (System.Reflection.TargetInvocationException e)
					{
						thrown = e.InnerException;
					}
					((Infragistics.Win.UltraWinEditors.UltraCheckEditor)form.GetType().GetField("chkWithBattens", field).GetValue(form)).Checked = true;
					form.DialogResult = System.Windows.Forms.DialogResult.OK;
					return;
				}
			};
			System.Windows.Forms.Application.Idle += idle;
			tool.OnDataReceived(Brivelin.CyCore.Tools.Tool.Result.chooseFree);

			Assert.Null(thrown);
			Assert.Equal(4, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BeamBattens>(foil.BaseObjectList)));
			Assert.True(doc.DocUndoManager.CanDoUndo());
			doc.DocUndoManager.Undo();
			Assert.Empty(System.Linq.Enumerable.OfType<BeamBattens>(foil.BaseObjectList));
			Assert.NotEmpty(System.Linq.Enumerable.OfType<BeamRafter>(foil.BaseObjectList));
		}

		// Battens asked for on the side of a roof with a verge that reaches out less than the
		// first batten row below the eaves (the roof built anew): each batten is laid once.
		[Fact]
		public void BattensBesideAShortVergeAreLaidOnce()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			Vector3 pos = new Vector3(5, 1.5, 0);
			BaseRoofCrease crease = CreaseAt(shape, pos);
			Matrix34 matrix = crease.CreaseProperties.Data.GetMatrix();
			RoofDraggMainProperties props = new RoofDraggMainProperties();
			props.CircaOverhang = 0.05;
			Assert.True(BaseRoofDragg.CreateAndInsert(matrix.MultPoint(new Vector3(4, 0, 0)), matrix.MultPoint(new Vector3(6, 0, 0)), matrix.MultPoint(new Vector3(4, -0.05, 0)),
				doc, foil, "Verge", (BaseRoofSurface)crease.FindChildren(typeof(BaseRoofSurface), false)[0], props));
			crease = CreaseAt(shape, pos);
			crease.CreaseProperties.Data.Battens.CreateBattens = true;
			shape.ConstructSolidGeometryEx(true, true);

			BeamBattens battens = (BeamBattens)Assert.Single(CreaseAt(shape, pos).FindChildren(typeof(BeamBattens), true));
			System.Collections.Generic.List<string> rows = new System.Collections.Generic.List<string>();
			foreach (Brivelin.CySolid.Solid solid in battens.Solids)
			{
				Brivelin.CyNcStruct.Lib3D.RayXYZ ray = (Brivelin.CyNcStruct.Lib3D.RayXYZ)solid.Tag;
				rows.Add(string.Format("{0:F4} {1:F4} {2:F4}", ray.Org.x, ray.Org.y, ray.Dir.Length));
			}
			Assert.NotEmpty(rows);
			Assert.Equal(rows.Count, System.Linq.Enumerable.Count(System.Linq.Enumerable.Distinct(rows)));
		}

		// Two roof windows placed in a hip roof, then the pitch of its first side edited twice in
		// its dialog (the roof built anew from the dialog's copy each time): the windows stand on
		// the new creases and keep their trimmers and packing pieces, in the roof and in its
		// timber list, the roof keeps its four hip rafters, and its creases log nothing (the old
		// sections' creases, rebuilt as they leave the document, still find their roof).
		[Fact]
		public void RoofWindowsKeepTheirTrimmersWhenThePitchIsEditedTwice()
		{
			Document doc = ProgramStart.NewDocument();
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRoofShapeEx shape = InsertedLaidRoof(doc, foil);
			foreach (Vector3 pos in new Vector3[] { new Vector3(3, 1.5, 0), new Vector3(7, 1.5, 0) })
			{
				BaseRoofWindow window = new BaseRoofWindow(doc, null, null, Vector3.zeroVector, new object[] { new BaseRoofWindowProperties() }, true);
				window.SetParentRoofCrease(shape.GetRoofCreaseAtPos(pos));
				window.Transformation.Move(pos);
				window.ParentRoofCrease.ParentRoofElement.AddChildElement(window, false);
				doc.Insert(window, foil, "Roof window");
			}
			int trimmers = shape.FindChildren(typeof(BeamTrimmerJoint), true).Count;
			long logged = ProgramStart.LogLength();

			foreach (double pitch in new double[] { 0.7, 0.6 })
			{
				System.Collections.IList data = shape.PreparePageDialog(new Brivelin.CyGUI.Base.CyDialogPageArgs(new Brivelin.CyGUI.Base.CyTreeDialog(), null, true));
				RoofSection section = Assert.Single(System.Linq.Enumerable.OfType<RoofShapeProperties>(data)).RoofSections[0];
				section.RoofCreases[0].Pitch = pitch;
				section.InitCreasesOfSection();
				section.SetParents();
				section.CalcCreases();
				bool initialized = shape.InitializeUpdate();
				Assert.True(shape.ApplyDataToObject(data, null));
				shape.FinalizeUpdate(initialized);
			}

			Assert.Equal(trimmers, shape.FindChildren(typeof(BeamTrimmerJoint), true).Count);
			System.Collections.Generic.Dictionary<string, int> parts = new System.Collections.Generic.Dictionary<string, int>();
			foreach (Brivelin.CyNcStruct.PartsList.TimberPart part in new Brivelin.CyNcStruct.PartsList.TimberList(shape.CreateRoofStructureTree()).Create())
				parts[part.NodeRef.Name] = (parts.ContainsKey(part.NodeRef.Name) ? parts[part.NodeRef.Name] : 0) + part.Cnt;
			Assert.Equal(4, parts["Hip rafter"]);
			Assert.Equal(4, parts["Trimmer joist"]);
			Assert.Equal(4, parts["Packing piece"]);
			Assert.DoesNotContain("BaseRoofCrease", ProgramStart.LoggedSince(logged));
		}

		// A rafter made for a 3D tool by BeamRafter.CreateAndInsert from the rafter properties, its
		// dialog confirmed with OK: the rafter goes onto the tool's foil as one undo step.
		[Fact]
		public void ARafterConfirmedInItsDialogIsInsertedOnTheFoil()
		{
			Document doc = ProgramStart.NewDocument();
			// the scene nodes the rafter's view is built into on OK
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			BFoil foil = doc.Views[0].ActiveFoil;
			BeamRafter rafter = (BeamRafter)InsertedLaidRoof(doc, foil).FindChildren(typeof(BeamRafter), true)[0];
			int rafters = System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BeamRafter>(foil.BaseObjectList));
			doc.DocUndoManager.ClearStacks();
			// the tool on the document's foil (no view here)
			object tool = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(global::FenviVan.MelvaTix.Tools.ToolMulti3D));
			System.Reflection.BindingFlags field = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			typeof(Brivelin.CyCore.Tools.Tool).GetField("document", field).SetValue(tool, doc);
			typeof(Brivelin.CyCore.Tools.Tool).GetField("foil", field).SetValue(tool, foil);
			typeof(Brivelin.CyCore.Tools.Tool).GetField("undoText", field).SetValue(tool, "Rafter");
			System.EventHandler idle = null;
			idle = delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!(form is Brivelin.CyGUI.Base.CyPageDialog))
						continue;
					System.Windows.Forms.Application.Idle -= idle;
					((Brivelin.CyGUI.Base.CyPageDialog)form).AcceptButton.PerformClick();
					return;
				}
			};
			// the rafter's pages, as the roof extension adds them to a bar's dialog
			Brivelin.CyGUI.Base.AddDialogPagesEventHandler pages = (Brivelin.CyGUI.Base.AddDialogPagesEventHandler)System.Delegate.CreateDelegate(typeof(Brivelin.CyGUI.Base.AddDialogPagesEventHandler),
				new Brivelin.PlugIns.RoofConsEx.RoofConsEx(), "BaseProperties_AddingDialogPages");
			Brivelin.CyCore.BaseProperties.AddingDialogPages += pages;
			System.Windows.Forms.Application.Idle += idle;
			try
			{
				BeamRafter.CreateAndInsert((global::FenviVan.MelvaTix.Tools.ToolMulti3D)tool, rafter.BeamProperties);
			}
			finally
			{
				System.Windows.Forms.Application.Idle -= idle;
				Brivelin.CyCore.BaseProperties.AddingDialogPages -= pages;
			}
			Assert.Equal(rafters + 1, System.Linq.Enumerable.Count(System.Linq.Enumerable.OfType<BeamRafter>(foil.BaseObjectList)));
			Assert.True(doc.DocUndoManager.CanDoUndo());
		}

		// The beam selection over a line (ToolBeamSelectLine) started without a cursor makes its own
		// beam cursor, which draws the line and the cross.
		[Fact]
		public void TheBeamSelectionOverALineWithoutACursorMakesItsBeamCursor()
		{
			Document doc = ProgramStart.NewDocument();
			// the scene nodes the beam cursor is built of
			Brivelin.CyVisu.Public.SceneManager.StartupInitialize();
			System.Type type = typeof(global::FenviVan.MelvaTix.Elements.BeamTools.ToolBeamSelect).Assembly.GetType("FenviVan.MelvaTix.Elements.BeamTools.ToolBeamSelectLine");
			Brivelin.CyCore.Tools.Tool tool = (Brivelin.CyCore.Tools.Tool)System.Activator.CreateInstance(type, doc, doc.Views[0].ActiveFoil, "Line", null);
			global::FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelect cursor = Assert.IsType<global::FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelect>(tool.Cursor);
			Assert.True(Brivelin.PrilaZo.FlagSet.AnyFlagsSet(cursor.cursorFlags, global::FenviVan.MelvaTix.Elements.BeamTools.CursorBeamSelectFlags.line));
		}
	}
}
