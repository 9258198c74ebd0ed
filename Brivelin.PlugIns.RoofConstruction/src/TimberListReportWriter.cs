/*
 * Builds the timber list export: each roof yields a structure tree, its timber parts are grouped
 * by material into one part per roof, and parts are grouped into stories by story name. Totals per
 * material are summed only after every roof is processed. Write hands the finished list to the
 * base writer, and any failure while building makes the list null.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.PrilaZo;

using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.PartsList;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC;


namespace Brivelin.PlugIns.RoofConstruction
{
	internal class TimberListReportWriter : Brivelin.CyAEC.AECReportWriter
	{
		#region Construction

		public TimberListReportWriter(Brivelin.CyCore.Export.ReportData reportProps)
			: base(reportProps)
		{
		}

		#endregion

		#region Public Methods

		public override ExportError Write(ExportMode exportMode)
		{
			TimberListData data = Props as TimberListData;
			// Returns NoPartList when the report data is not TimberListData.
			if (data == null) { 
				return ExportError.NoPartList; 
			}

			genericExportList = GetTimberList(data.RoofCollection);
			// Silent mode skips choosing a file; otherwise, cancelling the file choice returns
			// NoFile.
			if (exportMode == ExportMode.Silent
				|| GetExportFile())
			{
				return base.Write(exportMode);
			}

			return ExportError.NoFile;
		}

		#endregion

		#region Helper Methods
		public List<WoodenListStory> GetTimberList(BaseObjectCollList roofCollection) 
		{
			List<WoodenListStory> stories = null;
			try
			{
				stories = new List<WoodenListStory>();

				// The foreach cast means any item that is not a BaseRoofShape throws, and that
				// throw nulls the whole list.
				foreach (FenviVan.MelvaTix.Elements.Roof.BaseRoofShape item in roofCollection)
				{
					//create Node Tree from roofs.
					NcTree roofTree = item.CreateRoofStructureTree();

					// Roofs are numbered 1-based by their position in the collection.
					int roofNumber = roofCollection.IndexOf(item) + 1;
					string name = ResourceHelper.GetString("strWoodenPartListRoof") + " " + roofNumber.ToString();
					//Create object of type WoodenListPart with "name" and "story" of the piece.
					WoodenListPart part = new WoodenListPart(name, item.ParentStory.DialogTitle);

					SolidObjCollection solids = roofTree.CreateSolids(null);
					// A roof whose tree makes no solids is left out; the solids are used only for
					// this check.
					if (solids != null)
					{
						//Coloco correctamente las maderas en materiales y lados, alto y longitud de las maderas de Le cubierta.
						adjustMaterials2Part(item, roofTree, part);
						adjustPart2Story(stories, part, part.story);
					}				

				}

				adjustSumBeamsPart(stories);

			}
			catch (Exception e)
			{
				Logging.Log(this, e.StackTrace);
				stories = null;
			}
			return stories;

		}

		/// <summary>
		/// Adds to the existing totals, so running it twice over the same list doubles them.
		/// </summary>
		private void adjustSumBeamsPart(List<WoodenListStory> parts)
		{
			try
			{
				foreach (WoodenListStory part in parts)
				{
					foreach (WoodenListPart store in part.parts)
					{
						foreach (WoodenListMaterial items in store.materials)
						{
							foreach (WoodenListBeam beams in items.beams)
							{
								items.sumLen += beams.totalLen;
								items.sumSur += beams.surface;
								items.sumVol += beams.volume;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e.StackTrace);

			}
		}

		/// <summary>
		/// Errors are logged and passed on, so a failing roof adds no part with partial materials.
		/// </summary>
		private void adjustMaterials2Part(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape R, NcTree tree, WoodenListPart partstory)
		{
			//Create and add wooden bars to their materials.
			try
			{
				// Position starts at 1 for each roof and is replaced after sorting.
				TimberList timberList = new TimberList(tree);
				TimberPartCollection collection = timberList.Create();

				if (collection != null)
				{
					int count = 1;
					foreach (TimberPart timberPart in collection)
					{
						WoodenListBeam beam = new WoodenListBeam(timberPart.NodeRef.Name);
						// Example: Size.x = 3.0 and Cnt = 4 give length 3.005 and totalLen 12.02.
						// Width and thickness are scaled by 100, while volume uses the unscaled
						// sizes.
						double lenth = timberPart.Size.x + 0.005;
						double lenthe = lenth * timberPart.Cnt;
						beam.width = timberPart.Size.y * 100.0;
						beam.thickness = timberPart.Size.z * 100.0;
						beam.length = lenth;
						beam.totalLen = lenthe;
						beam.surface = timberPart.SurfaceValue * timberPart.Cnt;
						beam.volume = timberPart.Size.y * timberPart.Size.z * lenthe;
						beam.count = timberPart.Cnt;
						beam.position = count;
						adjustBeam2Material(partstory.materials, beam, timberPart.MatID);
						count++;
					}
					//Sort beams in material
					partstory.SortWooden();

					//Each bar in its material be in position in the left in material.
					foreach (WoodenListMaterial material in partstory.materials)
					{
						foreach (WoodenListBeam timberpos in material.beams)
						{
							// Renumbers 1-based within each material after sorting by name.
							timberpos.position = material.beams.IndexOf(timberpos) + 1;

						}
					}
				}
			}
			catch (Exception e)
			{
				Logging.Log(this, e.StackTrace);
				// Rethrown so that GetTimberList drops the whole list.
				throw;
			}
		}

		/// <summary>
		/// Matches stories by name ignoring case; the first match wins, otherwise a new story is
		/// appended.
		/// </summary>
		private void adjustPart2Story(List<WoodenListStory> stories, WoodenListPart part, string StoryName)
		{
			//Create and add parts to their stories.
			foreach (WoodenListStory story in stories)
			{
				if (string.Compare(story.name, StoryName, true) == 0)
				{
					story.parts.Add(part);
					return;
				}
			}
			WoodenListStory list = new WoodenListStory(StoryName);
			list.parts.Add(part);
			stories.Add(list);
		}

		/// <summary>
		/// Matches materials by name ignoring case, in the same way as stories.
		/// </summary>
		private void adjustBeam2Material(List<WoodenListMaterial> materials, WoodenListBeam beam, string matname)
		{
			//AAdjust wooden bars in their materials.
			foreach (WoodenListMaterial items in materials)
			{
				if (string.Compare(items.name, matname, true) == 0)
				{
					items.beams.Add(beam);
					return;
				}
			}
			WoodenListMaterial material = new WoodenListMaterial(matname);
			material.beams.Add(beam);
			materials.Add(material);
		}
		#endregion
	}
}
