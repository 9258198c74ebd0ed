using System;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Quantities;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Collections;
using Brivelin.PlugIns.Quantities.Visibilities;

using Brivelin.CyAEC.Elements;
using Roof = Brivelin.CyAEC.Elements.Roof;

namespace Brivelin.PlugIns.Quantities {
	/// <summary>
	/// Loading reads fields by name and gates newer ones on DataVersion; adding a field needs a new
	/// version step in the serialization constructor and in GetObjectData.
	/// </summary>
	[Serializable]
	[Brivelin.PrilaZo.Attributes.ClassVersionAttribute(3)]
	public class QuantitiesVisualizerProperties : BaseProperties,
		ICyDialogPageProvider,
		ICyDialogDefaultsProvider {

		/// <summary>
		/// Version of Data
		/// </summary>
		private const int m_cDataVersion = 3;
		/// <summary>
		/// Defaults in volume units: 1e-3 for dissection, 1e-5 for output; also used when defaults
		/// or saved data lack the values.
		/// </summary>
		private const double Default_MinDissectionVolume = (1e-3);
		
		private const double Default_MinVolume = (1e-5);
		private bool m_bAutoAdjust;
		private readonly QuantitiesVisibilityCollList m_visibilities;
		private readonly AECModelNodeList m_lstCheckedModelNodes;
		private bool m_bShowDissectedAreas;
		private bool m_bShowAreaFormula;
		private readonly TextData m_AreaFormulaTextData;
		private bool m_bShowDissectedVolumes;
		private double m_MinDissectionVolume;
		private double m_dMinVolume;
		/// <summary>
		/// Guids of the checked model nodes, used for serialization
		/// </summary>
		private Brivelin.CyCore.Collections.GuidCollList m_checkedModelNodes;

		public QuantitiesVisualizerProperties() : base(typeof(BQuantitiesVisualizer), 0) {
			DataVersion						= m_cDataVersion;
			m_bAutoAdjust					= true;
			m_visibilities					= CreateDefaultVisibilities();
			m_lstCheckedModelNodes			= new AECModelNodeList();
			m_bShowDissectedAreas			= true;
			m_bShowAreaFormula				= true;
			m_AreaFormulaTextData			= CreateDefaultAreaFormulaTextData();
			m_bShowDissectedVolumes			= false;
			m_MinDissectionVolume			= Default_MinDissectionVolume;
			m_dMinVolume					= Default_MinVolume;
		}

		public QuantitiesVisualizerProperties(QuantitiesVisualizerProperties source)
			: base(source) {

			if(source == null) {
				throw new BaseArgumentNullException("source", "Trying to initialize a 'QuantitiesVisualizerProperties' object using a null reference.");
			}
			
			// The readonly lists and text data must exist before CopyValuesTo, because Fill clears
			// and refills the target's instances instead of replacing them.
			m_visibilities					= new QuantitiesVisibilityCollList();
			m_lstCheckedModelNodes			= new AECModelNodeList();
			m_AreaFormulaTextData			= new TextData();
			source.CopyValuesTo(this);
		}

		/// <summary>
		/// Initializes a new instance of 'QuantitiesVisualizerProperties'
		/// </summary>
		/// <param name="info">The serialization info.</param>
		/// <param name="context">The streaming context.</param>
		protected QuantitiesVisualizerProperties(SerializationInfo info, StreamingContext context)
			: base(info, context) {

			m_bAutoAdjust		= info.GetBoolean("AutoAdjustElements");
			m_visibilities		= (QuantitiesVisibilityCollList)info.GetValue("Visibilities", typeof(QuantitiesVisibilityCollList));
			// Only Guids are stored; the model nodes are resolved later in
			// OnReconstructReferences, once the document is loaded, so the list starts empty here.
			m_checkedModelNodes	= (Brivelin.CyCore.Collections.GuidCollList)info.GetValue("CheckedModelNodes", typeof(Brivelin.CyCore.Collections.GuidCollList));
			m_lstCheckedModelNodes	= new AECModelNodeList(m_checkedModelNodes.Count);

			// Each version block falls back to defaults if its entries are missing; files older
			// than version 1 get default text data and leave the other fields unset here.
			if(DataVersion >= 1) {
				try {
					m_bShowDissectedAreas	= info.GetBoolean("ShowDissectedAreas");
					m_bShowAreaFormula		= info.GetBoolean("ShowAreaFormula");
					m_AreaFormulaTextData	= (info.GetValue("AreaFormulaTextData", typeof(TextData)) as TextData);
				}
				catch {
					// The fallback turns areas and formulas off, unlike the new-object
					// constructor, which turns them on.
					m_bShowDissectedAreas	= false;
					m_bShowAreaFormula		= false;
					m_AreaFormulaTextData			= CreateDefaultAreaFormulaTextData();
				}
			}
			else {
				m_AreaFormulaTextData			= CreateDefaultAreaFormulaTextData();
			}
			if(DataVersion >= 2) {
				try {
					m_bShowDissectedVolumes = info.GetBoolean("ShowDissectedVolumes");
				}
				catch {
					m_bShowDissectedVolumes = false;
				}
			}
			if(DataVersion >= 3) {
				try {
					m_MinDissectionVolume = info.GetDouble("VolumeDissectionThreshold");
					m_dMinVolume = info.GetDouble("VolumeOutputThreshold");
				}
				catch {
					m_MinDissectionVolume = Default_MinDissectionVolume;
					m_dMinVolume = Default_MinVolume;
				}
			}
			else {
				m_MinDissectionVolume = Default_MinDissectionVolume;
				m_dMinVolume = Default_MinVolume;
			}
		}
		
		/// <summary>
		/// Gets the dialog's title.
		/// </summary>
		public override string DialogTitle {
			get {
				return ResourceHelper.GetString("strVisualizerProperties");
			}
		}

		/// <summary>
		/// Builds references after loading from file.
		/// </summary>
		/// <remarks>
		/// Sets the entitys in the list 'm_lstCheckedModelNodes'.
		/// </remarks>
		public override void OnReconstructReferences() {
			base.OnReconstructReferences();
			if(m_checkedModelNodes == null) return;

			BaseObject baseObject = Parent as BaseObject;
			if(baseObject == null) return;

			IAECModelNode modelNode;
			foreach(Guid guid in m_checkedModelNodes) {
				// Empty Guids and Guids that no longer resolve to a model node in the document are
				// skipped, so deleted nodes drop out of the list.
				if(guid != Guid.Empty) {
					modelNode = baseObject.Document.FindBaseObjectByGuid(guid) as IAECModelNode;
					if(modelNode != null) {
						m_lstCheckedModelNodes.Add(modelNode);
					}
				}
			}
		}
		
		/// <summary>
		/// Enables or disables auto adjusting of inserted elements.
		/// </summary>
		public bool AutoAdjustElements {
			get {return m_bAutoAdjust;}
			set {m_bAutoAdjust = value;}
		}

		/// <summary>
		/// Gets visibility parameters for all elements
		/// </summary>
		public QuantitiesVisibilityCollList Visibilities  {
			get {return m_visibilities;}
		}
		
		/// <summary>
		/// A list of all checked model nodes
		/// </summary>
		public AECModelNodeList CheckedModelNodes {
			get	{	return m_lstCheckedModelNodes;	}
		}

		/// <summary>
		/// Enables or disables showing of dissected areas.
		/// </summary>
		public bool ShowDissectedAreas {
			get {return m_bShowDissectedAreas;}
			set {m_bShowDissectedAreas = value;}
		}

		/// <summary>
		/// Enables or disables showing of area calculation formulas.
		/// </summary>
		public bool ShowAreaFormula {
			get {return m_bShowAreaFormula;}
			set {m_bShowAreaFormula = value;}
		}

		/// <summary>
		/// Gets the area formula's text data: size, alignment...
		/// </summary>
		public TextData AreaFormulaTextData {
			get {return m_AreaFormulaTextData;}
		}

		/// <summary>
		/// Gets or sets whether volumes shout be dissected 
		/// </summary>
		public bool ShowDissectedVolumes {
			get {return m_bShowDissectedVolumes;}
			set {m_bShowDissectedVolumes = value;}
		}

		/// <summary>
		/// Gets or sets the minimum dissection volume
		/// </summary>
		public double VolumeDissectionThreshold {
			get {return m_MinDissectionVolume;}
			set {m_MinDissectionVolume = value;}
		}

		/// <summary>
		/// Gets or sets the minimum output volume
		/// </summary>
		public double VolumeOutputThreshold {
			get {return m_dMinVolume;}
			set {m_dMinVolume = value;}
		}

		/// <summary>
		/// Copies the data from this instance to the destination instance.
		/// </summary>
		/// <param name="destination">The destination instance to copy values to.</param>
		public override void CopyValuesTo(CyDialogData destination) {
			if(Object.ReferenceEquals(destination, null)) {
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself would clear the lists in Fill before reading them, so it is
			// skipped.
			if(Object.ReferenceEquals(destination, this)) {
				return;
			}
			// cast the destination object
			QuantitiesVisualizerProperties destProperties = destination as QuantitiesVisualizerProperties;
			if(destProperties == null) {
				throw new BaseArgumentException("Parameter 'destination' is not of type 'QuantitiesVisualizerProperties'!");
			}
			Fill(destProperties);
		}
		
		/// <summary>
		/// Adds one or more dialog pages to the given 'CyDialogPage' container
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args) {
			if(args == null) return false;

			QuantitiesVisualizerPropertiesPage visualizerProperties = new QuantitiesVisualizerPropertiesPage();
			visualizerProperties.ListImage = ResourceHelper.LoadBitmap("imgVisualizerPage32");
			visualizerProperties.TreeImage = ResourceHelper.LoadBitmap("imgVisualizerPage16");
			visualizerProperties.SetDataReference(this);
			if(args.ParentPageNode != null) {
				args.ParentPageNode.PageNodes.Add(visualizerProperties);
			}
			else {
				args.PageContainer.PageNodes.Add(visualizerProperties);
			}
			return true;
		}

		/// <summary>
		/// Sets the dialog data from the defaults.
		/// </summary>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			if(category == null) return false;

			m_bAutoAdjust			= category.GetValue<bool>("AutoAdjustElements", true);
			m_bShowDissectedAreas	= category.GetValue<bool>("ShowDissectedAreas", true);
			m_bShowAreaFormula		= category.GetValue<bool>("ShowAreaFormula", true);
			// The text data reads its own values from the same event args; the visibilities and
			// checked model nodes are not part of the defaults.
			m_AreaFormulaTextData.ReadDefaults(eventArgs);
			m_bShowDissectedVolumes = category.GetValue<bool>("ShowDissectedVolumes", false);
			m_MinDissectionVolume	= category.GetValue<double>("VolumeDissectionThreshold", Default_MinDissectionVolume);
			m_dMinVolume			= category.GetValue<double>("VolumeOutputThreshold", Default_MinVolume);
			return true;
		}

		/// <summary>
		/// Stores the dialog's properties as default settings.
		/// </summary>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
			if(category == null) return false;

			category.SetValue("AutoAdjustElements",			m_bAutoAdjust);
			category.SetValue("ShowDissectedAreas",			m_bShowDissectedAreas);
			category.SetValue("ShowAreaFormula",			m_bShowAreaFormula);
			m_AreaFormulaTextData.WriteDefaults(eventArgs);
			category.SetValue("ShowDissectedVolumes",		m_bShowDissectedVolumes);
			category.SetValue("VolumeDissectionThreshold",	m_MinDissectionVolume);
			category.SetValue("VolumeOutputThreshold",		m_dMinVolume);

			// The result reflects only whether persisting succeeded; the values are already set in
			// the category either way.
			return category.Configuration.PersistChanges();
		}

		public override object Clone() {
			return new QuantitiesVisualizerProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) {
			// Always written as the current version, so a saved file holds every field the loader
			// expects for that version.
			DataVersion = m_cDataVersion;
			base.GetObjectData(info, context);
			info.AddValue("AutoAdjustElements", m_bAutoAdjust);
			info.AddValue("Visibilities", m_visibilities);

			// The Guid list is rebuilt from the live node list on every save; nodes that are not
			// BaseObjects are dropped.
			if(m_checkedModelNodes == null) {
				m_checkedModelNodes = new Brivelin.CyCore.Collections.GuidCollList();
			}
			else {
				m_checkedModelNodes.Clear();
			}
			BaseObject baseObject;
			foreach(IAECModelNode modelNode in m_lstCheckedModelNodes) {
				baseObject = modelNode as BaseObject;
				if(baseObject != null) {
					m_checkedModelNodes.Add(baseObject.ObjectGuid);
				}
			}
			info.AddValue("CheckedModelNodes", m_checkedModelNodes);

			info.AddValue("ShowDissectedAreas", m_bShowDissectedAreas);
			info.AddValue("ShowAreaFormula", m_bShowAreaFormula);
			info.AddValue("AreaFormulaTextData", m_AreaFormulaTextData);
			info.AddValue("ShowDissectedVolumes", m_bShowDissectedVolumes);
			info.AddValue("VolumeDissectionThreshold", m_MinDissectionVolume);
			info.AddValue("VolumeOutputThreshold", m_dMinVolume);
		}

		/// <summary>
		/// Gets the list items for the visualizer
		/// </summary>
		internal BaseObjectCollList CreateItemList() {
			BaseObjectCollList collList = new BaseObjectCollList();
			if(m_lstCheckedModelNodes.Count > 0) {
				// The first item is a placeholder foil that owns the checked stories, followed by
				// all foils of those stories; with no checked nodes the list is empty.
				BFoil fakeFoil = new BFoil(null, string.Empty, null);
				collList.Add(fakeFoil);

				BStory story;
				foreach(IAECModelNode modelNode in m_lstCheckedModelNodes) {
					story = modelNode as BStory;
					if(story != null) {
						collList.AddRange(story.Foils.BaseObjectList);
						fakeFoil.BaseObjectList.Add(story);
					}
				}
			}
			return collList;
		}

		/// <summary>
		/// Gets types of object which should be made semi transparent.
		/// </summary>
		internal TypeList CreateTransparentList() {
			TypeList typeList = new TypeList();

			// Only visible entries contribute, and each type appears once even if several
			// visibilities list it.
			foreach(QuantitiesVisibility visibility in m_visibilities) {
				if(visibility.Visible == true) {
					foreach(Type type in visibility.ObjectsToBeTransparent) {
						if(!typeList.Contains(type)) {
							typeList.Add(type);
						}
					}
				}
			} // for each

			return typeList;
		}

		/// <summary>
		/// Gets types of object which should be made invisible.
		/// </summary>
		internal TypeList CreateInvisibleList() {
			TypeList typeList = new TypeList();

			foreach(QuantitiesVisibility visibility in m_visibilities) {
				if(visibility.Visible == true) {
					foreach(Type type in visibility.ObjectsToBeInvisible) {
						if(!typeList.Contains(type)) {
							typeList.Add(type);
						}
					}
				}
			} // for each

			return typeList;
		}

		/// <summary>
		/// Updates the settings of the FormulaCreator
		/// </summary>
		internal void UpdateFormulaCreator() {
			// Writes to shared FormulaCreator settings, so the last properties object to call this
			// decides the values for every consumer.
			FormulaCreator.DissectionSettings.Enabled			= m_bShowDissectedVolumes;
			FormulaCreator.DissectionSettings.MinDissectionVolume	= m_MinDissectionVolume;
			FormulaCreator.Settings.VolumeThreshold				= m_dMinVolume;
		}

		/// <summary>
		/// The checked stories' foils, behind the foil that holds the stories (CreateItemList).
		/// </summary>
		internal BaseObjectCollList GetBaseObjectsFromSelectedNodes() {
			return CreateItemList();
		}

		/// <summary>
		/// The objects the visualizer draws quantities for: those of the checked nodes.
		/// </summary>
		internal BaseObjectCollList GetActiveBaseObjects() {
			return CreateItemList();
		}

		/// <summary>
		/// The element types whose TransparentVisualization the pane switches on: the visible
		/// visibilities' objects to be transparent (CreateTransparentList).
		/// </summary>
		internal TypeList GetTypesToMakeOpaque() {
			return CreateTransparentList();
		}

		/// <summary>
		/// The element types the pane takes out of the views: the visible visibilities' objects to
		/// be invisible (CreateInvisibleList).
		/// </summary>
		internal TypeList GetTypesToMakeTransparent() {
			return CreateInvisibleList();
		}

		/// <summary>
		/// After the properties changed: the formula settings follow the applied values.
		/// </summary>
		internal void ResetCachedVisibilites() {
			UpdateFormulaCreator();
		}

		/// <summary>
		/// Thresholds read from the defaults that are not positive fall back to their defaults, and
		/// the formula settings follow.
		/// </summary>
		internal void ValidateProperties() {
			if(!(m_MinDissectionVolume > 0.0)) {
				m_MinDissectionVolume = Default_MinDissectionVolume;
			}
			if(!(m_dMinVolume > 0.0)) {
				m_dMinVolume = Default_MinVolume;
			}
			UpdateFormulaCreator();
		}

		private void Fill(QuantitiesVisualizerProperties target) {
			target.m_bAutoAdjust = this.m_bAutoAdjust;
			target.m_visibilities.Clear();
			// The same visibility objects are added, not copies, so source and target share them
			// and changing Visible on one affects both.
			target.m_visibilities.AddRange(this.m_visibilities);
			target.m_lstCheckedModelNodes.Clear();
			target.m_lstCheckedModelNodes.AddRange(m_lstCheckedModelNodes);
			target.m_bShowDissectedAreas	= this.m_bShowDissectedAreas;
			target.m_bShowAreaFormula		= this.m_bShowAreaFormula;
			// Copies into the target's existing TextData because the field is readonly.
			this.m_AreaFormulaTextData.CopyValuesTo(target.m_AreaFormulaTextData);
			target.m_bShowDissectedVolumes		= this.m_bShowDissectedVolumes;
			target.m_MinDissectionVolume	= this.m_MinDissectionVolume;
			target.m_dMinVolume				= this.m_dMinVolume;
		}

		private static QuantitiesVisibilityCollList CreateDefaultVisibilities() {
			// The capacity is only an initial size; the list ends with many more entries, and
			// their order sets the order in the tree.
			QuantitiesVisibilityCollList visibilityList = new QuantitiesVisibilityCollList(3);
			visibilityList.Add(new SupportVisibility(Brivelin.CyAEC.Elements.BaseSupport.SupportAreaType.InsideArea));
			visibilityList.Add(new SupportVisibility(Brivelin.CyAEC.Elements.BaseSupport.SupportAreaType.OutsideArea));
			visibilityList.Add(new SupportVisibility());

			visibilityList.Add(new WallVisibility(WallAreaType.InsideArea));
			visibilityList.Add(new WallVisibility(WallAreaType.OutsideArea));
			visibilityList.Add(new WallVisibility());

			visibilityList.Add(new FloorVisibility(QuantitiesType.Area));
			visibilityList.Add(new FloorVisibility(QuantitiesType.Volume));
			visibilityList.Add(new FloorVisibility(QuantitiesType.Length));

			visibilityList.Add(new CeilingVisibility(QuantitiesType.Area));
			visibilityList.Add(new CeilingVisibility(QuantitiesType.Volume));
			visibilityList.Add(new ChimneyVisibility(BaseChimney.AreaType.Vertical));
			visibilityList.Add(new ChimneyVisibility(BaseChimney.AreaType.Horizontal));
			visibilityList.Add(new ChimneyVisibility());

			visibilityList.Add(new RoomVisibility(BRoom.AreaType.Full));
			visibilityList.Add(new RoomVisibility(BRoom.AreaType.Net));
			visibilityList.Add(new RoomVisibility(BRoom.AreaType.Support));
			visibilityList.Add(new RoomVisibility(BRoom.AreaType.Usable));
			visibilityList.Add(new RoomVisibility(BRoom.AreaType.Traffic));
			visibilityList.Add(new RoomVisibility(BRoom.VolumeType.Net));
			visibilityList.Add(new RoomVisibility(BRoom.VolumeType.Support));

			visibilityList.Add(new StoryVisibility(0));
			visibilityList.Add(new StoryVisibility(1));
			visibilityList.Add(new StoryData(QuantitiesType.Area));
			visibilityList.Add(new StoryData(QuantitiesType.Volume));

			visibilityList.Add(new RoofVisibility(Roof.RoofAreaType.All));
			visibilityList.Add(new RoofVisibility(Roof.RoofLengthType.Eave));
			visibilityList.Add(new RoofVisibility(Roof.RoofLengthType.Ridge));
			visibilityList.Add(new RoofVisibility(Roof.RoofLengthType.Gable));
			visibilityList.Add(new RoofVisibility(Roof.RoofLengthType.Hip));
			visibilityList.Add(new RoofVisibility(Roof.RoofLengthType.Valley));

			return visibilityList;
		}

		private static TextData CreateDefaultAreaFormulaTextData() {
			TextData textData = new TextData();
			textData.WorldHeight	= 2.5;
			textData.HAlign		= HAlignment.Center;
			textData.VAlign		= VAlignment.Center;
			return textData;
		}
	} // QuantitiesVisualizerProperties
} // Brivelin.PlugIns.Quantities
