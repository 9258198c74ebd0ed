/*
 * Measures a roof's area and five kinds of edge length. GetQuantities takes the area from the
 * roof's area result and appends it as a labelled entry. It then calls AppendRoofLength once per
 * length type, and each call sums the polygons of that length result, appends its own labelled
 * entry and returns the total, which is kept in a field. CreateElementInfo builds a seven-column
 * row from the area and those totals.
 */
using System;
using System.Collections.Generic;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Model;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes
{
	/// <summary>
	/// Sammelt die Mengeninformationen eines Daches.
	/// </summary>
	class RoofQuantity : QuantityNode, IQuantityNode
	{
		/// <summary>
		/// Hold the totals from the last GetQuantities call that received a BaseRoof; any other
		/// element returns early and leaves them unchanged.
		/// </summary>
		double roofLength = 0;
		double roofEaveLength = 0;
		double roofOutlineLength = 0;
		double roofEdgeLength = 0;
		double roofFaceLength = 0;
		
		public RoofQuantity() : base(typeof(BaseRoofShape), typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strRoofSingular");
		}
		
		/// <summary>
		/// Lets the node be registered for a type other than BaseRoofShape, but GetQuantities still
		/// handles only BaseRoof instances.
		/// </summary>
		public RoofQuantity(Type type): base(type, typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strRoofSingular");
		}

		public override void GetQuantities(IBaseObject element)
		{
			var roof = element as BaseRoof;
			if (roof == null)
			{
				return;
			}
			// The base GetQuantities is not called, so only the area and the five lengths are set
			// here.
			var res = roof.GetAreaResult();
			area = res.Area;
			AppendElementInfo(ResourceHelper.GetString("strIdentifier"), name);
			AppendElementInfo(ResourceHelper.GetString("strRoofArea"),CreateUnitFromValue(area, UnitType.Area,true));
			roofLength = AppendRoofLength(roof, RoofLengthType.DEFAULT);
			roofEaveLength = AppendRoofLength(roof, RoofLengthType.Eave);
			roofOutlineLength = AppendRoofLength(roof, RoofLengthType.Outline);
			roofEdgeLength = AppendRoofLength(roof, RoofLengthType.Verge);
			roofFaceLength = AppendRoofLength(roof, RoofLengthType.Face);
		}
		
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(name);
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			// A length of zero or less leaves an empty cell instead of a formatted value. These
			// lengths always carry the unit, while the area follows addUnit.
			detInfo.FeatureList.Add(roofLength > 0?CreateUnitFromValue(roofLength, UnitType.Length, true):string.Empty);
			detInfo.FeatureList.Add(roofEaveLength > 0?CreateUnitFromValue(roofEaveLength, UnitType.Length, true):string.Empty);
			detInfo.FeatureList.Add(roofOutlineLength > 0?CreateUnitFromValue(roofOutlineLength, UnitType.Length, true):string.Empty);
			detInfo.FeatureList.Add(roofEdgeLength > 0?CreateUnitFromValue(roofEdgeLength, UnitType.Length, true):string.Empty);
			detInfo.FeatureList.Add(roofFaceLength > 0?CreateUnitFromValue(roofFaceLength, UnitType.Length, true):string.Empty);

			detInfList.Add(detInfo);
		}
		
		/// <summary>
		/// Returns 0 without adding an entry when the roof is null, is not an ILengthProvider, or
		/// has no result for that type.
		/// </summary>
		internal double AppendRoofLength(BaseRoof roof, RoofLengthType type)
		{
			double length = 0.0;
			if (roof == null)
			{
				return length;
			}
			var tmpX = roof as ILengthProvider;
			if ( tmpX == null)
			{
				return length;
			}
			var poly = tmpX.GetLengthResult(type);
			if ( poly == null)
			{
				return length;
			}
			
			// The total is the sum of all polygon lengths, e.g. polygons of 4 and 6 give 10.
			foreach ( var p in poly.Polygons)
			{
				length += p.Length;
			}
			
			// The resource key is built from the enum member name, so RoofLengthType.Eave looks up
			// "strRoofEave", and any other member is labelled through a key of the same pattern.
			string id = System.Enum.GetName(typeof(RoofLengthType),type);
			string name = "strRoof"+id;
			string myLocalizedString = ResourceHelper.GetString(name);
			AppendElementInfo(myLocalizedString, CreateUnitFromValue(length, UnitType.Length, true));
			return length;
		}
		
	}
}
