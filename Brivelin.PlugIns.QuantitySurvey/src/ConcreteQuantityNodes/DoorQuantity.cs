/*
 * Records a door's size and description and lists the dimensions of its opening. GetQuantities
 * reads width, height, depth, area and volume from a BaseDoor into the inherited fields. When the
 * element is also a BaseOpening, it appends labelled entries built from the opening's own sizes.
 * CreateElementInfo turns the stored fields into a seven-column detail row keyed by the door
 * description instead of the node name.
 */
using System;
using System.Collections.Generic;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes
{
	class DoorQuantity : QuantityElement, IQuantityNode
	{
		/// <summary>
		/// Kept between calls, so an element that is an opening but not a door is labelled with the
		/// previous door's description, or with an empty string on the first call.
		/// </summary>
		string desc = string.Empty; //itemDescription der Tür
		
		public DoorQuantity(Type type): base(type, typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strDoorSingular");
		}

		/// <summary>
		/// Fixed label that replaces the resource lookup used by the base property.
		/// </summary>
		public override string LengthExpression
		{
			get { return "Breite"; }
		}		
		
		public override void GetQuantities(IBaseObject element)
		{
			BaseDoor door = element as BaseDoor;
			if(door != null)
			{
				(element.Foil).ToString();
				desc = door.ItemDescription;
				length = door.Width;
				height = door.Height;
				depth = door.Depth;
				area = door.GetArea();
				volume = door.GetVolume();
			}
			// Checked independently of the door branch, so a door that is also an opening gets
			// both the stored fields and the opening entries.
			var cyO = element as BaseOpening;
			if(cyO != null)
			{
				
				double width = cyO.OpeningWidth;
				double height = cyO.OpeningHeight;
				double depth = cyO.Depth;
				// Opening width times height, e.g. 0.9 x 2.1 = 1.89, computed separately from the
				// door's GetArea value stored above.
				double area = cyO.OpeningHeight * cyO.OpeningWidth;
				// These values go in as plain ToString text with a unit type attached, not through
				// CreateUnitFromValue.
				AppendElementInfo(ResourceHelper.GetString("strIdentifier"), desc);
				AppendElementInfo(ResourceHelper.GetString("strWidth"), width.ToString(),UnitType.Length);
				AppendElementInfo(ResourceHelper.GetString("strHeight"), height.ToString(),UnitType.Length);
				AppendElementInfo(ResourceHelper.GetString("strDepth"), depth.ToString(),UnitType.Length);
				AppendElementInfo(ResourceHelper.GetString("strArea"), area.ToString(),UnitType.Area);
				
				var fw = cyO.Parent as BaseWall;
				if ( fw != null)
				{
					AreaResult cyR= fw.GetAreaResult();
					(element.Foil).ToString();
				}
			}
		}
		
		/// <summary>
		/// Row: type name, description, length (door width), height, depth, area, volume. Does not
		/// call the base, so OutDataList gets no entries here.
		/// </summary>
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(desc);
			detInfo.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, addUnit));

			detInfList.Add(detInfo);
		}
	}
}
