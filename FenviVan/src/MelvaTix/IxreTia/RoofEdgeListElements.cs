/*
 * Totals the edge lengths of roofs and their dormers by edge type and groups the totals by story.
 * GetRoofEdgeList walks each roof shape in the given collection and makes one RoofValues per roof.
 * Edges of the roof's own surfaces are added to that RoofValues, while edges under each dormer go
 * to a separate DormerValues that is attached to the roof. CountEdgesSummary does the adding for
 * both kinds of values. The finished roof totals are then bucketed into StoryWithRoofElements
 * entries by matching story name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinListView;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Export;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements.Roof;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyNcStruct.Lib3D;
using Brivelin.CyRoof;
using Brivelin.CyMath;

namespace FenviVan.MelvaTix.IxreTia

{
	public class RoofEdgeListElements
  {
		/// <summary>
		/// Each item is cast to BaseRoofShape by the foreach in GetRoofEdgeList, so an item of any
		/// other type throws InvalidCastException there.
		/// </summary>
		BaseObjectCollList roofColl;

		public RoofEdgeListElements(BaseObjectCollList roofColl)
    {
			this.roofColl = roofColl;
		}

		public List<StoryWithRoofElements> GetRoofEdgeList()
    {
			List<StoryWithRoofElements> edgesByStory = new List<StoryWithRoofElements>();

			ArrayList generalValues = new ArrayList();

			// The roof counter runs across the whole collection, not per story, so captions on one
			// story can skip numbers.
			int numRoof = 1;
			foreach(BaseRoofShape roofShape in roofColl) {
				// Roofs without a parent story keep an empty name and all end up grouped under one
				// story entry named "".
				string storyName = "";
				if(roofShape.ParentStory != null)
					storyName = roofShape.ParentStory.DialogTitle; 


				string roofCaption = ResourceHelper.GetString("strRoof");
				RoofValues values = new RoofValues(roofCaption + " " + numRoof.ToString(), storyName);

				BaseObjectCollList roofSurfaces = roofShape.FindChildren(typeof(BaseRoofSurface), true);

				foreach(BaseRoofSurface roofSurface in roofSurfaces) {
					// Surfaces under a dormer are skipped here because the dormer loop below sums
					// them into their own DormerValues, so they are not counted twice.
					if(roofSurface.FindParent(typeof(BaseDormerShape)) != null || roofSurface.RoofSurface == null)
						continue;
					RayXYZArray edges = roofSurface.RoofSurface.GetEdges(true);                    
					foreach(RayXYZ ray in edges.Rays)
					{
						CountEdgesSummary(ray, values);
					}
				}

				//находим все дормера
				int numDorm = 1;
				BaseObjectCollList dormers = roofShape.FindChildren(typeof(BaseDormerShape), true);
				foreach(BaseDormerShape dormer in dormers)
				{
					string strD = ResourceHelper.GetString("strDormer");
					DormerValues dormValues = new DormerValues(" " + strD + " " + numDorm.ToString(), storyName);

					roofSurfaces = dormer.FindChildren(typeof(BaseRoofSurface), true);
					foreach(BaseRoofSurface roofSurface in roofSurfaces)
					{
						if(roofSurface.RoofSurface == null)
							continue;
						RayXYZArray edges = roofSurface.RoofSurface.GetEdges(true);
						foreach(RayXYZ ray in edges.Rays)
						{
							CountEdgesSummary(ray, dormValues);
						}
					}
					values.dormers.Add(dormValues);
					numDorm++;
				}

				generalValues.Add(values);
				numRoof++;
			}

			// The first pass collects distinct story names in the order they first appear among
			// the roofs.
			foreach(RoofValues edgeValue in generalValues) {
				StoryWithRoofElements storyWithElements = new StoryWithRoofElements(edgeValue.storyName);
				if(!HasAlreadyStory(edgesByStory, storyWithElements.name))
					edgesByStory.Add(storyWithElements);
			}
			// The second pass puts each roof into the story with the same name, so roofs keep
			// their collection order within a story.
			foreach(StoryWithRoofElements edgesOfStory in edgesByStory) {
				foreach(RoofValues edgeValue in generalValues) {
					if(edgesOfStory.name == edgeValue.storyName)
						edgesOfStory.objects.Add(edgeValue);
				}
			}
			
			return edgesByStory;
		}


		/// <summary>
		/// A linear search by name, so grouping takes time proportional to roofs times stories.
		/// </summary>
		bool HasAlreadyStory(List<StoryWithRoofElements> stories, string name)
    {
			foreach(StoryWithRoofElements story in stories){
				if(story.name == name)
          return true;
			}
			return false;
		}

		/// <summary>
		/// Выполняет суммирование регбр (длин) для конкретного объекта (преимущественно крыши/кровли).
		/// </summary>
		/// <param name="ray">Обрабатываемое ребро объекта (кровли)</param> 
		/// <param name="values">Значения всех типов ребер кравли (конструкции), и прочих значений</param>
		void CountEdgesSummary(RayXYZ ray, CommonValues values)
    {                     
			CyRoofEdge roofEdge = ray.Tag as CyRoofEdge;
			int type = roofEdge.Info.TypeID;
			double lenght;
			switch ( type ) {
				case TypeEdge.RVergeLeft: {
						// The rise from the edge's start point to P2 decides the side: start z 3
						// and P2.z 5 give 2, so the edge counts as right; a level or falling edge
						// counts as left.
						double z = roofEdge.P2.z - roofEdge.z;
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						if(z < 1e-08) {
							values.vergeLeft += lenght;
						}
						else {
							values.vergeRight += lenght;
						}
						break;
					}
				case TypeEdge.REaves: {
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.eaves += lenght;
						break;
					} 
				case TypeEdge.RRidge : {
						// Inactive ridge edges add nothing; the same rule applies to angle and
						// valley edges below.
						if ( !roofEdge.Info.IsActive ) {
							break;
						}
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.ridge += lenght;
						break;
					}
				case TypeEdge.RHalfRidge: {
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.halfRidge += lenght;
						break;
					}
				case TypeEdge.RAlongAngle: 
				case TypeEdge.RAlongAngle2: {
						if ( !roofEdge.Info.IsActive ) {
							break;
						}
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.angle += lenght;
						break;
					}
				// Transit angle edges are added to the valley total with no IsActive check. Edge
				// types without a case are ignored.
				case TypeEdge.RAlongAngleTransit: {
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.valley += lenght;
						break;
					}
				case TypeEdge.RAlongValley: {
						if ( !roofEdge.Info.IsActive ) {
							break;
						}
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.valley += lenght;
						break;
					}
				case TypeEdge.RHole: {
						lenght = roofEdge.GetDistanceTo(roofEdge.P2);
						values.hole += lenght;
					   break;
					}
			}
			return;
		}

	}

}
