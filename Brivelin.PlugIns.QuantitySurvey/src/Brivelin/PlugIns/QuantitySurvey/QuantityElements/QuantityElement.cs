/*
 * Adds depth to the shared quantity node and renders an element's length, height, depth, area and
 * volume in two forms: labelled entries for the node's own output list, and one flat feature row
 * per element for a details table. GetQuantities is expected to fill the measurement fields first,
 * because CreateElementInfo only formats what those fields already hold.
 */
using System;
using System.Collections.Generic;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
	public abstract class QuantityElement : QuantityNode
	{
		protected double depth;
		protected QuantityElement(Type type, Type parentType)
			: base(type, parentType)
		{
		}
		
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
      		ElementInfo info = new ElementInfo(LengthExpression,CreateUnitFromValue(length, UnitType.Length, true));
      		OutDataList.Add(info);
			info = new ElementInfo(ResourceHelper.GetString("strHeight"), CreateUnitFromValue(height, UnitType.Length, true));
			OutDataList.Add(info);
			info = new ElementInfo(DepthExpression, CreateUnitFromValue(depth, UnitType.Length, true));
			OutDataList.Add(info);
			// Runs after the three dimension entries, so the name entry from the base lands fourth
			// in OutDataList rather than first.
			base.CreateElementInfo(detInfList);
			// The row always has seven columns in this order: type name, name, length, height,
			// depth, area, volume. These values follow addUnit, while the OutDataList entries
			// above always carry the unit.
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(name);
			detInfo.FeatureList.Add(CreateUnitFromValue(length, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, addUnit));

			detInfList.Add(detInfo);
		}
		
		public double Height
		{
			get
			{
				return height;
			}
		}
		
		public double Length
		{
			get
			{
				return length;
			}
		}
		
		public double Depth
		{
			get
			{
				return depth;
			}
		}
	}
}
