/*
 * Measures a ceiling slab and breaks it down by layer. GetQuantities takes the thickness as
 * height, the contour area as area, and area times thickness as volume. If the layout has layers,
 * it also appends labelled entries and one text line per layer, builds the volume formula, and
 * keeps the per-layer figures in layerInfo. CreateElementInfo later emits one row made of the
 * ceiling's five columns followed by those layer features.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes
{
	class CeilingQuantity : QuantityElement, IQuantityNode
	{
		/// <summary>
		/// Flat list of five features per layer (marker, layer name, material name, thickness,
		/// volume), rebuilt on every GetQuantities call and appended to the details row.
		/// </summary>
		internal AnyBaseInformation layerInfo = new AnyBaseInformation();
		//Materialinformationen
		IAECMaterial _mat;
		string layerName;
		string layerText;
		double layerThickness;
		double layerVolume;

		public CeilingQuantity() : base(typeof(BaseCeiling), typeof(BStory))
		{
			name = Brivelin.CyAEC.ResourceHelper.GetString("strCeilingSingular");
		}
		
		public override void GetQuantities(IBaseObject element)
		{
			var ceilElem = element as BaseCeiling;
			if (ceilElem == null)
			{
				return;
			}
			base.GetQuantities(element);
			height = ceilElem.Thickness;
			area = ceilElem.Contour.Area;
			// For example, area 20 and thickness 0.25 give volume 5. Each layer's volume below
			// uses the same area with its own width.
			volume = area * ceilElem.Thickness;
			
			// Cleared first so that measuring another element does not stack its layer features
			// onto the earlier ones.
			layerInfo.FeatureList.Clear();
			int abc = ceilElem.Layout.Layers.Count;
			// With no layers, nothing is appended to OutDataList and the static volumeFormula is
			// left as it was.
			if (abc > 0)
			{
				AnyBaseInformation detInfo;
				string formula = abc > 1? "(": "";
				AppendElementInfo(ResourceHelper.GetString("strIdentifier"), ceilElem.ItemDescription);
				AppendElementInfo(ResourceHelper.GetString("strArea"),CreateUnitFromValue(area, UnitType.Area,true));
				AppendElementInfo(ResourceHelper.GetString("strThickness"),CreateUnitFromValue(height, UnitType.Length,true));
				AppendElementInfo(ResourceHelper.GetString("strVolume"),CreateUnitFromValue(volume, UnitType.Volume,true));
				AppendElementInfo(ResourceHelper.GetString("strMaterial"),"");
				for (int i = 0; i < abc; i++)
				{
					layerName = ceilElem.Layout.Layers[i].Name;
					_mat = ceilElem.Layout.Layers[i].Material;
					layerThickness = ceilElem.Layout.Layers[i].Width;
					layerVolume = area * layerThickness;
					layerText = layerName + " / " + _mat.Name + " (";
					layerText += ResourceHelper.GetString("strThickness") + " = ";
					layerText += CreateUnitFromValue(layerThickness, UnitType.Length, addUnit) + " / ";
					layerText += ResourceHelper.GetString("strVolume") + " = ";
					layerText += 	CreateUnitFromValue(layerVolume, UnitType.Volume, addUnit) + ")";
					AppendElementInfo("",layerText);
					formula += CreateUnitFromValue(layerThickness, UnitType.Length, true);
					// Separator after each thickness: " x " for a single layer, " + " between
					// layers, and ") x " after the last of several layers, which closes the
					// bracket opened above.
					formula += abc == 1? " x ": (i < abc-1? " + ": ") x ");
					
					detInfo = new AnyBaseInformation();
					detInfo.FeatureList.Add("ceilLayer");
					detInfo.FeatureList.Add(layerName);
					detInfo.FeatureList.Add(_mat.Name);
					detInfo.FeatureList.Add(CreateUnitFromValue(layerThickness, UnitType.Length, addUnit));
					detInfo.FeatureList.Add(CreateUnitFromValue(layerVolume, UnitType.Volume, addUnit));
					
					layerInfo.FeatureList.AddRange(detInfo.FeatureList);
				}
				// Writes the static volumeFormula, which is shared by every node. areaFormula
				// comes from the base pass, so two layers t1 and t2 give "(t1 + t2) x
				// (areaFormula)".
				volumeFormula = formula + "(" + areaFormula + ")";
			}
		}

      	/// <summary>
      	/// Column order is type name, name, area, thickness, volume, then five features per layer,
      	/// so a two-layer ceiling yields a 15-column row. OutDataList is not touched here.
      	/// </summary>
      	public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
      	{
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(name);
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, addUnit));
			detInfo.FeatureList.AddRange(layerInfo.FeatureList);

			detInfList.Add(detInfo);
      	}
	}
}
