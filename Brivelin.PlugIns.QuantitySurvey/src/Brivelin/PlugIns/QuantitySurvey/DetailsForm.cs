/*
 * Shows quantity survey results for building elements in a window of tabbed grids, one grid per
 * element kind, and exports them as a report. The constructor takes a flat list of results, each
 * tagged by its first feature. It sorts each result into a per-kind list and into the current
 * story, and it parses rooms, walls and ceilings further into child layer or face records, using
 * marker entries in their feature lists. It then captions the grid columns by position from
 * resource strings, hides the columns left without a caption, binds each grid to its list and sets
 * display options. Closing the print drop-down syncs the checked popup items into a shared element
 * list, rebuilds the printing tree and recomputes a result list from it. The export button writes
 * the buildings gathered in the constructor.
 */
namespace Brivelin.PlugIns.QuantitySurvey {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;
	using Brivelin.CyCore;
	using Brivelin.CyCore.Export;
	using Brivelin.CyAEC.Model;
	using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
	using Brivelin.CyCore.Quantities;

	/// <summary>
	/// Clase que parseara los cubes y visualizara las propiedades que posee de los elementos
	/// </summary>
	public class DetailsForm:System.Windows.Forms.Form {
		/// <summary>
		/// Holds the result list rebuilt by ApplyPrintSelection. The constructor resets it to an
		/// empty list and never copies its results argument into it.
		/// </summary>
		System.Collections.Generic.List<AnyBaseInformation> _results = new System.Collections.Generic.List<AnyBaseInformation>();
		/// <summary>
		/// Buildings created from "BBuilding" results, in input order. This is the only collection
		/// Export hands to the report, so elements reach the export only through these buildings'
		/// stories.
		/// </summary>
		System.Collections.Generic.List<BuildingQuantityInformation> _buildings = new System.Collections.Generic.List<BuildingQuantityInformation>();
		/// <summary>
		/// From here down, one list per element kind. Each parsed element is added both to its list
		/// here and to the current story's matching list, so the grids and the export share the
		/// same element objects.
		/// </summary>
		System.Collections.Generic.List<BaseInformationRoom> _roominfos = new System.Collections.Generic.List<BaseInformationRoom>();
		System.Collections.Generic.List<BaseInformationWall> _wallsinfos = new System.Collections.Generic.List<BaseInformationWall>();
		System.Collections.Generic.List<BaseInformationDoor> _doorsinfos = new System.Collections.Generic.List<BaseInformationDoor>();
		System.Collections.Generic.List<BaseInformationWinCon> _winconsinfos = new System.Collections.Generic.List<BaseInformationWinCon>();
		System.Collections.Generic.List<BaseInformationWin> _winsinfos = new System.Collections.Generic.List<BaseInformationWin>();
		System.Collections.Generic.List<BaseInformationSupport> _suppsinfos = new System.Collections.Generic.List<BaseInformationSupport>();
		System.Collections.Generic.List<BaseInformationCeiling> _ceilsinfos = new System.Collections.Generic.List<BaseInformationCeiling>();
		System.Collections.Generic.List<BaseInformationChimney> _chimsinfos = new System.Collections.Generic.List<BaseInformationChimney>();
		System.Collections.Generic.List<BaseInformationRoof> _roofsinfos = new System.Collections.Generic.List<BaseInformationRoof>();

		/// <summary>
		/// Each of these holds the same list instance as its typed field and is then assigned as a
		/// grid's DataSource.
		/// </summary>
		object _roomsSource,_wallsSource,_doorsSource,_winConsSource,_winsSource,_suppsSource,_ceilsSource,_chimsSource,_roofsSource;
		/// <summary>
		/// The popup list view whose items' Checked state and Tag are read by ApplyPrintSelection
		/// to decide what goes into the shared print list.
		/// </summary>
		QuantityPrintingListView _listviewQuantityElements;
		/// <summary>
		/// Popup container that shows the list view when the print drop-down button opens.
		/// </summary>
		Infragistics.Win.Misc.UltraPopupControlContainer popup_PrintingElements;

		/// <summary>
		/// Constructor 
		/// </summary>
		/// <param name="results"></param>
		internal DetailsForm(System.Collections.Generic.List<AnyBaseInformation> results) {
			// Must run first, because every following step uses designer-created controls such as
			// the export button, the drop-down and the nine grids.
			InitializeComponent ( );
			// Export starts disabled, so the button can be used only if the loop below finds a
			// result with features.
			this.btnExportResults.Enabled = false;

			// Creamos el listView
			_listviewQuantityElements = new QuantityPrintingListView ( );
			_listviewQuantityElements.Select ( );

			// Se lo añadimos al popup
			this.popup_PrintingElements = new Infragistics.Win.Misc.UltraPopupControlContainer ( );
			// The list view is shown inside the popup, so its checkboxes are the user's print
			// selection.
			this.popup_PrintingElements.PopupControl = _listviewQuantityElements;
			// Le damos un tamaño
			this.popup_PrintingElements.PopupControl.Width = 130;
			// Popup size in pixels: 130 wide by 180 high.
			this.popup_PrintingElements.PopupControl.Height = 180;

			// Finalmente se lo asignamos al botón
			this.dropDownPrintElements.PopupItem = popup_PrintingElements;

			// Listas de elementos que tenemos
			_results = new System.Collections.Generic.List<AnyBaseInformation> ( );
			// These replace the instances made by the field initializers with fresh empty lists
			// before the loop fills them; nothing holds the old instances at this point.
			_buildings = new System.Collections.Generic.List<BuildingQuantityInformation>();
			_roominfos = new System.Collections.Generic.List<BaseInformationRoom>();
			_wallsinfos = new System.Collections.Generic.List<BaseInformationWall>();
			_doorsinfos = new System.Collections.Generic.List<BaseInformationDoor>();
			_winconsinfos = new System.Collections.Generic.List<BaseInformationWinCon>();
			_winsinfos = new System.Collections.Generic.List<BaseInformationWin>();
			_suppsinfos = new System.Collections.Generic.List<BaseInformationSupport>();
			_ceilsinfos = new System.Collections.Generic.List<BaseInformationCeiling>();
			_chimsinfos = new System.Collections.Generic.List<BaseInformationChimney>();
			_roofsinfos = new System.Collections.Generic.List<BaseInformationRoof>();

			// Repartimos cada resultado en la lista que le corresponde
			BuildingQuantityInformation buildingInformation = new BuildingQuantityInformation ( );
			StoryQuantityInformation actualStory = new StoryQuantityInformation ( );
			// Results are handled in order, and the first feature is the type tag. A "BBuilding"
			// starts a new building, and a "BStory" joins the latest building and receives every
			// element that follows. Elements before the first "BStory" go into the story made at
			// line 75, which belongs to no building. Such elements show in the grids but not in
			// the export.
			foreach (AnyBaseInformation result in results) {
				// The button ends up reflecting only the last result; with no results it stays
				// disabled from line 44.
				this.btnExportResults.Enabled = result.FeatureList.Count > 0;
				// Skipping empty results keeps the FeatureList[0] reads in both switches from
				// going out of range.
				if (result.FeatureList.Count == 0)
					continue;

				//Se crea la estructura de BuildingQuantityInformation i StoryQuantityInformation.
				switch (result.FeatureList[0]) {
					case "BBuilding":
						// The new building becomes the target for every following "BStory" until
						// the next "BBuilding".
						buildingInformation = new BuildingQuantityInformation ( result );
 						// The story list is created here so that line 88 can add to it. A "BStory"
 						// before any "BBuilding" is added to the building from line 74, which is
 						// never put in _buildings and so is not exported.
 						buildingInformation.StoryQuantityInfoList = new System.Collections.Generic.List<StoryQuantityInformation> ( );
						_buildings.Add ( buildingInformation );
						break;
					case "BStory":
						// The new story replaces actualStory, so every element result after it, up
						// to the next "BStory", is attached to this story.
						actualStory = new StoryQuantityInformation ( result );
						buildingInformation.StoryQuantityInfoList.Add ( actualStory );
						break;
				}
				// Element tags are handled in a separate switch from the building and story tags.
				// A tag matched by neither switch is ignored.
				switch (result.FeatureList[0]) {
					case "BRoom":
						// Rooms are the only kind parsed for two child lists. Both parsers scan
						// the same feature list independently, each looking for its own marker.
						BaseInformationRoom bir = new BaseInformationRoom ( result );
						// A room's feature list feeds both the floor layer parser and the wall
						// face parser. A list of exactly 8 entries gives the room neither.
						addInfoFloorLayer ( bir.FloorLayerInfoList, result );
						addInfoWallFaces ( bir.WallFacesInfoList, result );
						_roominfos.Add ( bir );
						actualStory.RoomDetailsInformationList.Add ( bir );
						break;
					case "BaseWall":
						// Walls get their layer records from "wallLayer" groups in the same
						// feature list.
						BaseInformationWall biw = new BaseInformationWall ( result );
						addInfoWallLayer ( biw.LayerInfoList, result );
						_wallsinfos.Add ( biw );
						actualStory.WallDetailsInformationList.Add ( biw );
						break;
					case "BaseDoor":
						BaseInformationDoor bid = new BaseInformationDoor ( result );
						_doorsinfos.Add ( bid );
						actualStory.DoorDetailsInformationList.Add ( bid );
						break;
					case "BaseWindowConstruction":
						BaseInformationWinCon bic = new BaseInformationWinCon ( result );
						_winconsinfos.Add ( bic );
						actualStory.WinConDetailsInformationList.Add ( bic );
						break;
					case "BaseWindow":
						BaseInformationWin biwin = new BaseInformationWin ( result );
						_winsinfos.Add ( biwin );
						actualStory.WinDetailsInformationList.Add ( biwin );
						break;
					case "BaseSupport":
						BaseInformationSupport bisupp = new BaseInformationSupport ( result );
						_suppsinfos.Add ( bisupp );
						actualStory.SuppDetailsInformationList.Add ( bisupp );
						break;
					case "BaseCeiling":
						BaseInformationCeiling bici = new BaseInformationCeiling ( result );
						// Ceilings get their layer records from "ceilLayer" groups. Doors,
						// windows, window constructions, supports, chimneys and roofs get no child
						// records.
						addCeilLayer ( bici.CeilLayerInfoList, result );
						_ceilsinfos.Add ( bici );
						actualStory.CeilDetailsInformationList.Add ( bici );
						break;
					case "BaseChimney":
						BaseInformationChimney bicc = new BaseInformationChimney ( result );
						_chimsinfos.Add ( bicc );
						actualStory.ChimDetailsInformationList.Add ( bicc );
						break;
					case "BaseRoofShape":
						BaseInformationRoof bir1 = new BaseInformationRoof ( result );
						_roofsinfos.Add ( bir1 );
						actualStory.RoofDetailsInformationList.Add ( bir1 );
						break;
				}
			} // foreach

			// Renombramos las columnas de los grids

			ColumnsNameWithLanguage( ultraGridRoom);
			// Captions are set while each grid still carries its designer bands, before the
			// element lists are bound further down. Each grid name picks its own caption set
			// inside ColumnsNameWithLanguage.
			ColumnsNameWithLanguage(ultraGridWall);
			ColumnsNameWithLanguage(ultraGridDoor);
			ColumnsNameWithLanguage(ultraGridWinCon);
			ColumnsNameWithLanguage(ultraGridWin);
			ColumnsNameWithLanguage(ultraGridSupp);
			ColumnsNameWithLanguage(ultraGridCeil);
			ColumnsNameWithLanguage(ultraGridChim);
			ColumnsNameWithLanguage(ultraGridRoof);
			
			// These fields and the grids share the same list instances. A plain List<T> raises no
			// change notifications, so items added after binding do not appear until a grid is
			// rebound.
			_roomsSource = _roominfos;
			_wallsSource = _wallsinfos;
			_doorsSource = _doorsinfos;
			_winConsSource = _winconsinfos;
			_winsSource = _winsinfos;
			_suppsSource = _suppsinfos;
			_ceilsSource = _ceilsinfos;
			_chimsSource = _chimsinfos;
			_roofsSource = _roofsinfos;
		
			// Enlazamos los datos
			this.ultraGridRoom.DataSource = _roomsSource;
			// Replaces the designer's BindingSource with the element list itself, so each grid
			// shows exactly the objects collected above.
			this.ultraGridWall.DataSource = _wallsSource;
			this.ultraGridDoor.DataSource = _doorsSource;
			this.ultraGridWinCon.DataSource = _winConsSource;
			this.ultraGridWin.DataSource = _winsSource;
			this.ultraGridSupp.DataSource = _suppsSource;
			this.ultraGridCeil.DataSource = _ceilsSource;
			this.ultraGridChim.DataSource = _chimsSource;
			this.ultraGridRoof.DataSource = _roofsSource;

			// Esto es para los expansion indicador
			ultraGridRoom.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			// The same expansion indicator style goes to all nine grids, including those with a
			// single band.
			ultraGridWall.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridDoor.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridSupp.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridWinCon.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridWin.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridCeil.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridChim.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			ultraGridRoof.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;
			
			// Esto es para las lineas
			ultraGridRoom.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			// The designer already sets RowConnectorStyle.None on each grid. This restates it on
			// the layouts after binding.
			ultraGridWall.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridDoor.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridSupp.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridWinCon.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridWin.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridCeil.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridChim.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridRoof.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			
			// Row selectors are turned off on the top band of every grid. Child bands are handled
			// below only for the room, wall and ceiling grids.
			ultraGridRoom.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False ;
			ultraGridWall.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridDoor.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridSupp.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridWinCon.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridWin.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridCeil.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridChim.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			ultraGridRoof.DisplayLayout.Bands[0].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			
			// Only band 0 is certain to exist, hence the Count checks before touching bands 1 and
			// 2.
			if (ultraGridRoom.DisplayLayout.Bands.Count > 1) {
				ultraGridRoom.DisplayLayout.Bands[1].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
				ultraGridRoom.DisplayLayout.Bands[1].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			}
			if (ultraGridRoom.DisplayLayout.Bands.Count > 2) {
				ultraGridRoom.DisplayLayout.Bands[2].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
				ultraGridRoom.DisplayLayout.Bands[2].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			}
			if (ultraGridWall.DisplayLayout.Bands.Count > 1) {
				ultraGridWall.DisplayLayout.Bands[1].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			}
			if (ultraGridCeil.DisplayLayout.Bands.Count > 1) {
				ultraGridCeil.DisplayLayout.Bands[1].Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			}
			// Only the room grid gets a column chooser button in the row selector header.
			ultraGridRoom.DisplayLayout.Override.RowSelectorHeaderStyle = Infragistics.Win.UltraWinGrid.RowSelectorHeaderStyle.ColumnChooserButton;
		} // DetailsForm

		/// <summary>
		/// Returns a constant and reads no form state.
		/// </summary>
		internal string TxtDetails {
			get {
				return "";
			}
		} // TxtDetails

		/// <summary>
		/// Este método se encarga de crear un objeto StoryQuantityInformation con la informacion de la planta correspondiente
		/// </summary>
		/// <param name="story"></param>
		/// <returns></returns>
		StoryQuantityInformation createStoryInformation(BaseInformationStory story) {
			// AddRange copies the element references into new lists. The story shares the element
			// objects with the form, but later additions to either set of lists do not reach the
			// other.
			StoryQuantityInformation qty = new StoryQuantityInformation ( );
			// The new story gathers every element the form holds, across all stories, not only
			// those of one story.
			qty.RoomDetailsInformationList.AddRange ( _roominfos );
			qty.WallDetailsInformationList.AddRange ( _wallsinfos );
			qty.DoorDetailsInformationList.AddRange ( _doorsinfos );
			qty.WinConDetailsInformationList.AddRange ( _winconsinfos );
			qty.WinDetailsInformationList.AddRange ( _winsinfos );
			qty.SuppDetailsInformationList.AddRange ( _suppsinfos );
			qty.CeilDetailsInformationList.AddRange ( _ceilsinfos );
			qty.ChimDetailsInformationList.AddRange ( _chimsinfos );
			qty.RoofDetailsInformationList.AddRange ( _roofsinfos );
			return qty;
		} // createStoryInformation
		
		/// <summary>
		/// Abre el diálogo de exportación y escribe el informe de cantidades de los edificios
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Export(object sender, EventArgs e) {
			// The report data object both carries the buildings and shows the export dialog.
			QuantitySurveyExport.QuantitySurveyReportData exportData = new QuantitySurveyExport.QuantitySurveyReportData ( );
			// The report gets the _buildings list built in the constructor. ApplyPrintSelection
			// never changes that list, so the print selection does not alter what is exported.
			exportData.QuantitySurveyList = _buildings;
			QuantitySurveyExport.QuantitySurveyReportWriter export = new QuantitySurveyExport.QuantitySurveyReportWriter ( exportData );
			// Set before the dialog is shown, so the dialog and the writer see the print flag from
			// the start.
			exportData.PrintDoc = true;
			// The report is written only when the dialog returns OK.
			if (exportData.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				// Writes the report for every building collected, in the order the "BBuilding"
				// results arrived.
				export.Write(ExportMode.Export );
			}
		} // Export

		private void Close_Click(object sender, EventArgs e) {
			// Closing leads to Dispose, which disposes the designer container and the form's
			// controls.
			this.Close ( );
		} // Close_Click
		
		private void dropDownPrintElements_ClosedUp(object sender, EventArgs e) {
			// Closing the drop-down is the point where the checkbox choices made in the popup take
			// effect.
			ApplyPrintSelection ( );
		} // dropDownPrintElements_ClosedUp

		/// <summary>
		/// Aplica la selección de elementos a imprimir y recalcula los resultados
		/// </summary>
		internal void ApplyPrintSelection() {

			// Obtenemos la lista de elementos que tenemos en el grupo de Calculs Quantitats
			NodeBindings.PrintingTreeView.GetElementList ( );

			// Obtenemos la lista de los elementos marcados y cacharreamos un poco
			for (int i = 0; i < _listviewQuantityElements.Items.Count; i++) {
				// Brings SharedElementList in line with the checked items: unchecked nodes are
				// removed and checked nodes are added once, guarded by the Contains test. Every
				// item's Tag must be an IQuantityNode or the cast throws.
				if (! _listviewQuantityElements.Items [ i ].Checked )
					NodeBindings.PrintingTreeView.SharedElementList.Remove ( (Brivelin.PlugIns.QuantitySurvey.QuantityElements.IQuantityNode)_listviewQuantityElements.Items[i].Tag );
				else {
					// A checked item already in the shared list is left as is, so reopening and
					// closing the popup never duplicates a node.
					var node = (Brivelin.PlugIns.QuantitySurvey.QuantityElements.IQuantityNode)_listviewQuantityElements.Items[i].Tag ;
					if (! NodeBindings.PrintingTreeView.SharedElementList.Contains ( node ) )
						NodeBindings.PrintingTreeView.SharedElementList.Add ( node );
				}
					

			}
			// Reconstruimos el arbol con los cambios en la lista de elementos
			quantitiesPrintingTree.BuildPrintingTree ( );

			// Creamos una nueva lista
			System.Collections.Generic.List<AnyBaseInformation> results = new System.Collections.Generic.List<AnyBaseInformation> ( );

			// recorremos la nueva lista de tipo List<AnyBaseInformation> para ir dando valores
			foreach (TreeNode node in quantitiesPrintingTree.Nodes) {
				// Only the second level of the rebuilt tree is read, meaning the children of each
				// root node. Deeper nodes contribute nothing, and the tree must be rebuilt first
				// so these children reflect the list just synchronised.
				foreach (TreeNode child in node.Nodes) {
					// Each child is tested against three tag types in turn. A story tag and a
					// binding tag are handled independently, so a tag matching neither adds
					// nothing.
					if (child != null) {
						// A story node gets its area and volume results computed and then
						// GetVolume; the element branch below does not apply to it.
						if (child.Tag as BStory != null) {
							StoryInfo(child.Tag as BStory);
						}
						BStory floor = child.Tag as Brivelin.CyAEC.Model.BStory;
						if (floor != null) {
							floor.GetVolume();
						}

						// Tags of other types give null here and skip the quantity steps.
						NodeBindings.QuantityNodeBinding elementNode = child.Tag as NodeBindings.QuantityNodeBinding;
						// Only element nodes whose QualNode is a QuantityNode add entries to
						// results; other tags are passed over.
						if (elementNode != null) {
							QuantityNode qtyNode = elementNode.QualNode as QuantityNode;
							if (qtyNode != null) {
								// If BaseObj is not a BaseObject, cyElement is null and is still
								// passed to GetQuantities.
								BaseObject cyElement = elementNode.BaseObj as BaseObject;
								// GetQuantities runs before both Create calls on the same element,
								// and both append to the same results list.
								qtyNode.GetQuantities(cyElement);
								// Element info is appended before the details information, so each
								// element contributes its entries to results in that order.
								qtyNode.CreateElementInfo(results);
								qtyNode.CreateDetailsInformation(results);
							}
						}																								
					}
				}
			}

			// Limpiamos nuestra lista antes de introducir otra
			_results.Clear ( );
			// _results is replaced only after the whole walk. It is not a grid data source, so the
			// grids keep the data from the constructor.
			_results.AddRange ( results );
		} // ApplyPrintSelection

		/// <summary>
		/// Se obtiene la formula descrita de cada planta
		/// </summary>
		/// <param name="story"></param>
		public void StoryInfo(BStory story) {
			// The area result is requested before the volume result on the same story.
			story.GetAreaResult ( );
			VolumeResult volResult = story.GetVolumeResult( );
			// Both the volume result and its solid may be null; Volume() is called only when both
			// exist.
			if (volResult != null && volResult.Solid != null) {
				double volume = volResult.Solid.Volume ( );
				string formula = volResult.Formula ;
			}else {
				string formula = string.Empty;
			}

		}

		/// <summary>
		/// Pone los títulos traducidos a las columnas de cada banda del grid y oculta las que sobran
		/// </summary>
		/// <param name="ultraGrid"></param>
		private void ColumnsNameWithLanguage(Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid) {

			System.Collections.Generic.List<string> captionHeader = new System.Collections.Generic.List<string>();
			// Captions are matched to columns by position, so each Header method must list its
			// captions in its band's column order. Child bands are captioned first. The list is
			// then replaced so that it holds the band 0 captions when the switch ends. A grid name
			// with no case leaves the list empty, and every band 0 column is then hidden.
			switch (ultraGrid.Name) {
				case "ultraGridRoom":
					// For the room grid, band 1 is the floor layer list and band 2 the wall face
					// list, following the designer's band order. The wall face band has four
					// columns and receives four captions, so none of its columns is hidden.
					HeaderRoomWallFaces(captionHeader);
					// The room grid must have three bands and the wall and ceiling grids two,
					// since Bands[1] and Bands[2] are read here unchecked.
					int columnsBoundCountRoom = ultraGrid.DisplayLayout.Bands[2].Columns.BoundColumnsCount;
					// Worked case: with 4 captions and 4 bound columns, i runs 0 to 3 and every
					// column is captioned and shown.
					for (int i = 0; i < captionHeader.Count; i++) {
						// Columns 0..n-1 get the n captions, capped at the bound column count.
						if (i >= columnsBoundCountRoom)
							break;
						ultraGrid.DisplayLayout.Bands[2].Columns[i].Header.Caption = captionHeader[i];
						ultraGrid.DisplayLayout.Bands[2].Columns[i].Hidden = false;
					}
					// Index of the last bound column, so the hide loop below works from the end
					// back toward the caption count.
					int hideColumnsRoom = ultraGrid.DisplayLayout.Bands[2].Columns.BoundColumnsCount - 1;
					// Columns from the caption count upward are hidden.
					for (int j = hideColumnsRoom; j >= captionHeader.Count; j--) {
						ultraGrid.DisplayLayout.Bands[2].Columns [ j ].Hidden = true;
					}

					// A fresh list keeps the floor layer captions from being appended after the
					// wall face captions.
					captionHeader = new System.Collections.Generic.List<string>();

					HeaderRoomFloorLayer (captionHeader);
					// The floor layer band has four columns (Identifier, FloorType, Thickness,
					// Volume) and receives four captions, so all of them stay visible.
					int columnsBoundCountRoomFloor = (ultraGrid.DisplayLayout.Bands[1]).Columns.BoundColumnsCount;
					for (int i = 0; i < captionHeader.Count; i++) {
						if (i >= columnsBoundCountRoomFloor)
							break;
						ultraGrid.DisplayLayout.Bands[1].Columns [ i ].Header.Caption = captionHeader [ i ];
						ultraGrid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
					}
					int hideColumnsRoomFloor = (ultraGrid.DisplayLayout.Bands[1]).Columns.BoundColumnsCount - 1;
					for (int j = hideColumnsRoomFloor; j >= captionHeader.Count; j--) {
						ultraGrid.DisplayLayout.Bands[1].Columns[j].Hidden = true;
					}

					captionHeader = new System.Collections.Generic.List<string>();
					// The room's band 0 captions are applied after the switch: 4 captions over 6
					// columns.
					HeaderRoom(captionHeader);
					break;
				case "ultraGridWall":
					// The wall layer band has four columns and HeaderWallLayer supplies four
					// captions, so none is hidden.
					HeaderWallLayer(captionHeader);
					int columnsBoundCountWall = ultraGrid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;
					for (int i= 0; i < captionHeader.Count; i++) {
						if (i >= columnsBoundCountWall)
							break;
						ultraGrid.DisplayLayout.Bands[1].Columns[i].Header.Caption = captionHeader[i];
						ultraGrid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
					}
					int hideColumnsWall = ultraGrid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1;
					for (int j = hideColumnsWall; j >= captionHeader.Count; j--) {
						ultraGrid.DisplayLayout.Bands[1].Columns[j].Hidden = true;
					}
					captionHeader = new System.Collections.Generic.List<string>();
					HeaderWall(captionHeader);
					break;
				case "ultraGridDoor":
					// Single-band grids caption only band 0. Doors, window constructions and
					// windows each have six columns and six captions; supports, chimneys and roofs
					// have seven and seven. So none of their columns is hidden.
					HeaderDoor(captionHeader);
					break;
				case "ultraGridWinCon":
					HeaderWinCon(captionHeader);
					break;
				case "ultraGridWin":
					HeaderWin(captionHeader);
					break;
				case "ultraGridSupp":
					HeaderSupp(captionHeader);
					break;
				case "ultraGridCeil":
					// The ceiling layer band has four columns and four captions, so all stay
					// visible. Band 0 then gets HeaderCeil.
					HeaderCeilLayer(captionHeader);
					int columnsBoundCountCeil= ultraGrid.DisplayLayout.Bands[1].Columns.BoundColumnsCount;
					for (int i = 0; i < captionHeader.Count; i++) {
						if (i >= columnsBoundCountCeil)
							break;
						ultraGrid.DisplayLayout.Bands[1].Columns[i].Header.Caption = captionHeader[i];
						ultraGrid.DisplayLayout.Bands[1].Columns[i].Hidden = false;
					}
					int hideColumnsCeil = ultraGrid.DisplayLayout.Bands[1].Columns.BoundColumnsCount - 1;
					for (int j = hideColumnsCeil; j >= captionHeader.Count; j--) {
						ultraGrid.DisplayLayout.Bands[1].Columns[j].Hidden = true;
					}
					captionHeader = new System.Collections.Generic.List<string>();
					HeaderCeil(captionHeader);
					break;
				case "ultraGridChim":
					HeaderChim(captionHeader);
					break;
				case "ultraGridRoof":
					HeaderRoof(captionHeader);
					break;
			}
			// With the designer columns, room band 0 has six columns and four captions, so columns
			// 4 and 5 (the two child lists) are hidden. Walls have 8 columns and 7 captions, so
			// LayerInfoList is hidden. Ceilings have 5 columns and 4 captions, so
			// CeilLayerInfoList is hidden.
			int columnsBoundCount = ultraGrid.DisplayLayout.Bands[0].Columns.BoundColumnsCount;
			for (int i = 0; i < captionHeader.Count; i++) {
				if (i >= columnsBoundCount)
					break;
				// The caption loop for band 0 is capped at the bound column count, as in the child
				// bands, so extra captions are ignored.
				ultraGrid.DisplayLayout.Bands[0].Columns[i].Header.Caption = captionHeader[i];
				ultraGrid.DisplayLayout.Bands[0].Columns[i].Hidden = false;
			}
			int hideColumns = ultraGrid.DisplayLayout.Bands[0].Columns.BoundColumnsCount - 1;
			// Counts down from the last bound column and stops at the caption count, so with as
			// many captions as columns nothing is hidden.
			for (int j = hideColumns; j >= captionHeader.Count; j--) {
				ultraGrid.DisplayLayout.Bands[0].Columns[j].Hidden = true;
			}
		} // ColumnsNameWithLanguage

		/// <summary>
		/// In order, the captions name RoomName, RoomHeight, RoomArea and RoomVolume.
		/// FloorLayerInfoList and WallFacesInfoList get no caption and are hidden.
		/// </summary>
		private void HeaderRoom(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderRoom

		/// <summary>
		/// The "strMaterial" caption falls on the FloorType column, the second column of the floor
		/// layer band.
		/// </summary>
		private void HeaderRoomFloorLayer(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strMaterial") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderRoomFloorLayer

		/// <summary>
		/// In order, the captions name the Identifier, Length, Height and Area columns of the wall
		/// face band.
		/// </summary>
		private void HeaderRoomWallFaces(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
		} // HeaderRoomWallFaces

		/// <summary>
		/// The seven captions cover Identifier through Volume in designer order, so Length, Height
		/// and Thickness must stay in that order here.
		/// </summary>
		private void HeaderWall(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWallType") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderWall

		/// <summary>
		/// The "strMaterial" caption lands on the WallType column of the wall layer band.
		/// </summary>
		private void HeaderWallLayer(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strMaterial") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderWallLayer

		/// <summary>
		/// The "strArea" caption lands on the OpeningArea column. The window construction and
		/// window grids follow the same six-column order.
		/// </summary>
		private void HeaderDoor(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWidth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strDepth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderDoor

		/// <summary>
		/// Same order as doors: Identifier, Width, Height, Depth, OpeningArea, Volume.
		/// </summary>
		private void HeaderWinCon(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWidth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strDepth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderWinCon

		/// <summary>
		/// Same order as doors: Identifier, Width, Height, Depth, OpeningArea, Volume.
		/// </summary>
		private void HeaderWin(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWidth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strDepth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderWin

		/// <summary>
		/// Support columns run Width, Depth, Height, unlike doors, which run Width, Height, Depth,
		/// so the captions follow that order.
		/// </summary>
		private void HeaderSupp(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strSupportType") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWidth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strDepth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strLateralArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderSupp

		/// <summary>
		/// In order, the captions name Identifier, Area, Thickness and Volume. CeilLayerInfoList is
		/// the fifth column and stays uncaptioned.
		/// </summary>
		private void HeaderCeil(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderCeil

		/// <summary>
		/// The "strMaterial" caption lands on the MatType column of the ceiling layer band.
		/// </summary>
		private void HeaderCeilLayer(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strMaterial") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strThickness") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderCeilLayer

		/// <summary>
		/// In order: Identifier, Width, Depth, Height, CrossSectArea, LateralArea and Volume. The
		/// designer's chimney band has exactly these seven columns.
		/// </summary>
		private void HeaderChim(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strWidth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strDepth") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strHeight") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strCrossSectArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strLateralArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strVolume") );
		} // HeaderChim

		/// <summary>
		/// One identifier caption followed by six roof measure captions, matching the seven roof
		/// columns from RoofArea through RoofValleyLength.
		/// </summary>
		private void HeaderRoof(System.Collections.Generic.List<string> a) {
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strIdentifier") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofArea") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofEavesLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofRidgeLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofVergeLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofAngleLength") );
			a.Add ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString("strRoofValleyLength") );
		} // HeaderRoof:

		/// <summary>
		/// Distribuimos los datos de la lista buildingLayers a la la lista de objetos BaseInformationWallLayer
		/// para esto tendremos que aislar los datos  que pertenecen a cada capa
		/// </summary>
		/// <param name="list"></param>
		/// <param name="baseInformation"></param>
		private void addInfoWallLayer(System.Collections.Generic.List<BaseInformationWallLayer> list, AnyBaseInformation baseInformation) {
			// A feature list of exactly 8 entries is treated as a wall with no layers and yields
			// nothing. Otherwise each "wallLayer" entry starts a group of 8 consecutive entries,
			// the marker included, and each full group becomes one layer. A trailing group shorter
			// than 8 is dropped. For example [..., "wallLayer", e1..e7, "wallLayer", e1..e7]
			// builds two layers, while a final "wallLayer" followed by only five entries builds
			// none.
			if (baseInformation.FeatureList.Count == 8) 
				return;

			bool _flag = false;
			AnyBaseInformation loadWallInformation = new AnyBaseInformation ( );
			// Entries before the first "wallLayer" are ignored. A "wallLayer" met inside an open
			// group does not restart it; it is stored as one of the eight entries. Every entry
			// must be non-null, since Equals is called on each one.
			foreach (string feature in baseInformation.FeatureList) {
				if (feature.Equals ( "wallLayer" )) {
					_flag = true;
				}
				if (_flag) {
					loadWallInformation.FeatureList.Add ( feature );
					if (loadWallInformation.FeatureList.Count == 8) {
						// The collecting list is cleared right after this call and reused for the
						// next group, so BaseInformationWallLayer must take its values during
						// construction rather than keep that list.
						BaseInformationWallLayer info = new BaseInformationWallLayer ( loadWallInformation );
						list.Add ( info );
						loadWallInformation.FeatureList.Clear ( );
						_flag = false;
					}
				}
			}
		} // addInfoWallLayer

		/// <summary>
		/// Same scheme as addInfoWallLayer with groups of 5 entries headed by "Floor". A list of
		/// exactly 8 entries yields no floor layers. "Floor" followed by four entries makes one
		/// layer; "Floor" followed by three at the end of the list makes none.
		/// </summary>
		private void addInfoFloorLayer(System.Collections.Generic.List<BaseInformationRoomFloorLayer> list, AnyBaseInformation baseInformation) {
			if (baseInformation.FeatureList.Count == 8)
				return;

			bool _flag = false;
			AnyBaseInformation loadRoomInformation = new AnyBaseInformation ( );
			// "Floor" is matched with string.Equals, so the match is exact and case-sensitive. As
			// with walls, a "Floor" inside an open group counts as data.
			foreach (string feature in baseInformation.FeatureList) {
				if (feature.Equals ( "Floor" )) {
					_flag = true;
				}
				if (_flag) {
					loadRoomInformation.FeatureList.Add ( feature );
					if (loadRoomInformation.FeatureList.Count == 5) {
						// The list is cleared after this call, so BaseInformationRoomFloorLayer
						// must copy its values during construction.
						BaseInformationRoomFloorLayer info = new BaseInformationRoomFloorLayer ( loadRoomInformation );
						list.Add ( info );
						loadRoomInformation.FeatureList.Clear ( );
						_flag = false;
					}
				}
			}
		} // addInfoFloorLayer

		/// <summary>
		/// Builds room wall face records from the room's feature list in groups of four, each
		/// opened by an entry containing the localized "strWallOnly" text. A list of exactly 8
		/// entries gives none. String.IndexOf(string) compares using the current culture, so the
		/// match also depends on culture rules.
		/// </summary>
		private void addInfoWallFaces(System.Collections.Generic.List<BaseInformationRoomWallFaces> list, AnyBaseInformation baseInformation) {
			if (baseInformation.FeatureList.Count == 8)
				return;

			bool _flag = false;
			AnyBaseInformation loadRoomInformation = new AnyBaseInformation ( );
			foreach (string feature in baseInformation.FeatureList) {
				// An entry starts a wall face when it contains the resource text for
				// "strWallOnly". This is a substring match, so it depends on the current resource
				// language. Groups are 4 entries long, marker included, and a shorter trailing
				// group is dropped.
				if (feature.IndexOf ( Brivelin.PlugIns.QuantitySurvey.ResourceHelper.GetString ( "strWallOnly" ) ) > -1) { // Wall only
					_flag = true;
				}
				if (_flag) {
					loadRoomInformation.FeatureList.Add ( feature );
					if (loadRoomInformation.FeatureList.Count == 4) {
						// Same rule as for wall layers: the list is cleared after this call, so
						// the constructor must read its values now.
						BaseInformationRoomWallFaces info = new BaseInformationRoomWallFaces ( loadRoomInformation );
						list.Add ( info );
						loadRoomInformation.FeatureList.Clear ( );
						_flag = false;
					}
				}
			}
		} // addInfoWallFaces

		/// <summary>
		/// Builds ceiling layer records from groups of five entries opened by "ceilLayer". Example:
		/// a 13-entry list of a tag, four values, "ceilLayer" plus four values, then "ceilLayer"
		/// plus two values yields one layer. The unfinished final group is dropped.
		/// </summary>
		private void addCeilLayer(System.Collections.Generic.List<BaseInformationCeilingLayer> list, AnyBaseInformation baseInformation) {
			if (baseInformation.FeatureList.Count == 8)
				return;

			bool _flag = false;
			AnyBaseInformation loadCeilInformation = new AnyBaseInformation ( );
			foreach (string feature in baseInformation.FeatureList) {
				// Null entries are skipped completely: they neither start a group nor count toward
				// its 5 entries. Groups start at "ceilLayer", and a list of exactly 8 entries
				// yields no layers.
				if (feature != null) {
					if (feature.Equals ( "ceilLayer" )) {
						_flag = true;
					}
					if (_flag) {
						loadCeilInformation.FeatureList.Add ( feature );
						if (loadCeilInformation.FeatureList.Count == 5) {
							// The list is cleared after this call, so BaseInformationCeilingLayer
							// must copy its values during construction.
							BaseInformationCeilingLayer info = new BaseInformationCeilingLayer ( loadCeilInformation );
							list.Add ( info );
							loadCeilInformation.FeatureList.Clear ( );
							_flag = false;
						}
					}
				}
			}
		} // addCeilLayer
		
			/// <summary> 
			/// Clean up any resources being used.
			/// </summary>
			protected override void Dispose(bool disposing)
		{
			// components owns the binding sources created with it in InitializeComponent, so
			// disposing it releases them.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			// The base Form dispose runs last and disposes the child controls, the grids and the
			// printing tree among them.
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailsForm));
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout1 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationRoom", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomHeight");
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomArea");
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoomVolume");
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FloorLayerInfoList");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallFacesInfoList");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand4 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FloorLayerInfoList", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FloorType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn20 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn21 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand5 = new Infragistics.Win.UltraWinGrid.UltraGridBand("WallFacesInfoList", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn22 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn23 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn24 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn25 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout2 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand6 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn26 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn27 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn28 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn29 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand7 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn30 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn31 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn32 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn33 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn34 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn35 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn36 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook2 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand8 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWall", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn37 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn38 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn39 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Length");
			Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn40 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn41 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn42 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
			Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn43 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn44 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LayerInfoList");
			Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand9 = new Infragistics.Win.UltraWinGrid.UltraGridBand("LayerInfoList", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn45 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn46 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("WallType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn47 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
			Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn48 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout3 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand10 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn49 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn50 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn51 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn52 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand11 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn53 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn54 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn55 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn56 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn57 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn58 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn59 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook3 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand12 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationDoor", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn60 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn61 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
			Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn62 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn63 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
			Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn64 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
			Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn65 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout4 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand13 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn66 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn67 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn68 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn69 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand14 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn70 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn71 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn72 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn73 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn74 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn75 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn76 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook4 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance45 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand15 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWinCon", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn77 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn78 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
			Infragistics.Win.Appearance appearance46 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn79 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance47 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn80 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn81 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn82 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout5 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand16 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn83 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn84 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn85 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn86 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand17 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn87 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn88 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn89 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn90 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn91 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn92 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn93 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook5 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand18 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationWin", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn94 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn95 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn96 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn97 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn98 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("OpeningArea");
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn99 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout6 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand19 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn100 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn101 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn102 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn103 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand20 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn104 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn105 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn106 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn107 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn108 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn109 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn110 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook6 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand21 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationSupport", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn111 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn112 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("SuppType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn113 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn114 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn115 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn116 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LateralArea");
			Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn117 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout7 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand22 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn118 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn119 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn120 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn121 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand23 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn122 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn123 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn124 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn125 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn126 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn127 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn128 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook7 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand24 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationCeiling", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn129 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn130 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Area");
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn131 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn132 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn133 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CeilLayerInfoList");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand25 = new Infragistics.Win.UltraWinGrid.UltraGridBand("CeilLayerInfoList", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn134 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn135 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("MatType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn136 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Thickness");
			Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn137 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout8 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand26 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn138 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn139 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn140 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn141 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand27 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn142 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn143 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn144 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn145 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn146 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn147 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn148 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook8 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand28 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationChimney", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn149 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn150 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Width");
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn151 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Depth");
			Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn152 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Height");
			Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn153 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("CrossSectArea");
			Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn154 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("LateralArea");
			Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn155 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Volume");
			Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout9 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand29 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn156 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn157 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn158 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn159 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand30 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn160 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn161 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn162 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn163 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn164 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn165 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn166 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook9 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand31 = new Infragistics.Win.UltraWinGrid.UltraGridBand("BaseInformationRoof", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn167 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Identifier");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn168 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofArea");
			Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn169 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofEavesLength");
			Infragistics.Win.Appearance appearance98 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn170 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofRidgeLength");
			Infragistics.Win.Appearance appearance99 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn171 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofVergeLength");
			Infragistics.Win.Appearance appearance100 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn172 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofAngleLength");
			Infragistics.Win.Appearance appearance101 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn173 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("RoofValleyLength");
			Infragistics.Win.Appearance appearance102 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance103 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance104 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridLayout ultraGridLayout10 = new Infragistics.Win.UltraWinGrid.UltraGridLayout("LayOUT1");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand32 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn174 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterProposalID");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn175 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfNeededInverters");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn176 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn177 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("FittingInverterInfos");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand33 = new Infragistics.Win.UltraWinGrid.UltraGridBand("FittingInverterInfos", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn178 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvTypeName");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn179 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("numberOfThisInverterType");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn180 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("ModulesPerString");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn181 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InvNumberOfStrings");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn182 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("InverterPower");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn183 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NumberOfCoveredModules");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn184 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("PowerRatioProposal");
			Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook10 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
			Infragistics.Win.Appearance appearance105 = new Infragistics.Win.Appearance();
			this.grQuantitySurvey = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnExportResults = new System.Windows.Forms.Button();
			this.dropDownPrintElements = new Infragistics.Win.Misc.UltraDropDownButton();
			this.tabQuantitySurvey = new System.Windows.Forms.TabControl();
			this.tabPageRooms = new System.Windows.Forms.TabPage();
			this.ultraGridRoom = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceQuantitySurvey = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageWalls = new System.Windows.Forms.TabPage();
			this.ultraGridWall = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationWall = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageDoors = new System.Windows.Forms.TabPage();
			this.ultraGridDoor = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationDoor = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageWinConst = new System.Windows.Forms.TabPage();
			this.ultraGridWinCon = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationWinCon = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageWindows = new System.Windows.Forms.TabPage();
			this.ultraGridWin = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationWin = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageSupports = new System.Windows.Forms.TabPage();
			this.ultraGridSupp = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationSupport = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageCeilings = new System.Windows.Forms.TabPage();
			this.ultraGridCeil = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationCeiling = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageChimney = new System.Windows.Forms.TabPage();
			this.ultraGridChim = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationChimney = new System.Windows.Forms.BindingSource(this.components);
			this.tabPageRoofs = new System.Windows.Forms.TabPage();
			this.ultraGridRoof = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.bindingSourceBaseInformationRoof = new System.Windows.Forms.BindingSource(this.components);
			this.quantitiesPrintingTree = new NodeBindings.PrintingTreeView();
			((System.ComponentModel.ISupportInitialize)(this.grQuantitySurvey)).BeginInit();
			this.tabQuantitySurvey.SuspendLayout();
			this.tabPageRooms.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridRoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceQuantitySurvey)).BeginInit();
			this.tabPageWalls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWall)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWall)).BeginInit();
			this.tabPageDoors.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridDoor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationDoor)).BeginInit();
			this.tabPageWinConst.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWinCon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWinCon)).BeginInit();
			this.tabPageWindows.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWin)).BeginInit();
			this.tabPageSupports.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridSupp)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationSupport)).BeginInit();
			this.tabPageCeilings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridCeil)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationCeiling)).BeginInit();
			this.tabPageChimney.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridChim)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationChimney)).BeginInit();
			this.tabPageRoofs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraGridRoof)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationRoof)).BeginInit();
			this.SuspendLayout();
			// 
			// grQuantitySurvey
			// 
			resources.ApplyResources(this.grQuantitySurvey, "grQuantitySurvey");
			this.grQuantitySurvey.Cursor = System.Windows.Forms.Cursors.Default;
			this.grQuantitySurvey.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance1.BackColor2 = System.Drawing.Color.Maroon;
			appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance1.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.grQuantitySurvey.DisplayLayout.AddNewBox.ButtonAppearance = appearance1;
			this.grQuantitySurvey.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance2.BackColor = System.Drawing.Color.White;
			appearance2.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.grQuantitySurvey.DisplayLayout.Appearance = appearance2;
			this.grQuantitySurvey.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.grQuantitySurvey.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.grQuantitySurvey.DisplayLayout.Override.ActiveRowAppearance = appearance3;
			resources.ApplyResources(appearance4, "appearance4");
			this.grQuantitySurvey.DisplayLayout.Override.CellButtonAppearance = appearance4;
			this.grQuantitySurvey.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.grQuantitySurvey.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.grQuantitySurvey.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.grQuantitySurvey.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout1.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 137;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn2.Width = 196;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 194;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Width = 83;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
			ultraGridBand1.HeaderVisible = true;
			ultraGridBand1.LevelCount = 2;
			ultraGridColumn5.Header.VisiblePosition = 0;
			ultraGridColumn5.Width = 110;
			ultraGridColumn6.Header.VisiblePosition = 1;
			ultraGridColumn6.Width = 72;
			ultraGridColumn7.Header.VisiblePosition = 2;
			ultraGridColumn7.Width = 103;
			ultraGridColumn8.Header.VisiblePosition = 3;
			ultraGridColumn8.Width = 56;
			ultraGridColumn9.Header.VisiblePosition = 4;
			ultraGridColumn9.Width = 76;
			ultraGridColumn10.Header.VisiblePosition = 5;
			ultraGridColumn10.Width = 86;
			ultraGridColumn11.Header.VisiblePosition = 6;
			ultraGridColumn11.Width = 107;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10,
            ultraGridColumn11});
			ultraGridBand2.HeaderVisible = true;
			ultraGridBand2.Indentation = 0;
			ultraGridLayout1.BandsSerializer.Add(ultraGridBand1);
			ultraGridLayout1.BandsSerializer.Add(ultraGridBand2);
			ultraGridLayout1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout1.Key = "LayOUT1";
			appearance5.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook1.Appearance = appearance5;
			ultraGridLayout1.ScrollBarLook = scrollBarLook1;
			this.grQuantitySurvey.Layouts.Add(ultraGridLayout1);
			this.grQuantitySurvey.Name = "grQuantitySurvey";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.Close_Click);
			// 
			// btnExportResults
			// 
			resources.ApplyResources(this.btnExportResults, "btnExportResults");
			this.btnExportResults.Name = "btnExportResults";
			this.btnExportResults.UseVisualStyleBackColor = true;
			this.btnExportResults.Click += new System.EventHandler(this.Export);
			// 
			// dropDownPrintElements
			// 
			resources.ApplyResources(this.dropDownPrintElements, "dropDownPrintElements");
			this.dropDownPrintElements.Name = "dropDownPrintElements";
			this.dropDownPrintElements.ClosedUp += new System.EventHandler(this.dropDownPrintElements_ClosedUp);
			// 
			// tabQuantitySurvey
			// 
			resources.ApplyResources(this.tabQuantitySurvey, "tabQuantitySurvey");
			this.tabQuantitySurvey.Controls.Add(this.tabPageRooms);
			this.tabQuantitySurvey.Controls.Add(this.tabPageWalls);
			this.tabQuantitySurvey.Controls.Add(this.tabPageDoors);
			this.tabQuantitySurvey.Controls.Add(this.tabPageWinConst);
			this.tabQuantitySurvey.Controls.Add(this.tabPageWindows);
			this.tabQuantitySurvey.Controls.Add(this.tabPageSupports);
			this.tabQuantitySurvey.Controls.Add(this.tabPageCeilings);
			this.tabQuantitySurvey.Controls.Add(this.tabPageChimney);
			this.tabQuantitySurvey.Controls.Add(this.tabPageRoofs);
			this.tabQuantitySurvey.Name = "tabQuantitySurvey";
			this.tabQuantitySurvey.SelectedIndex = 0;
			// 
			// tabPageRooms
			// 
			this.tabPageRooms.Controls.Add(this.ultraGridRoom);
			resources.ApplyResources(this.tabPageRooms, "tabPageRooms");
			this.tabPageRooms.Name = "tabPageRooms";
			this.tabPageRooms.UseVisualStyleBackColor = true;
			// 
			// ultraGridRoom
			// 
			resources.ApplyResources(this.ultraGridRoom, "ultraGridRoom");
			this.ultraGridRoom.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridRoom.DataSource = this.bindingSourceQuantitySurvey;
			this.ultraGridRoom.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance6.BackColor2 = System.Drawing.Color.Maroon;
			appearance6.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance6.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridRoom.DisplayLayout.AddNewBox.ButtonAppearance = appearance6;
			this.ultraGridRoom.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance7.BackColor = System.Drawing.Color.White;
			appearance7.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridRoom.DisplayLayout.Appearance = appearance7;
			resources.ApplyResources(ultraGridBand3, "ultraGridBand3");
			ultraGridColumn12.Header.VisiblePosition = 0;
			ultraGridColumn12.Width = 300;
			resources.ApplyResources(appearance8, "appearance8");
			ultraGridColumn13.CellAppearance = appearance8;
			ultraGridColumn13.Header.VisiblePosition = 1;
			ultraGridColumn13.Width = 80;
			resources.ApplyResources(appearance9, "appearance9");
			ultraGridColumn14.CellAppearance = appearance9;
			ultraGridColumn14.Header.VisiblePosition = 2;
			ultraGridColumn14.Width = 80;
			resources.ApplyResources(appearance10, "appearance10");
			ultraGridColumn15.CellAppearance = appearance10;
			ultraGridColumn15.Header.VisiblePosition = 3;
			ultraGridColumn15.Width = 80;
			ultraGridColumn16.Header.VisiblePosition = 4;
			ultraGridColumn17.Header.VisiblePosition = 5;
			ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17});
			appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			ultraGridBand3.Override.CellAppearance = appearance11;
			ultraGridBand3.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.RepeatOnBreak;
			ultraGridBand3.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			ultraGridBand3.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			ultraGridColumn18.Header.VisiblePosition = 0;
			ultraGridColumn19.Header.VisiblePosition = 1;
			resources.ApplyResources(appearance12, "appearance12");
			ultraGridColumn20.CellAppearance = appearance12;
			ultraGridColumn20.Header.VisiblePosition = 2;
			resources.ApplyResources(appearance13, "appearance13");
			ultraGridColumn21.CellAppearance = appearance13;
			ultraGridColumn21.Header.VisiblePosition = 3;
			ultraGridBand4.Columns.AddRange(new object[] {
            ultraGridColumn18,
            ultraGridColumn19,
            ultraGridColumn20,
            ultraGridColumn21});
			ultraGridColumn22.Header.VisiblePosition = 0;
			resources.ApplyResources(appearance14, "appearance14");
			ultraGridColumn23.CellAppearance = appearance14;
			ultraGridColumn23.Header.VisiblePosition = 1;
			ultraGridColumn23.Width = 180;
			resources.ApplyResources(appearance15, "appearance15");
			ultraGridColumn24.CellAppearance = appearance15;
			ultraGridColumn24.Header.VisiblePosition = 2;
			resources.ApplyResources(appearance16, "appearance16");
			ultraGridColumn25.CellAppearance = appearance16;
			ultraGridColumn25.Header.VisiblePosition = 3;
			ultraGridBand5.Columns.AddRange(new object[] {
            ultraGridColumn22,
            ultraGridColumn23,
            ultraGridColumn24,
            ultraGridColumn25});
			this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
			this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
			this.ultraGridRoom.DisplayLayout.BandsSerializer.Add(ultraGridBand5);
			this.ultraGridRoom.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridRoom.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance17.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridRoom.DisplayLayout.Override.ActiveRowAppearance = appearance17;
			resources.ApplyResources(appearance18, "appearance18");
			this.ultraGridRoom.DisplayLayout.Override.CellButtonAppearance = appearance18;
			this.ultraGridRoom.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridRoom.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridRoom.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridRoom.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout2.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn26.Header.VisiblePosition = 0;
			ultraGridColumn26.Width = 133;
			ultraGridColumn27.Header.VisiblePosition = 1;
			ultraGridColumn27.Width = 192;
			ultraGridColumn28.Header.VisiblePosition = 2;
			ultraGridColumn28.Width = 190;
			ultraGridColumn29.Header.VisiblePosition = 3;
			ultraGridColumn29.Width = 82;
			ultraGridBand6.Columns.AddRange(new object[] {
            ultraGridColumn26,
            ultraGridColumn27,
            ultraGridColumn28,
            ultraGridColumn29});
			ultraGridBand6.HeaderVisible = true;
			ultraGridBand6.LevelCount = 2;
			ultraGridColumn30.Header.VisiblePosition = 0;
			ultraGridColumn30.Width = 105;
			ultraGridColumn31.Header.VisiblePosition = 1;
			ultraGridColumn31.Width = 71;
			ultraGridColumn32.Header.VisiblePosition = 2;
			ultraGridColumn32.Width = 101;
			ultraGridColumn33.Header.VisiblePosition = 3;
			ultraGridColumn33.Width = 55;
			ultraGridColumn34.Header.VisiblePosition = 4;
			ultraGridColumn34.Width = 75;
			ultraGridColumn35.Header.VisiblePosition = 5;
			ultraGridColumn35.Width = 85;
			ultraGridColumn36.Header.VisiblePosition = 6;
			ultraGridColumn36.Width = 105;
			ultraGridBand7.Columns.AddRange(new object[] {
            ultraGridColumn30,
            ultraGridColumn31,
            ultraGridColumn32,
            ultraGridColumn33,
            ultraGridColumn34,
            ultraGridColumn35,
            ultraGridColumn36});
			ultraGridBand7.HeaderVisible = true;
			ultraGridBand7.Indentation = 0;
			ultraGridLayout2.BandsSerializer.Add(ultraGridBand6);
			ultraGridLayout2.BandsSerializer.Add(ultraGridBand7);
			ultraGridLayout2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout2.Key = "LayOUT1";
			appearance19.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook2.Appearance = appearance19;
			ultraGridLayout2.ScrollBarLook = scrollBarLook2;
			this.ultraGridRoom.Layouts.Add(ultraGridLayout2);
			this.ultraGridRoom.Name = "ultraGridRoom";
			// 
			// bindingSourceQuantitySurvey
			// 
			this.bindingSourceQuantitySurvey.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationRoom);
			// 
			// tabPageWalls
			// 
			this.tabPageWalls.Controls.Add(this.ultraGridWall);
			resources.ApplyResources(this.tabPageWalls, "tabPageWalls");
			this.tabPageWalls.Name = "tabPageWalls";
			this.tabPageWalls.UseVisualStyleBackColor = true;
			// 
			// ultraGridWall
			// 
			resources.ApplyResources(this.ultraGridWall, "ultraGridWall");
			this.ultraGridWall.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridWall.DataSource = this.bindingSourceBaseInformationWall;
			this.ultraGridWall.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance20.BackColor2 = System.Drawing.Color.Maroon;
			appearance20.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance20.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridWall.DisplayLayout.AddNewBox.ButtonAppearance = appearance20;
			this.ultraGridWall.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance21.BackColor = System.Drawing.Color.White;
			appearance21.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridWall.DisplayLayout.Appearance = appearance21;
			resources.ApplyResources(ultraGridBand8, "ultraGridBand8");
			ultraGridColumn37.Header.VisiblePosition = 0;
			ultraGridColumn37.Width = 70;
			ultraGridColumn38.Header.VisiblePosition = 1;
			ultraGridColumn38.Width = 190;
			resources.ApplyResources(appearance22, "appearance22");
			ultraGridColumn39.CellAppearance = appearance22;
			ultraGridColumn39.Header.VisiblePosition = 2;
			ultraGridColumn39.Width = 60;
			resources.ApplyResources(appearance23, "appearance23");
			ultraGridColumn40.CellAppearance = appearance23;
			ultraGridColumn40.Header.VisiblePosition = 3;
			ultraGridColumn40.Width = 60;
			resources.ApplyResources(appearance24, "appearance24");
			ultraGridColumn41.CellAppearance = appearance24;
			ultraGridColumn41.Header.VisiblePosition = 4;
			ultraGridColumn41.Width = 60;
			resources.ApplyResources(appearance25, "appearance25");
			ultraGridColumn42.CellAppearance = appearance25;
			ultraGridColumn42.Header.VisiblePosition = 5;
			ultraGridColumn42.Width = 60;
			resources.ApplyResources(appearance26, "appearance26");
			ultraGridColumn43.CellAppearance = appearance26;
			ultraGridColumn43.Header.VisiblePosition = 6;
			ultraGridColumn43.Width = 60;
			ultraGridColumn44.Header.VisiblePosition = 7;
			ultraGridBand8.Columns.AddRange(new object[] {
            ultraGridColumn37,
            ultraGridColumn38,
            ultraGridColumn39,
            ultraGridColumn40,
            ultraGridColumn41,
            ultraGridColumn42,
            ultraGridColumn43,
            ultraGridColumn44});
			appearance27.BackColor = System.Drawing.Color.White;
			appearance27.BackColor2 = System.Drawing.Color.WhiteSmoke;
			appearance27.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			ultraGridBand8.Override.CellAppearance = appearance27;
			appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.None;
			ultraGridBand8.Override.HeaderAppearance = appearance28;
			ultraGridBand8.Override.HeaderPlacement = Infragistics.Win.UltraWinGrid.HeaderPlacement.RepeatOnBreak;
			ultraGridBand8.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
			ultraGridBand8.RowLayoutStyle = Infragistics.Win.UltraWinGrid.RowLayoutStyle.ColumnLayout;
			ultraGridColumn45.Header.VisiblePosition = 0;
			ultraGridColumn46.Header.VisiblePosition = 1;
			ultraGridColumn46.Width = 80;
			resources.ApplyResources(appearance29, "appearance29");
			ultraGridColumn47.CellAppearance = appearance29;
			ultraGridColumn47.Header.VisiblePosition = 2;
			ultraGridColumn47.Width = 80;
			resources.ApplyResources(appearance30, "appearance30");
			ultraGridColumn48.CellAppearance = appearance30;
			ultraGridColumn48.Header.VisiblePosition = 3;
			ultraGridColumn48.Width = 80;
			ultraGridBand9.Columns.AddRange(new object[] {
            ultraGridColumn45,
            ultraGridColumn46,
            ultraGridColumn47,
            ultraGridColumn48});
			this.ultraGridWall.DisplayLayout.BandsSerializer.Add(ultraGridBand8);
			this.ultraGridWall.DisplayLayout.BandsSerializer.Add(ultraGridBand9);
			this.ultraGridWall.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			appearance31.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridWall.DisplayLayout.Override.ActiveRowAppearance = appearance31;
			resources.ApplyResources(appearance32, "appearance32");
			this.ultraGridWall.DisplayLayout.Override.CellButtonAppearance = appearance32;
			this.ultraGridWall.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridWall.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridWall.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridWall.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout3.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn49.Header.VisiblePosition = 0;
			ultraGridColumn49.Width = 136;
			ultraGridColumn50.Header.VisiblePosition = 1;
			ultraGridColumn50.Width = 191;
			ultraGridColumn51.Header.VisiblePosition = 2;
			ultraGridColumn51.Width = 189;
			ultraGridColumn52.Header.VisiblePosition = 3;
			ultraGridColumn52.Width = 81;
			ultraGridBand10.Columns.AddRange(new object[] {
            ultraGridColumn49,
            ultraGridColumn50,
            ultraGridColumn51,
            ultraGridColumn52});
			ultraGridBand10.HeaderVisible = true;
			ultraGridBand10.LevelCount = 2;
			ultraGridColumn53.Header.VisiblePosition = 0;
			ultraGridColumn53.Width = 108;
			ultraGridColumn54.Header.VisiblePosition = 1;
			ultraGridColumn54.Width = 70;
			ultraGridColumn55.Header.VisiblePosition = 2;
			ultraGridColumn55.Width = 101;
			ultraGridColumn56.Header.VisiblePosition = 3;
			ultraGridColumn56.Width = 55;
			ultraGridColumn57.Header.VisiblePosition = 4;
			ultraGridColumn57.Width = 74;
			ultraGridColumn58.Header.VisiblePosition = 5;
			ultraGridColumn58.Width = 84;
			ultraGridColumn59.Header.VisiblePosition = 6;
			ultraGridColumn59.Width = 105;
			ultraGridBand11.Columns.AddRange(new object[] {
            ultraGridColumn53,
            ultraGridColumn54,
            ultraGridColumn55,
            ultraGridColumn56,
            ultraGridColumn57,
            ultraGridColumn58,
            ultraGridColumn59});
			ultraGridBand11.HeaderVisible = true;
			ultraGridBand11.Indentation = 0;
			ultraGridLayout3.BandsSerializer.Add(ultraGridBand10);
			ultraGridLayout3.BandsSerializer.Add(ultraGridBand11);
			ultraGridLayout3.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout3.Key = "LayOUT1";
			appearance33.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook3.Appearance = appearance33;
			ultraGridLayout3.ScrollBarLook = scrollBarLook3;
			this.ultraGridWall.Layouts.Add(ultraGridLayout3);
			this.ultraGridWall.Name = "ultraGridWall";
			// 
			// bindingSourceBaseInformationWall
			// 
			this.bindingSourceBaseInformationWall.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationWall);
			// 
			// tabPageDoors
			// 
			this.tabPageDoors.Controls.Add(this.ultraGridDoor);
			resources.ApplyResources(this.tabPageDoors, "tabPageDoors");
			this.tabPageDoors.Name = "tabPageDoors";
			this.tabPageDoors.UseVisualStyleBackColor = true;
			// 
			// ultraGridDoor
			// 
			resources.ApplyResources(this.ultraGridDoor, "ultraGridDoor");
			this.ultraGridDoor.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridDoor.DataSource = this.bindingSourceBaseInformationDoor;
			this.ultraGridDoor.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance34.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance34.BackColor2 = System.Drawing.Color.Maroon;
			appearance34.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance34.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance34.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridDoor.DisplayLayout.AddNewBox.ButtonAppearance = appearance34;
			this.ultraGridDoor.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance35.BackColor = System.Drawing.Color.White;
			appearance35.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridDoor.DisplayLayout.Appearance = appearance35;
			ultraGridColumn60.Header.VisiblePosition = 0;
			resources.ApplyResources(appearance36, "appearance36");
			ultraGridColumn61.CellAppearance = appearance36;
			ultraGridColumn61.Header.VisiblePosition = 1;
			ultraGridColumn61.Width = 80;
			resources.ApplyResources(appearance37, "appearance37");
			ultraGridColumn62.CellAppearance = appearance37;
			ultraGridColumn62.Header.VisiblePosition = 2;
			ultraGridColumn62.Width = 80;
			resources.ApplyResources(appearance38, "appearance38");
			ultraGridColumn63.CellAppearance = appearance38;
			ultraGridColumn63.Header.VisiblePosition = 3;
			ultraGridColumn63.Width = 80;
			resources.ApplyResources(appearance39, "appearance39");
			ultraGridColumn64.CellAppearance = appearance39;
			ultraGridColumn64.Header.VisiblePosition = 4;
			ultraGridColumn64.Width = 80;
			resources.ApplyResources(appearance40, "appearance40");
			ultraGridColumn65.CellAppearance = appearance40;
			ultraGridColumn65.Header.VisiblePosition = 5;
			ultraGridColumn65.Width = 80;
			ultraGridBand12.Columns.AddRange(new object[] {
            ultraGridColumn60,
            ultraGridColumn61,
            ultraGridColumn62,
            ultraGridColumn63,
            ultraGridColumn64,
            ultraGridColumn65});
			this.ultraGridDoor.DisplayLayout.BandsSerializer.Add(ultraGridBand12);
			this.ultraGridDoor.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridDoor.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance41.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridDoor.DisplayLayout.Override.ActiveRowAppearance = appearance41;
			resources.ApplyResources(appearance42, "appearance42");
			this.ultraGridDoor.DisplayLayout.Override.CellButtonAppearance = appearance42;
			this.ultraGridDoor.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridDoor.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridDoor.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridDoor.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout4.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn66.Header.VisiblePosition = 0;
			ultraGridColumn66.Width = 133;
			ultraGridColumn67.Header.VisiblePosition = 1;
			ultraGridColumn67.Width = 192;
			ultraGridColumn68.Header.VisiblePosition = 2;
			ultraGridColumn68.Width = 190;
			ultraGridColumn69.Header.VisiblePosition = 3;
			ultraGridColumn69.Width = 82;
			ultraGridBand13.Columns.AddRange(new object[] {
            ultraGridColumn66,
            ultraGridColumn67,
            ultraGridColumn68,
            ultraGridColumn69});
			ultraGridBand13.HeaderVisible = true;
			ultraGridBand13.LevelCount = 2;
			ultraGridColumn70.Header.VisiblePosition = 0;
			ultraGridColumn70.Width = 105;
			ultraGridColumn71.Header.VisiblePosition = 1;
			ultraGridColumn71.Width = 71;
			ultraGridColumn72.Header.VisiblePosition = 2;
			ultraGridColumn72.Width = 101;
			ultraGridColumn73.Header.VisiblePosition = 3;
			ultraGridColumn73.Width = 55;
			ultraGridColumn74.Header.VisiblePosition = 4;
			ultraGridColumn74.Width = 75;
			ultraGridColumn75.Header.VisiblePosition = 5;
			ultraGridColumn75.Width = 85;
			ultraGridColumn76.Header.VisiblePosition = 6;
			ultraGridColumn76.Width = 105;
			ultraGridBand14.Columns.AddRange(new object[] {
            ultraGridColumn70,
            ultraGridColumn71,
            ultraGridColumn72,
            ultraGridColumn73,
            ultraGridColumn74,
            ultraGridColumn75,
            ultraGridColumn76});
			ultraGridBand14.HeaderVisible = true;
			ultraGridBand14.Indentation = 0;
			ultraGridLayout4.BandsSerializer.Add(ultraGridBand13);
			ultraGridLayout4.BandsSerializer.Add(ultraGridBand14);
			ultraGridLayout4.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout4.Key = "LayOUT1";
			appearance43.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook4.Appearance = appearance43;
			ultraGridLayout4.ScrollBarLook = scrollBarLook4;
			this.ultraGridDoor.Layouts.Add(ultraGridLayout4);
			this.ultraGridDoor.Name = "ultraGridDoor";
			// 
			// bindingSourceBaseInformationDoor
			// 
			this.bindingSourceBaseInformationDoor.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationDoor);
			// 
			// tabPageWinConst
			// 
			this.tabPageWinConst.Controls.Add(this.ultraGridWinCon);
			resources.ApplyResources(this.tabPageWinConst, "tabPageWinConst");
			this.tabPageWinConst.Name = "tabPageWinConst";
			this.tabPageWinConst.UseVisualStyleBackColor = true;
			// 
			// ultraGridWinCon
			// 
			resources.ApplyResources(this.ultraGridWinCon, "ultraGridWinCon");
			this.ultraGridWinCon.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridWinCon.DataSource = this.bindingSourceBaseInformationWinCon;
			this.ultraGridWinCon.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance44.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance44.BackColor2 = System.Drawing.Color.Maroon;
			appearance44.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance44.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance44.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridWinCon.DisplayLayout.AddNewBox.ButtonAppearance = appearance44;
			this.ultraGridWinCon.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance45.BackColor = System.Drawing.Color.White;
			appearance45.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridWinCon.DisplayLayout.Appearance = appearance45;
			ultraGridColumn77.Header.VisiblePosition = 0;
			ultraGridColumn77.Width = 180;
			resources.ApplyResources(appearance46, "appearance46");
			ultraGridColumn78.CellAppearance = appearance46;
			ultraGridColumn78.Header.VisiblePosition = 1;
			ultraGridColumn78.Width = 80;
			resources.ApplyResources(appearance47, "appearance47");
			ultraGridColumn79.CellAppearance = appearance47;
			ultraGridColumn79.Header.VisiblePosition = 2;
			ultraGridColumn79.Width = 80;
			resources.ApplyResources(appearance48, "appearance48");
			ultraGridColumn80.CellAppearance = appearance48;
			ultraGridColumn80.Header.VisiblePosition = 3;
			ultraGridColumn80.Width = 80;
			resources.ApplyResources(appearance49, "appearance49");
			ultraGridColumn81.CellAppearance = appearance49;
			ultraGridColumn81.Header.VisiblePosition = 4;
			ultraGridColumn81.Width = 80;
			resources.ApplyResources(appearance50, "appearance50");
			ultraGridColumn82.CellAppearance = appearance50;
			ultraGridColumn82.Header.VisiblePosition = 5;
			ultraGridColumn82.Width = 80;
			ultraGridBand15.Columns.AddRange(new object[] {
            ultraGridColumn77,
            ultraGridColumn78,
            ultraGridColumn79,
            ultraGridColumn80,
            ultraGridColumn81,
            ultraGridColumn82});
			this.ultraGridWinCon.DisplayLayout.BandsSerializer.Add(ultraGridBand15);
			this.ultraGridWinCon.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridWinCon.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance51.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridWinCon.DisplayLayout.Override.ActiveRowAppearance = appearance51;
			resources.ApplyResources(appearance52, "appearance52");
			this.ultraGridWinCon.DisplayLayout.Override.CellButtonAppearance = appearance52;
			this.ultraGridWinCon.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridWinCon.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridWinCon.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridWinCon.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout5.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn83.Header.VisiblePosition = 0;
			ultraGridColumn83.Width = 132;
			ultraGridColumn84.Header.VisiblePosition = 1;
			ultraGridColumn84.Width = 193;
			ultraGridColumn85.Header.VisiblePosition = 2;
			ultraGridColumn85.Width = 191;
			ultraGridColumn86.Header.VisiblePosition = 3;
			ultraGridColumn86.Width = 82;
			ultraGridBand16.Columns.AddRange(new object[] {
            ultraGridColumn83,
            ultraGridColumn84,
            ultraGridColumn85,
            ultraGridColumn86});
			ultraGridBand16.HeaderVisible = true;
			ultraGridBand16.LevelCount = 2;
			ultraGridColumn87.Header.VisiblePosition = 0;
			ultraGridColumn87.Width = 106;
			ultraGridColumn88.Header.VisiblePosition = 1;
			ultraGridColumn88.Width = 71;
			ultraGridColumn89.Header.VisiblePosition = 2;
			ultraGridColumn89.Width = 101;
			ultraGridColumn90.Header.VisiblePosition = 3;
			ultraGridColumn90.Width = 55;
			ultraGridColumn91.Header.VisiblePosition = 4;
			ultraGridColumn91.Width = 75;
			ultraGridColumn92.Header.VisiblePosition = 5;
			ultraGridColumn92.Width = 85;
			ultraGridColumn93.Header.VisiblePosition = 6;
			ultraGridColumn93.Width = 105;
			ultraGridBand17.Columns.AddRange(new object[] {
            ultraGridColumn87,
            ultraGridColumn88,
            ultraGridColumn89,
            ultraGridColumn90,
            ultraGridColumn91,
            ultraGridColumn92,
            ultraGridColumn93});
			ultraGridBand17.HeaderVisible = true;
			ultraGridBand17.Indentation = 0;
			ultraGridLayout5.BandsSerializer.Add(ultraGridBand16);
			ultraGridLayout5.BandsSerializer.Add(ultraGridBand17);
			ultraGridLayout5.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout5.Key = "LayOUT1";
			appearance53.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook5.Appearance = appearance53;
			ultraGridLayout5.ScrollBarLook = scrollBarLook5;
			this.ultraGridWinCon.Layouts.Add(ultraGridLayout5);
			this.ultraGridWinCon.Name = "ultraGridWinCon";
			// 
			// bindingSourceBaseInformationWinCon
			// 
			this.bindingSourceBaseInformationWinCon.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationWinCon);
			// 
			// tabPageWindows
			// 
			this.tabPageWindows.Controls.Add(this.ultraGridWin);
			resources.ApplyResources(this.tabPageWindows, "tabPageWindows");
			this.tabPageWindows.Name = "tabPageWindows";
			this.tabPageWindows.UseVisualStyleBackColor = true;
			// 
			// ultraGridWin
			// 
			resources.ApplyResources(this.ultraGridWin, "ultraGridWin");
			this.ultraGridWin.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridWin.DataSource = this.bindingSourceBaseInformationWin;
			this.ultraGridWin.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance54.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance54.BackColor2 = System.Drawing.Color.Maroon;
			appearance54.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance54.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance54.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridWin.DisplayLayout.AddNewBox.ButtonAppearance = appearance54;
			this.ultraGridWin.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance55.BackColor = System.Drawing.Color.White;
			appearance55.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridWin.DisplayLayout.Appearance = appearance55;
			ultraGridColumn94.Header.VisiblePosition = 0;
			ultraGridColumn94.Width = 180;
			resources.ApplyResources(appearance56, "appearance56");
			ultraGridColumn95.CellAppearance = appearance56;
			ultraGridColumn95.Header.VisiblePosition = 1;
			ultraGridColumn95.Width = 80;
			resources.ApplyResources(appearance57, "appearance57");
			ultraGridColumn96.CellAppearance = appearance57;
			ultraGridColumn96.Header.VisiblePosition = 2;
			ultraGridColumn96.Width = 80;
			resources.ApplyResources(appearance58, "appearance58");
			ultraGridColumn97.CellAppearance = appearance58;
			ultraGridColumn97.Header.VisiblePosition = 3;
			ultraGridColumn97.Width = 80;
			resources.ApplyResources(appearance59, "appearance59");
			ultraGridColumn98.CellAppearance = appearance59;
			ultraGridColumn98.Header.VisiblePosition = 4;
			ultraGridColumn98.Width = 80;
			resources.ApplyResources(appearance60, "appearance60");
			ultraGridColumn99.CellAppearance = appearance60;
			ultraGridColumn99.Header.VisiblePosition = 5;
			ultraGridColumn99.Width = 80;
			ultraGridBand18.Columns.AddRange(new object[] {
            ultraGridColumn94,
            ultraGridColumn95,
            ultraGridColumn96,
            ultraGridColumn97,
            ultraGridColumn98,
            ultraGridColumn99});
			this.ultraGridWin.DisplayLayout.BandsSerializer.Add(ultraGridBand18);
			this.ultraGridWin.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridWin.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance61.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridWin.DisplayLayout.Override.ActiveRowAppearance = appearance61;
			resources.ApplyResources(appearance62, "appearance62");
			this.ultraGridWin.DisplayLayout.Override.CellButtonAppearance = appearance62;
			this.ultraGridWin.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridWin.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridWin.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridWin.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout6.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn100.Header.VisiblePosition = 0;
			ultraGridColumn100.Width = 132;
			ultraGridColumn101.Header.VisiblePosition = 1;
			ultraGridColumn101.Width = 193;
			ultraGridColumn102.Header.VisiblePosition = 2;
			ultraGridColumn102.Width = 191;
			ultraGridColumn103.Header.VisiblePosition = 3;
			ultraGridColumn103.Width = 82;
			ultraGridBand19.Columns.AddRange(new object[] {
            ultraGridColumn100,
            ultraGridColumn101,
            ultraGridColumn102,
            ultraGridColumn103});
			ultraGridBand19.HeaderVisible = true;
			ultraGridBand19.LevelCount = 2;
			ultraGridColumn104.Header.VisiblePosition = 0;
			ultraGridColumn104.Width = 106;
			ultraGridColumn105.Header.VisiblePosition = 1;
			ultraGridColumn105.Width = 71;
			ultraGridColumn106.Header.VisiblePosition = 2;
			ultraGridColumn106.Width = 101;
			ultraGridColumn107.Header.VisiblePosition = 3;
			ultraGridColumn107.Width = 55;
			ultraGridColumn108.Header.VisiblePosition = 4;
			ultraGridColumn108.Width = 75;
			ultraGridColumn109.Header.VisiblePosition = 5;
			ultraGridColumn109.Width = 85;
			ultraGridColumn110.Header.VisiblePosition = 6;
			ultraGridColumn110.Width = 105;
			ultraGridBand20.Columns.AddRange(new object[] {
            ultraGridColumn104,
            ultraGridColumn105,
            ultraGridColumn106,
            ultraGridColumn107,
            ultraGridColumn108,
            ultraGridColumn109,
            ultraGridColumn110});
			ultraGridBand20.HeaderVisible = true;
			ultraGridBand20.Indentation = 0;
			ultraGridLayout6.BandsSerializer.Add(ultraGridBand19);
			ultraGridLayout6.BandsSerializer.Add(ultraGridBand20);
			ultraGridLayout6.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout6.Key = "LayOUT1";
			appearance63.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook6.Appearance = appearance63;
			ultraGridLayout6.ScrollBarLook = scrollBarLook6;
			this.ultraGridWin.Layouts.Add(ultraGridLayout6);
			this.ultraGridWin.Name = "ultraGridWin";
			// 
			// bindingSourceBaseInformationWin
			// 
			this.bindingSourceBaseInformationWin.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationWin);
			// 
			// tabPageSupports
			// 
			this.tabPageSupports.Controls.Add(this.ultraGridSupp);
			resources.ApplyResources(this.tabPageSupports, "tabPageSupports");
			this.tabPageSupports.Name = "tabPageSupports";
			this.tabPageSupports.UseVisualStyleBackColor = true;
			// 
			// ultraGridSupp
			// 
			resources.ApplyResources(this.ultraGridSupp, "ultraGridSupp");
			this.ultraGridSupp.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridSupp.DataSource = this.bindingSourceBaseInformationSupport;
			this.ultraGridSupp.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance64.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance64.BackColor2 = System.Drawing.Color.Maroon;
			appearance64.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance64.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance64.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridSupp.DisplayLayout.AddNewBox.ButtonAppearance = appearance64;
			this.ultraGridSupp.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance65.BackColor = System.Drawing.Color.White;
			appearance65.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridSupp.DisplayLayout.Appearance = appearance65;
			ultraGridColumn111.Header.VisiblePosition = 0;
			ultraGridColumn112.Header.VisiblePosition = 1;
			ultraGridColumn112.Width = 130;
			resources.ApplyResources(appearance66, "appearance66");
			ultraGridColumn113.CellAppearance = appearance66;
			ultraGridColumn113.Header.VisiblePosition = 2;
			ultraGridColumn113.Width = 70;
			resources.ApplyResources(appearance67, "appearance67");
			ultraGridColumn114.CellAppearance = appearance67;
			ultraGridColumn114.Header.VisiblePosition = 3;
			ultraGridColumn114.Width = 70;
			resources.ApplyResources(appearance68, "appearance68");
			ultraGridColumn115.CellAppearance = appearance68;
			ultraGridColumn115.Header.VisiblePosition = 4;
			ultraGridColumn115.Width = 70;
			resources.ApplyResources(appearance69, "appearance69");
			ultraGridColumn116.CellAppearance = appearance69;
			ultraGridColumn116.Header.VisiblePosition = 5;
			ultraGridColumn116.Width = 70;
			resources.ApplyResources(appearance70, "appearance70");
			ultraGridColumn117.CellAppearance = appearance70;
			ultraGridColumn117.Header.VisiblePosition = 6;
			ultraGridColumn117.Width = 70;
			ultraGridBand21.Columns.AddRange(new object[] {
            ultraGridColumn111,
            ultraGridColumn112,
            ultraGridColumn113,
            ultraGridColumn114,
            ultraGridColumn115,
            ultraGridColumn116,
            ultraGridColumn117});
			this.ultraGridSupp.DisplayLayout.BandsSerializer.Add(ultraGridBand21);
			this.ultraGridSupp.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridSupp.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance71.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridSupp.DisplayLayout.Override.ActiveRowAppearance = appearance71;
			resources.ApplyResources(appearance72, "appearance72");
			this.ultraGridSupp.DisplayLayout.Override.CellButtonAppearance = appearance72;
			this.ultraGridSupp.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridSupp.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridSupp.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridSupp.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout7.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn118.Header.VisiblePosition = 0;
			ultraGridColumn118.Width = 133;
			ultraGridColumn119.Header.VisiblePosition = 1;
			ultraGridColumn119.Width = 192;
			ultraGridColumn120.Header.VisiblePosition = 2;
			ultraGridColumn120.Width = 190;
			ultraGridColumn121.Header.VisiblePosition = 3;
			ultraGridColumn121.Width = 82;
			ultraGridBand22.Columns.AddRange(new object[] {
            ultraGridColumn118,
            ultraGridColumn119,
            ultraGridColumn120,
            ultraGridColumn121});
			ultraGridBand22.HeaderVisible = true;
			ultraGridBand22.LevelCount = 2;
			ultraGridColumn122.Header.VisiblePosition = 0;
			ultraGridColumn122.Width = 105;
			ultraGridColumn123.Header.VisiblePosition = 1;
			ultraGridColumn123.Width = 71;
			ultraGridColumn124.Header.VisiblePosition = 2;
			ultraGridColumn124.Width = 101;
			ultraGridColumn125.Header.VisiblePosition = 3;
			ultraGridColumn125.Width = 55;
			ultraGridColumn126.Header.VisiblePosition = 4;
			ultraGridColumn126.Width = 75;
			ultraGridColumn127.Header.VisiblePosition = 5;
			ultraGridColumn127.Width = 85;
			ultraGridColumn128.Header.VisiblePosition = 6;
			ultraGridColumn128.Width = 105;
			ultraGridBand23.Columns.AddRange(new object[] {
            ultraGridColumn122,
            ultraGridColumn123,
            ultraGridColumn124,
            ultraGridColumn125,
            ultraGridColumn126,
            ultraGridColumn127,
            ultraGridColumn128});
			ultraGridBand23.HeaderVisible = true;
			ultraGridBand23.Indentation = 0;
			ultraGridLayout7.BandsSerializer.Add(ultraGridBand22);
			ultraGridLayout7.BandsSerializer.Add(ultraGridBand23);
			ultraGridLayout7.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout7.Key = "LayOUT1";
			appearance73.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook7.Appearance = appearance73;
			ultraGridLayout7.ScrollBarLook = scrollBarLook7;
			this.ultraGridSupp.Layouts.Add(ultraGridLayout7);
			this.ultraGridSupp.Name = "ultraGridSupp";
			// 
			// bindingSourceBaseInformationSupport
			// 
			this.bindingSourceBaseInformationSupport.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationSupport);
			// 
			// tabPageCeilings
			// 
			this.tabPageCeilings.Controls.Add(this.ultraGridCeil);
			resources.ApplyResources(this.tabPageCeilings, "tabPageCeilings");
			this.tabPageCeilings.Name = "tabPageCeilings";
			this.tabPageCeilings.UseVisualStyleBackColor = true;
			// 
			// ultraGridCeil
			// 
			resources.ApplyResources(this.ultraGridCeil, "ultraGridCeil");
			this.ultraGridCeil.Cursor = System.Windows.Forms.Cursors.Default;
			this.ultraGridCeil.DataSource = this.bindingSourceBaseInformationCeiling;
			this.ultraGridCeil.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance74.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance74.BackColor2 = System.Drawing.Color.Maroon;
			appearance74.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance74.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance74.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridCeil.DisplayLayout.AddNewBox.ButtonAppearance = appearance74;
			this.ultraGridCeil.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance75.BackColor = System.Drawing.Color.White;
			appearance75.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridCeil.DisplayLayout.Appearance = appearance75;
			ultraGridColumn129.Header.VisiblePosition = 0;
			resources.ApplyResources(appearance76, "appearance76");
			ultraGridColumn130.CellAppearance = appearance76;
			ultraGridColumn130.Header.VisiblePosition = 1;
			ultraGridColumn130.Width = 80;
			resources.ApplyResources(appearance77, "appearance77");
			ultraGridColumn131.CellAppearance = appearance77;
			ultraGridColumn131.Header.VisiblePosition = 2;
			ultraGridColumn131.Width = 80;
			resources.ApplyResources(appearance78, "appearance78");
			ultraGridColumn132.CellAppearance = appearance78;
			ultraGridColumn132.Header.VisiblePosition = 3;
			ultraGridColumn132.Width = 80;
			ultraGridColumn133.Header.VisiblePosition = 4;
			ultraGridBand24.Columns.AddRange(new object[] {
            ultraGridColumn129,
            ultraGridColumn130,
            ultraGridColumn131,
            ultraGridColumn132,
            ultraGridColumn133});
			ultraGridColumn134.Header.VisiblePosition = 0;
			ultraGridColumn135.Header.VisiblePosition = 1;
			ultraGridColumn135.Width = 80;
			resources.ApplyResources(appearance79, "appearance79");
			ultraGridColumn136.CellButtonAppearance = appearance79;
			ultraGridColumn136.Header.VisiblePosition = 2;
			ultraGridColumn136.Width = 80;
			resources.ApplyResources(appearance80, "appearance80");
			ultraGridColumn137.CellButtonAppearance = appearance80;
			ultraGridColumn137.Header.VisiblePosition = 3;
			ultraGridColumn137.Width = 80;
			ultraGridBand25.Columns.AddRange(new object[] {
            ultraGridColumn134,
            ultraGridColumn135,
            ultraGridColumn136,
            ultraGridColumn137});
			this.ultraGridCeil.DisplayLayout.BandsSerializer.Add(ultraGridBand24);
			this.ultraGridCeil.DisplayLayout.BandsSerializer.Add(ultraGridBand25);
			this.ultraGridCeil.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridCeil.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance81.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridCeil.DisplayLayout.Override.ActiveRowAppearance = appearance81;
			resources.ApplyResources(appearance82, "appearance82");
			this.ultraGridCeil.DisplayLayout.Override.CellButtonAppearance = appearance82;
			this.ultraGridCeil.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridCeil.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridCeil.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridCeil.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout8.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn138.Header.VisiblePosition = 0;
			ultraGridColumn138.Width = 133;
			ultraGridColumn139.Header.VisiblePosition = 1;
			ultraGridColumn139.Width = 192;
			ultraGridColumn140.Header.VisiblePosition = 2;
			ultraGridColumn140.Width = 190;
			ultraGridColumn141.Header.VisiblePosition = 3;
			ultraGridColumn141.Width = 82;
			ultraGridBand26.Columns.AddRange(new object[] {
            ultraGridColumn138,
            ultraGridColumn139,
            ultraGridColumn140,
            ultraGridColumn141});
			ultraGridBand26.HeaderVisible = true;
			ultraGridBand26.LevelCount = 2;
			ultraGridColumn142.Header.VisiblePosition = 0;
			ultraGridColumn142.Width = 105;
			ultraGridColumn143.Header.VisiblePosition = 1;
			ultraGridColumn143.Width = 71;
			ultraGridColumn144.Header.VisiblePosition = 2;
			ultraGridColumn144.Width = 101;
			ultraGridColumn145.Header.VisiblePosition = 3;
			ultraGridColumn145.Width = 55;
			ultraGridColumn146.Header.VisiblePosition = 4;
			ultraGridColumn146.Width = 75;
			ultraGridColumn147.Header.VisiblePosition = 5;
			ultraGridColumn147.Width = 85;
			ultraGridColumn148.Header.VisiblePosition = 6;
			ultraGridColumn148.Width = 105;
			ultraGridBand27.Columns.AddRange(new object[] {
            ultraGridColumn142,
            ultraGridColumn143,
            ultraGridColumn144,
            ultraGridColumn145,
            ultraGridColumn146,
            ultraGridColumn147,
            ultraGridColumn148});
			ultraGridBand27.HeaderVisible = true;
			ultraGridBand27.Indentation = 0;
			ultraGridLayout8.BandsSerializer.Add(ultraGridBand26);
			ultraGridLayout8.BandsSerializer.Add(ultraGridBand27);
			ultraGridLayout8.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout8.Key = "LayOUT1";
			appearance83.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook8.Appearance = appearance83;
			ultraGridLayout8.ScrollBarLook = scrollBarLook8;
			this.ultraGridCeil.Layouts.Add(ultraGridLayout8);
			this.ultraGridCeil.Name = "ultraGridCeil";
			// 
			// bindingSourceBaseInformationCeiling
			// 
			this.bindingSourceBaseInformationCeiling.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationCeiling);
			// 
			// tabPageChimney
			// 
			this.tabPageChimney.Controls.Add(this.ultraGridChim);
			resources.ApplyResources(this.tabPageChimney, "tabPageChimney");
			this.tabPageChimney.Name = "tabPageChimney";
			this.tabPageChimney.UseVisualStyleBackColor = true;
			// 
			// ultraGridChim
			// 
			resources.ApplyResources(this.ultraGridChim, "ultraGridChim");
			this.ultraGridChim.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridChim.DataSource = this.bindingSourceBaseInformationChimney;
			this.ultraGridChim.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance84.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance84.BackColor2 = System.Drawing.Color.Maroon;
			appearance84.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance84.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance84.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridChim.DisplayLayout.AddNewBox.ButtonAppearance = appearance84;
			this.ultraGridChim.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance85.BackColor = System.Drawing.Color.White;
			appearance85.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridChim.DisplayLayout.Appearance = appearance85;
			ultraGridColumn149.Header.VisiblePosition = 0;
			resources.ApplyResources(appearance86, "appearance86");
			ultraGridColumn150.CellAppearance = appearance86;
			ultraGridColumn150.Header.VisiblePosition = 1;
			ultraGridColumn150.Width = 80;
			resources.ApplyResources(appearance87, "appearance87");
			ultraGridColumn151.CellAppearance = appearance87;
			ultraGridColumn151.Header.VisiblePosition = 2;
			ultraGridColumn151.Width = 80;
			resources.ApplyResources(appearance88, "appearance88");
			ultraGridColumn152.CellAppearance = appearance88;
			ultraGridColumn152.Header.VisiblePosition = 3;
			ultraGridColumn152.Width = 80;
			resources.ApplyResources(appearance89, "appearance89");
			ultraGridColumn153.CellAppearance = appearance89;
			ultraGridColumn153.Header.VisiblePosition = 4;
			ultraGridColumn153.Width = 80;
			resources.ApplyResources(appearance90, "appearance90");
			ultraGridColumn154.CellAppearance = appearance90;
			ultraGridColumn154.Header.VisiblePosition = 5;
			ultraGridColumn154.Width = 80;
			resources.ApplyResources(appearance91, "appearance91");
			ultraGridColumn155.CellAppearance = appearance91;
			ultraGridColumn155.Header.VisiblePosition = 6;
			ultraGridColumn155.Width = 80;
			ultraGridBand28.Columns.AddRange(new object[] {
            ultraGridColumn149,
            ultraGridColumn150,
            ultraGridColumn151,
            ultraGridColumn152,
            ultraGridColumn153,
            ultraGridColumn154,
            ultraGridColumn155});
			this.ultraGridChim.DisplayLayout.BandsSerializer.Add(ultraGridBand28);
			this.ultraGridChim.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridChim.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance92.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridChim.DisplayLayout.Override.ActiveRowAppearance = appearance92;
			resources.ApplyResources(appearance93, "appearance93");
			this.ultraGridChim.DisplayLayout.Override.CellButtonAppearance = appearance93;
			this.ultraGridChim.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridChim.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridChim.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridChim.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout9.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn156.Header.VisiblePosition = 0;
			ultraGridColumn156.Width = 133;
			ultraGridColumn157.Header.VisiblePosition = 1;
			ultraGridColumn157.Width = 192;
			ultraGridColumn158.Header.VisiblePosition = 2;
			ultraGridColumn158.Width = 190;
			ultraGridColumn159.Header.VisiblePosition = 3;
			ultraGridColumn159.Width = 82;
			ultraGridBand29.Columns.AddRange(new object[] {
            ultraGridColumn156,
            ultraGridColumn157,
            ultraGridColumn158,
            ultraGridColumn159});
			ultraGridBand29.HeaderVisible = true;
			ultraGridBand29.LevelCount = 2;
			ultraGridColumn160.Header.VisiblePosition = 0;
			ultraGridColumn160.Width = 105;
			ultraGridColumn161.Header.VisiblePosition = 1;
			ultraGridColumn161.Width = 71;
			ultraGridColumn162.Header.VisiblePosition = 2;
			ultraGridColumn162.Width = 101;
			ultraGridColumn163.Header.VisiblePosition = 3;
			ultraGridColumn163.Width = 55;
			ultraGridColumn164.Header.VisiblePosition = 4;
			ultraGridColumn164.Width = 75;
			ultraGridColumn165.Header.VisiblePosition = 5;
			ultraGridColumn165.Width = 85;
			ultraGridColumn166.Header.VisiblePosition = 6;
			ultraGridColumn166.Width = 105;
			ultraGridBand30.Columns.AddRange(new object[] {
            ultraGridColumn160,
            ultraGridColumn161,
            ultraGridColumn162,
            ultraGridColumn163,
            ultraGridColumn164,
            ultraGridColumn165,
            ultraGridColumn166});
			ultraGridBand30.HeaderVisible = true;
			ultraGridBand30.Indentation = 0;
			ultraGridLayout9.BandsSerializer.Add(ultraGridBand29);
			ultraGridLayout9.BandsSerializer.Add(ultraGridBand30);
			ultraGridLayout9.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout9.Key = "LayOUT1";
			appearance94.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook9.Appearance = appearance94;
			ultraGridLayout9.ScrollBarLook = scrollBarLook9;
			this.ultraGridChim.Layouts.Add(ultraGridLayout9);
			this.ultraGridChim.Name = "ultraGridChim";
			// 
			// bindingSourceBaseInformationChimney
			// 
			this.bindingSourceBaseInformationChimney.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationChimney);
			// 
			// tabPageRoofs
			// 
			this.tabPageRoofs.Controls.Add(this.ultraGridRoof);
			resources.ApplyResources(this.tabPageRoofs, "tabPageRoofs");
			this.tabPageRoofs.Name = "tabPageRoofs";
			this.tabPageRoofs.UseVisualStyleBackColor = true;
			// 
			// ultraGridRoof
			// 
			resources.ApplyResources(this.ultraGridRoof, "ultraGridRoof");
			this.ultraGridRoof.Cursor = System.Windows.Forms.Cursors.Hand;
			this.ultraGridRoof.DataSource = this.bindingSourceBaseInformationRoof;
			this.ultraGridRoof.DisplayLayout.AddNewBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance95.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			appearance95.BackColor2 = System.Drawing.Color.Maroon;
			appearance95.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance95.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance95.BackHatchStyle = Infragistics.Win.BackHatchStyle.Horizontal;
			this.ultraGridRoof.DisplayLayout.AddNewBox.ButtonAppearance = appearance95;
			this.ultraGridRoof.DisplayLayout.AddNewBox.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			appearance96.BackColor = System.Drawing.Color.White;
			appearance96.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(213)))), ((int)(((byte)(223)))), ((int)(((byte)(229)))));
			this.ultraGridRoof.DisplayLayout.Appearance = appearance96;
			ultraGridColumn167.Header.VisiblePosition = 0;
			resources.ApplyResources(appearance97, "appearance97");
			ultraGridColumn168.CellAppearance = appearance97;
			ultraGridColumn168.Header.VisiblePosition = 1;
			ultraGridColumn168.Width = 80;
			resources.ApplyResources(appearance98, "appearance98");
			ultraGridColumn169.CellAppearance = appearance98;
			ultraGridColumn169.Header.VisiblePosition = 2;
			ultraGridColumn169.Width = 80;
			resources.ApplyResources(appearance99, "appearance99");
			ultraGridColumn170.CellAppearance = appearance99;
			ultraGridColumn170.Header.VisiblePosition = 3;
			ultraGridColumn170.Width = 80;
			resources.ApplyResources(appearance100, "appearance100");
			ultraGridColumn171.CellAppearance = appearance100;
			ultraGridColumn171.Header.VisiblePosition = 4;
			ultraGridColumn171.Width = 80;
			resources.ApplyResources(appearance101, "appearance101");
			ultraGridColumn172.CellAppearance = appearance101;
			ultraGridColumn172.Header.VisiblePosition = 5;
			ultraGridColumn172.Width = 80;
			resources.ApplyResources(appearance102, "appearance102");
			ultraGridColumn173.CellAppearance = appearance102;
			ultraGridColumn173.Header.VisiblePosition = 6;
			ultraGridColumn173.Width = 80;
			ultraGridBand31.Columns.AddRange(new object[] {
            ultraGridColumn167,
            ultraGridColumn168,
            ultraGridColumn169,
            ultraGridColumn170,
            ultraGridColumn171,
            ultraGridColumn172,
            ultraGridColumn173});
			this.ultraGridRoof.DisplayLayout.BandsSerializer.Add(ultraGridBand31);
			this.ultraGridRoof.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Etched;
			this.ultraGridRoof.DisplayLayout.BorderStyleCaption = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance103.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.ultraGridRoof.DisplayLayout.Override.ActiveRowAppearance = appearance103;
			resources.ApplyResources(appearance104, "appearance104");
			this.ultraGridRoof.DisplayLayout.Override.CellButtonAppearance = appearance104;
			this.ultraGridRoof.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
			this.ultraGridRoof.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
			this.ultraGridRoof.DisplayLayout.RowConnectorColor = System.Drawing.Color.Black;
			this.ultraGridRoof.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			ultraGridLayout10.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
			ultraGridColumn174.Header.VisiblePosition = 0;
			ultraGridColumn174.Width = 133;
			ultraGridColumn175.Header.VisiblePosition = 1;
			ultraGridColumn175.Width = 192;
			ultraGridColumn176.Header.VisiblePosition = 2;
			ultraGridColumn176.Width = 190;
			ultraGridColumn177.Header.VisiblePosition = 3;
			ultraGridColumn177.Width = 82;
			ultraGridBand32.Columns.AddRange(new object[] {
            ultraGridColumn174,
            ultraGridColumn175,
            ultraGridColumn176,
            ultraGridColumn177});
			ultraGridBand32.HeaderVisible = true;
			ultraGridBand32.LevelCount = 2;
			ultraGridColumn178.Header.VisiblePosition = 0;
			ultraGridColumn178.Width = 105;
			ultraGridColumn179.Header.VisiblePosition = 1;
			ultraGridColumn179.Width = 71;
			ultraGridColumn180.Header.VisiblePosition = 2;
			ultraGridColumn180.Width = 101;
			ultraGridColumn181.Header.VisiblePosition = 3;
			ultraGridColumn181.Width = 55;
			ultraGridColumn182.Header.VisiblePosition = 4;
			ultraGridColumn182.Width = 75;
			ultraGridColumn183.Header.VisiblePosition = 5;
			ultraGridColumn183.Width = 85;
			ultraGridColumn184.Header.VisiblePosition = 6;
			ultraGridColumn184.Width = 105;
			ultraGridBand33.Columns.AddRange(new object[] {
            ultraGridColumn178,
            ultraGridColumn179,
            ultraGridColumn180,
            ultraGridColumn181,
            ultraGridColumn182,
            ultraGridColumn183,
            ultraGridColumn184});
			ultraGridBand33.HeaderVisible = true;
			ultraGridBand33.Indentation = 0;
			ultraGridLayout10.BandsSerializer.Add(ultraGridBand32);
			ultraGridLayout10.BandsSerializer.Add(ultraGridBand33);
			ultraGridLayout10.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			ultraGridLayout10.Key = "LayOUT1";
			appearance105.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
			scrollBarLook10.Appearance = appearance105;
			ultraGridLayout10.ScrollBarLook = scrollBarLook10;
			this.ultraGridRoof.Layouts.Add(ultraGridLayout10);
			this.ultraGridRoof.Name = "ultraGridRoof";
			// 
			// bindingSourceBaseInformationRoof
			// 
			this.bindingSourceBaseInformationRoof.DataSource = typeof(Brivelin.PlugIns.QuantitySurvey.BaseInformationRoof);
			// 
			// quantitiesPrintingTree
			// 
			resources.ApplyResources(this.quantitiesPrintingTree, "quantitiesPrintingTree");
			this.quantitiesPrintingTree.CheckBoxes = true;
			this.quantitiesPrintingTree.Name = "quantitiesPrintingTree";
			// 
			// DetailsForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tabQuantitySurvey);
			this.Controls.Add(this.quantitiesPrintingTree);
			this.Controls.Add(this.dropDownPrintElements);
			this.Controls.Add(this.btnExportResults);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grQuantitySurvey);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "DetailsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.grQuantitySurvey)).EndInit();
			this.tabQuantitySurvey.ResumeLayout(false);
			this.tabPageRooms.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridRoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceQuantitySurvey)).EndInit();
			this.tabPageWalls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWall)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWall)).EndInit();
			this.tabPageDoors.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridDoor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationDoor)).EndInit();
			this.tabPageWinConst.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWinCon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWinCon)).EndInit();
			this.tabPageWindows.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridWin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationWin)).EndInit();
			this.tabPageSupports.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridSupp)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationSupport)).EndInit();
			this.tabPageCeilings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridCeil)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationCeiling)).EndInit();
			this.tabPageChimney.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridChim)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationChimney)).EndInit();
			this.tabPageRoofs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraGridRoof)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceBaseInformationRoof)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Container passed to each BindingSource constructor in InitializeComponent and disposed
		/// in Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinGrid.UltraGrid grQuantitySurvey;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Wired to Export. Its Enabled state is set by the constructor's result loop.
		/// </summary>
		private System.Windows.Forms.Button btnExportResults;
		/// <summary>
		/// Its popup is attached in the constructor, and its ClosedUp event triggers
		/// ApplyPrintSelection.
		/// </summary>
		private Infragistics.Win.Misc.UltraDropDownButton dropDownPrintElements;
		/// <summary>
		/// Tree with checkboxes that ApplyPrintSelection rebuilds and then walks two levels deep to
		/// recompute results.
		/// </summary>
		private NodeBindings.PrintingTreeView quantitiesPrintingTree;
		private System.Windows.Forms.TabControl tabQuantitySurvey;
		private System.Windows.Forms.TabPage tabPageRooms;
		private System.Windows.Forms.TabPage tabPageWalls;
		private System.Windows.Forms.TabPage tabPageDoors;
		private System.Windows.Forms.TabPage tabPageSupports;
		private System.Windows.Forms.TabPage tabPageWinConst;
		private System.Windows.Forms.TabPage tabPageCeilings;
		private System.Windows.Forms.TabPage tabPageChimney;
		private System.Windows.Forms.TabPage tabPageRoofs;
		/// <summary>
		/// The room grid is the only grid with three bands: rooms, floor layers and wall faces.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridRoom;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridWall;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridDoor;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridSupp;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridWinCon;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridCeil;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridChim;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridRoof;
		/// <summary>
		/// Typed to BaseInformationRoom and used as the room grid's designer source until the
		/// constructor binds the room list directly.
		/// </summary>
		private System.Windows.Forms.BindingSource bindingSourceQuantitySurvey;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationWall;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationChimney;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationRoof;
		private System.Windows.Forms.TabPage tabPageWindows;
		private Infragistics.Win.UltraWinGrid.UltraGrid ultraGridWin;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationDoor;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationWinCon;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationWin;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationSupport;
		private System.Windows.Forms.BindingSource bindingSourceBaseInformationCeiling;
	}
};
