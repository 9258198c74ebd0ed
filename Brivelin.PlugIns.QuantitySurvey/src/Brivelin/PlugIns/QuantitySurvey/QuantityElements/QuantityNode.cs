using System;
using System.Collections.Generic;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Quantities;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.QuantitySurvey.QuantityElements
{
	/// <summary>
	/// Abstracte Basisklasse eines allgemeinen Quantity Elements
	/// (enthält im Verlauf des Quantity Survey alle relevanten Mengeninformationen)
	/// </summary>
	public abstract class QuantityNode
	{
		/// <summary>
		/// Set once in the constructor; it names the model type under which this node is placed,
		/// for example BStory for openings, roofs, ceilings, chimneys and doors, and BEnvironment
		/// for buildings.
		/// </summary>
		readonly Type parentType;
		
		/// <summary>
		/// Type des Objektes, für welches die QuantityElemente gefunden werden können
		/// </summary>
		readonly Type _type;

        /// <summary>
        /// Each node appends to this list and never clears it, so calling GetQuantities or
        /// CreateElementInfo again on the same node adds its rows a second time.
        /// </summary>
        private readonly List<ElementInfo> _outDataList = new List<ElementInfo>();
		/// <summary>
		/// Sammelt alle wichtige Informationen eines Elementes
		/// </summary>
		public List<ElementInfo> OutDataList
		{
			get { return _outDataList; }
		}
		
		/// <summary>
		/// Bezeichnung des Elementes
		/// </summary>
		protected string name; 
		/// <summary>
		/// Speichert alle QuantityNode-Typen, welche Kindelemente zum jetzigen Element sind
		/// </summary>
		protected List<Type> childTypes = new List<Type>();   
		/// <summary>
		/// Speichert Informationen des Details Fensters für das jewalige QuantityElement
		/// </summary>
		public List<AnyBaseInformation> detailsInformationList; //Informationen, die zum Details ausgegeben werden
        
		/// <summary>
		/// When false, the detail-view columns hold bare numbers without the unit token; the
		/// element-view rows always pass true.
		/// </summary>
		public bool addUnit; // createElementInfo-Ausgabe: Einheit anhängen oder nicht
		
		/// <summary>
		/// These fields keep their last values between calls, so a node that is reused for several
		/// parts shows the previous part's values for any field the current part does not provide.
		/// </summary>
		protected double length; //Länge der Elemente      
		protected double height; //Höhe der Elemente       
		protected double width;  //Breite der Elemente      
		protected double area; // Fläche der Wand, des Elementes
		protected double volume; // Volumen des Elementes
		
		/// <summary>
		/// Stays null until an area or length result with a formula has been read.
		/// </summary>
		protected string   lengthFormula;
		protected string   areaFormula;
		
		///<summary>
		/// Formel für die Volumenberechnung
		///</summary>
		protected internal static string volumeFormula;   
		
		/// <summary>
		/// Registrierter Name des jetzigen QuantityElements
		/// </summary>
		protected string baseName;
		
		/// <summary>
		/// Zusätzliche Texte, die an die Ausgabe des Elementes angehängt werden
		/// </summary>
		protected List<string> showElementInfoList = new List<string>();
		
		/// <summary>
		/// Erstellt eine neue Instanz der XXX-Klasse.
		/// </summary>
		protected QuantityNode(Type type, Type parentType)
		{
			this._type = type;
			this.parentType = parentType;
			// The registered name is fetched once here, while GetName looks it up again from _type
			// whenever name is empty.
			baseName = Brivelin.CyCore.Application.GetRegisteredBaseObjectName(type);
			addUnit = true;
		} // ctor()

        //============================================================================
        // Properties
        // -----------------------------------------------------------
        /// <summary>
        /// Gets the parent type.
        /// </summary>
        public Type ParentType
		{
			get { return parentType; }
		} // get
        
		public virtual string AreaExpression
		{
			get { return ResourceHelper.GetString("strArea"); }
		}
		
		public virtual string LengthExpression
		{
			get { return ResourceHelper.GetString("strLength"); }
		}
		
		public virtual string DepthExpression
		{
			get { return ResourceHelper.GetString("strDepth"); }
		}
		//============================================================================
		// Methods

		public virtual void CreateElementInfo(List<AnyBaseInformation> detInfoList)
		{//Listeneintrag für die DetailsForm erstellen
			var info = new ElementInfo(name); //Namenseintrag des Elementes in Liste schreiben
			_outDataList.Add(info);
		}//createElementInfo()

		public virtual void AppendElementInfo(string text, string content, UnitType uTyp)
		{
			var info = new ElementInfo(text, content, uTyp);
			_outDataList.Add(info);
		}

		public virtual void AppendElementInfo(string text, string content)
		{
			var info = new ElementInfo(text, content);
			_outDataList.Add(info);
		}
		
		/// <summary>
		/// Reads the length, area and volume through whichever provider interfaces the element
		/// implements; a value whose interface is missing keeps its earlier value.
		/// </summary>
		public virtual void GetQuantities(IBaseObject element)
		{
			var tmpX = element as ILengthProvider;
			if (tmpX != null)
			{
				length = tmpX.GetLength();
				var tmpLRes = tmpX.GetLengthResult();
				if (tmpLRes != null)
				{
					lengthFormula = tmpLRes.Formula;
				}
			}
			var tmpY = element as IAreaProvider;
			if (tmpY != null)
			{
				area = tmpY.GetArea();
				AreaResult tmpARes = tmpY.GetAreaResult();
				if (tmpARes != null)
				{
					areaFormula = tmpARes.Formula;
					// Only walls take the area from the area result, so for other elements the
					// GetArea value stays and the result supplies only the formula.
					if (element is BaseWall)
					{
						area = tmpARes.Area;
					}
				}
			}
			var tmpZ = element as IVolumeProvider;
			if (tmpZ != null)
			{
				volume = tmpZ.GetVolume();
				var tmpVRes = tmpZ.GetVolumeResult();
				if (tmpVRes != null)
				{
					// volumeFormula is static, so the most recently read element sets it for every
					// node.
					volumeFormula = tmpVRes.Formula;
				}
			}
		}
		
		public virtual void CreateDetailsInformation(List<AnyBaseInformation> detInfoList)
		{
		}
		
		public virtual void GetHeaderCaptions(List<string> header)
		{
		}

		/// <summary>
		/// nur selects the output: 1 gives area only, 2 gives volume only, and any other value
		/// gives both; zero or negative values are never written.
		/// </summary>
		internal void AppendAreaAndVolumeInfo(int nur)
		{
			ElementInfo info;
			if (area > 0 && nur != 2)
			{
				info = new ElementInfo(AreaExpression, CreateUnitFromValue(area, UnitType.Area, true));
				_outDataList.Add(info);
			}
			
			if (volume > 0 && nur != 1)
			{
				info = new ElementInfo(ResourceHelper.GetString("strVolume"), CreateUnitFromValue(volume, UnitType.Volume, true));
				_outDataList.Add(info);
			}
		}
		
		internal void AppendShowElementInfoList()
		{
			if (showElementInfoList.Count > 0)
			{
				for (int i = 0; i < showElementInfoList.Count; i++)
				{
					// A blank label places the extra text in the value column beneath the
					// element's own rows.
					var info = new ElementInfo(" ", showElementInfoList[i], default(UnitType));
					_outDataList.Add(info);
				}
			}//if
		}//AppendShowElementInfoList
		
		public string AreaFormula
		{
			get
			{
				return areaFormula;
			}
		}
		
		/// <summary>
		/// Falls back to the registered type name when no display name has been set, for example
		/// before a building's object name has been read.
		/// </summary>
		public virtual string GetName(IBaseObject element)
		{
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}
			return Brivelin.CyCore.Application.GetRegisteredBaseObjectName(_type);
		}
		//============================================================================
		// Properties
        // -----------------------------------------------------------
		// -----------------------------------------------------------
		public string BaseName
		{
			get
			{
				return baseName;
			}
		}
		
		/// <summary>
		/// Gibt eine Listen mit den Bezeichnungen der ChildTypes des jeweiligen Objektes zurück
		/// </summary>
		public List<Type> ChildTypes
		{
			get
			{
				return childTypes;
			}
		}

		
        //============================================================================
        // Properties
        // -----------------------------------------------------------

		/// <summary>
		/// Gets the type of the base object
		/// </summary>
		public Type Type
		{
			get { return _type; }
		}
	
		public List<AnyBaseInformation> DetailsInformationList
		{
			get
			{
				return detailsInformationList;
			}
		}
		
        //============================================================================
        // Helper Static Methods
        // -----------------------------------------------------------
		internal static IQuantityNode FindByNodeType(List<IQuantityNode> childTypeList, Type quantityType)
		{
			var childTypeBase = quantityType;
			return childTypeList.Find(delegate(IQuantityNode node)
			                         {
			                         	var qn = node as QuantityNode;
			                         	if (qn == null)
			                         	{
			                         		return false;
			                         	}
			                         	return childTypeBase == qn._type;
			                         });
		}
		
		/// <summary>
		/// Compares the concrete node class, not the model type it handles; both finders return
		/// null on no match and skip entries that are not QuantityNode.
		/// </summary>
		internal static IQuantityNode FindByRuntimeType(List<IQuantityNode> childTypeList, Type quantityType)
		{
			var qnType = quantityType;
			return childTypeList.Find(delegate(IQuantityNode node)
			                         {
			                         	var qn = node as QuantityNode;
			                         	if (qn == null)
			                         	{
			                         		return false;
			                         	}
			                         	return qnType == qn.GetType();
			                         });
		}
		//============================================================================
		// Helper Methods
		protected string CreateUnitFromValue(double value, UnitType unitType, bool addUnitToken)
		{
			try
			{
				//Format the value as defined in Fenvivan
				var unit = (Unit)GlobalConfig.Units[(int)unitType].Clone();
				return unit.FormatValue(value, addUnitToken);
			}
			catch (Exception)
			{
				// If the units configuration is missing or fails, the value falls back to two
				// decimals with no unit, for example 12.5 becomes "12.50".
				return value.ToString("0.00");
			}
		}
	}
}
