/*
 * Collects a building's height, area and volume and groups the story nodes that belong to it.
 * GetQuantities reads these figures from a BBuilding, appends four labelled entries to the output
 * list and keeps the values in the inherited fields. CreateElementInfo later turns those fields
 * into one five-column detail row. Walls and supports are not held directly; they are gathered
 * from the child stories on request.
 */
using System;
using System.Collections.Generic;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes
{
	/// <summary>
	/// Bezeichnet ein Gebäude im 3D-Modell (Klasse zum sammeln von Informationen,
	/// welche von den untergeordneten Elementen geliefert werden)
	/// </summary>
	class BuildingQuantity : QuantityNode, IQuantityNode
	{
		/// <summary>
		/// Stories exposes this list itself, so stories added through it are what
		/// GetQuantityElementList walks.
		/// </summary>
		readonly List<StoryQuantityNode> _childStories; //Speichert alle Stories, die im Gebäude gebaut wurden

		//============================================================================
		// Constructors
		// -----------------------------------------------------------
		public BuildingQuantity() : base(typeof(BBuilding), typeof(BEnvironment))
		{
			name = 	Brivelin.CyAEC.ResourceHelper.GetString("strBuildingSingular");
			_childStories = new List<StoryQuantityNode>();
		}//ctor()

		public BuildingQuantity(BBuilding building) : base(typeof(BBuilding), typeof(BEnvironment))
		{
			name = 	Brivelin.CyAEC.ResourceHelper.GetString("strBuildingSingular");
			_childStories = new List<StoryQuantityNode>();
			// The building's object name replaces the localized default set just before.
			name = building.Props.ObjectName;
		}//ctor()

		//============================================================================
		// Methods

		public List<QuantityNode> GetQuantityElementList(Type type)
		{
			var qnList = new List<QuantityNode>();
			// Only the wall and support node types are recognised, and any other type yields an
			// empty list. Results are concatenated story by story, so two stories with 3 and 2
			// walls give 5 entries in story order.
			if(type == typeof(WallQuantityElement))
			{
				foreach(var story in _childStories)
				{
					qnList.AddRange(story.Walls);
				}
			}
			else if(type == typeof(SupportQuantityNode))
			{
				foreach(var story in _childStories)
				{
					qnList.AddRange(story.Supports);
				}
			}
			
			return qnList;
		}

		public List<StoryQuantityNode> Stories
		{
			get { return _childStories; }
		}

		public string Name
		{
			get { return name; }
		}
		//============================================================================
		// Event handler / delegates
       
		public override void GetQuantities(IBaseObject element)
		{
			var building = element as BBuilding;
			// Anything other than a BBuilding leaves the node untouched.
			if (building == null)
			{
				return;
			}
			base.GetQuantities(element);
			name = building.Props.ObjectName;
			// The building's own area result and volume overwrite the area and volume from the
			// base pass.
			var res = building.GetAreaResult();
			height = building.GetHeight();
			area = res.Area;
			volume = building.GetVolume();
			var info = new AnyBaseInformation();
			// Each call adds four entries to OutDataList and removes none of the earlier ones.
			AppendElementInfo(ResourceHelper.GetString("strIdentifier"), name);
			AppendElementInfo(ResourceHelper.GetString("strStoryHeight"),CreateUnitFromValue(height, UnitType.Length,true));
			AppendElementInfo(ResourceHelper.GetString("strArea"), CreateUnitFromValue(area, UnitType.Area,true));
			AppendElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, UnitType.Volume,true));
		}
		
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			// Does not call the base, so no name entry is added to OutDataList. The row has five
			// columns: type name, name, height, area, volume.
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(name);
			detInfo.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, addUnit));
			detInfList.Add(detInfo);
      		
		}
	}//BuildingQuantity
}//namespace
