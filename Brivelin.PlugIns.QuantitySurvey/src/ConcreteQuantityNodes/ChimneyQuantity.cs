/*
 * Collects the quantities of a chimney placed under a story and turns them into info lines and one
 * table row. GetQuantities must run before CreateElementInfo. It reads width, depth and height
 * from the chimney, fetches the cross-section and lateral area, and appends labelled info lines.
 * CreateElementInfo then builds the row from the fields those calls left behind.
 */
using System;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using System.Collections.Generic;
using Brivelin.CyCore.Quantities;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes
{
	/// <summary>
	/// Bezeichnet einen Kamin, der als BaseElement im 3D-Modell angelegt wurde
	/// (Klasse zum sammeln von Informationen, welche von den untergeordneten
	/// Elementen geliefert werden)
	/// </summary>
	class ChimneyQuantity : QuantityElement, IQuantityNode
	{
		/// <summary>
		/// Set only in GetQuantities and read in CreateElementInfo; it stays 0 until a chimney has
		/// been read.
		/// </summary>
		double crossSectArea; //Querschnitts-Fläche

		//============================================================================
		// Constructors
		// -----------------------------------------------------------
		public ChimneyQuantity() : base(typeof(BaseChimney), typeof(BStory))
		{
			// Localized default name, written into the name column of each row.
			name = Brivelin.CyAEC.ResourceHelper.GetString("strChimney");
		}

		//============================================================================
		// Methods

		public override string AreaExpression
		{
			get
			{
				// The area heading shows the lateral area label.
				return ResourceHelper.GetString("strLateralArea");
			}
		}
		
		public override string LengthExpression
		{
			get { return ResourceHelper.GetString("strWidth"); }
		}
		
		public override string DepthExpression
		{
			get { return ResourceHelper.GetString("strDepth"); }
		}
		
		public override void GetQuantities(IBaseObject element)
		{
			var chimney = element as BaseChimney;
			// Any element that is not a BaseChimney is ignored and every field keeps its earlier
			// value, so a row shows the last chimney read.
			if (chimney == null)
			{
				return;
			}
			// The base call comes before the size reads, so the chimney's own width, depth and
			// height are the values that remain.
			base.GetQuantities(element);

			width = chimney.Width;
			depth = chimney.Depth;
			height = chimney.Height;
			
			// The area result is read twice, cross section first and lateral second; only the
			// cross-section area is stored in a field.
			var res = chimney.GetAreaResult(BaseChimney.AreaType.Cross);
			crossSectArea = res.Area;
			res = chimney.GetAreaResult(BaseChimney.AreaType.Lateral);

			AppendElementInfo(ResourceHelper.GetString("strIdentifier"), chimney.ItemDescription);
			AppendElementInfo(ResourceHelper.GetString("strWidth"), CreateUnitFromValue(width, UnitType.Length,true));
			AppendElementInfo(ResourceHelper.GetString("strDepth"), CreateUnitFromValue(depth, UnitType.Length,true));
			AppendElementInfo(ResourceHelper.GetString("strHeight"), CreateUnitFromValue(height, UnitType.Length,true));
			AppendElementInfo(ResourceHelper.GetString("strCrossSectArea"), CreateUnitFromValue(crossSectArea, UnitType.Area,true));
			// The lateral area appears only in this info line and is not copied into any field.
			AppendElementInfo(ResourceHelper.GetString("strLateralArea"),CreateUnitFromValue(res.Area, UnitType.Area,true));
		}
		
		/// <summary>
		/// Columns: type, name, width, depth, height, cross-section area, area, volume.
		/// </summary>
		public override void CreateElementInfo(List<AnyBaseInformation> detInfList)
		{
			AnyBaseInformation detInfo = new AnyBaseInformation();
			                      
			detInfo.FeatureList.Add(Type.Name);
			detInfo.FeatureList.Add(name);
			detInfo.FeatureList.Add(CreateUnitFromValue(width, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(depth, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(height, UnitType.Length, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(crossSectArea, UnitType.Area, addUnit));
			// This class never assigns area or volume, so these two columns show whatever values
			// the fields already held.
			detInfo.FeatureList.Add(CreateUnitFromValue(area, UnitType.Area, addUnit));
			detInfo.FeatureList.Add(CreateUnitFromValue(volume, UnitType.Volume, addUnit));

			detInfList.Add(detInfo);
		}
	}//ChimneyQuantity
}//namespace
