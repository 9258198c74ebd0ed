/*
 * Builds quantity-survey report data for walls and for windows or openings. Each node's
 * GetQuantities reads dimensions from a model element into fields inherited from QuantityElement
 * and appends display lines through AppendElementInfo. CreateElementInfo later turns those fields
 * into one row of formatted features in a shared list, so GetQuantities must run first. For walls,
 * face areas from the wall's side polygons give per-layer volumes. These feed both the choice of
 * total volume and the per-layer entries appended to the wall's row. Wall numbering comes from the
 * wall's position in QuantitySurvey.documentGuids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Model;
using Brivelin.CyAEC.Elements;
using Wall = Brivelin.CyAEC.Elements.Wall;
using Brivelin.CyAEC.Materials;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.QuantitySurvey;
using Brivelin.PlugIns.QuantitySurvey.QuantityElements;
using CyCore = Brivelin.CyCore;
using ResourceHelper = Brivelin.PlugIns.QuantitySurvey.ResourceHelper;

namespace ConcreteQuantityNodes {
	#region Walls

	/// <summary>
	/// Survey node for a BaseWall placed under a story; windows are allowed as its child nodes.
	/// </summary>
	class WallQuantityElement : QuantityElement, IQuantityNode {
		internal readonly BaseWall SourceWall;
		private int m_numSides = 0;
		/// <summary>
		/// Flat list of per-layer features, eight entries per layer, rebuilt by AddLayerInfo and
		/// appended after the wall's own columns in CreateElementInfo.
		/// </summary>
		internal AnyBaseInformation LayerInformation = new AnyBaseInformation ();
		internal string ElementName = String.Empty;
		internal string WallTypeDescription = String.Empty;
		internal string Identifier = String.Empty;
		private readonly BaseWall m_wall;

		/// <summary>
		/// Builds a node with no wall and leaves m_wall null; only the wall constructor sets the
		/// wall that GetDimensions reads.
		/// </summary>
		public WallQuantityElement () : base (typeof (BaseWall), typeof (BStory)) {
			name = Brivelin.CyAEC.ResourceHelper.GetString ("strWallSingular");
			childTypes.Add (typeof (WindowQuantityElement));
			m_wall = null;
		}

		public WallQuantityElement (BaseWall wall) : base (typeof (BaseWall), typeof (BStory)) {
			this.SourceWall = wall;
			name = Brivelin.CyAEC.ResourceHelper.GetString ("strWallSingular");
			m_wall = wall;
			m_numSides = wall.LayoutProps.Layers.Count;
			childTypes.Add (typeof (WindowQuantityElement));
		}

		/// <summary>
		/// Localized labels for the measures this node reports.
		/// </summary>
		public override string AreaExpression {
			get { return ResourceHelper.GetString ("strSideArea"); }
		}

		public override string LengthExpression {
			get { return ResourceHelper.GetString ("strAxisLength"); }
		}

		public override string DepthExpression {
			get { return ResourceHelper.GetString ("strThickness"); }
		}

		public override void GetQuantities (CyCore.IBaseObject element) {
			BaseWall wall = element as BaseWall;
			// Non-wall elements return before base.GetQuantities, so the node's fields keep their
			// previous values.
			if (wall == null)
				return;

			base.GetQuantities (element);
			length = wall.Length;
			height = wall.Height;
			depth = wall.Thickness;

			WallType wallType = wall.Props.WallType;
			WallTypeDescription = wall.Props.GetTypeDescription ((int)wallType);

			Guid guid = wall.ObjectGuid;
			// The suffix is the 1-based position of the wall's guid in documentGuids, e.g. index 4
			// gives 5; a guid missing from the list makes IndexOf return -1 and so gives 0.
			ElementName = this.name + " " + ( 1 + QuantitySurvey.documentGuids.IndexOf (guid)).ToString ();

			int numSides = wall.LayoutProps.Layers.Count;

			int level = 1 + QuantitySurvey.documentGuids.IndexOf (wall.ObjectGuid);
			// The same 1-based position is inserted into the localized wall format.
			Identifier = String.Format (ResourceHelper.GetString ("strWall"), level); // {0}

			AppendElementInfo (ResourceHelper.GetString ("strIdentifier"), Identifier);

			double wall_length = wall.Length;
			AppendElementInfo (String.Empty, ResourceHelper.GetString ("strAxisLength") + " " + CreateUnitFromValue (wall_length, UnitType.Length, true));

			// Von außen nach innen
			foreach (Wall.WallSide ws in wall.WallSides) {
				WallFaceLocation wallFaceLocation = ws.Location;
				// the two out walls about are not treated in this plugin
				if (wallFaceLocation == WallFaceLocation.Right || wallFaceLocation == WallFaceLocation.Left) {
					if (ws.Segments.Count > 0) {

						// Each side's length is the straight distance from the first segment's
						// start to the last segment's end, so bends between segments are not
						// summed; with no last segment, the end stays at the first segment's end.
						Line2 firstLastLine = new Line2 ();

						if (ws.FirstSegment != null) {
							firstLastLine.p1 = ws.FirstSegment.p1; // when first segment is null then the second
							firstLastLine.p2 = ws.FirstSegment.p2; // when first segment is null then the second
						}
						if (ws.LastSegment != null) {
							firstLastLine.p2 = ws.LastSegment.p2; // when last segment is null then the first
						}
						double len = firstLastLine.Length;
						string s = (wallFaceLocation == WallFaceLocation.Right) ? ResourceHelper.GetString ("strSideRight") : ResourceHelper.GetString ("strSideLeft");
						AppendElementInfo (String.Empty, s + " " + CreateUnitFromValue (len, UnitType.Length, true));
					}
				}
			}
			AppendElementInfo (String.Empty, ResourceHelper.GetString ("strHeight") + " " + CreateUnitFromValue (height, UnitType.Length, true));
			// The layered sum replaces volume only when it exceeds the wall's own volume. Because
			// layer 0 already contributes the whole wall volume, this happens whenever any later
			// layer has a positive volume; only that branch appends an explicit volume line.
			double volum412 = ComputeLayerVolume (wall);
			if (volum412 > wall.GetVolume ()) {
				volume = volum412;
				AppendAreaAndVolumeInfo (1);
				AppendElementInfo (ResourceHelper.GetString ("strVolume"), CreateUnitFromValue (volume, UnitType.Volume, true));
			} else {
				AppendAreaAndVolumeInfo (3);
			}
			Brivelin.CyAEC.Elements.Wall.WallSide wallSide = wall.GetInnerWallSide ();
			var segments = wallSide.Segments.ToArray ();
			// Runs last because every layer row copies the length and height set above.
			AddLayerInfo (wall);
		}

		/// <summary>
		/// Wall Quantities
		/// </summary>
		public override void CreateElementInfo (List<AnyBaseInformation> detInfList) {
			// Row layout: type name, element name, wall type text, length, height, thickness,
			// area, volume, then eight entries per layer; a two-layer wall gives 8 + 16 = 24
			// entries.
			AnyBaseInformation info = new AnyBaseInformation ();
			info.FeatureList.Add (this.Type.Name);
			info.FeatureList.Add (ElementName);
			info.FeatureList.Add (WallTypeDescription);
			info.FeatureList.Add (CreateUnitFromValue (length, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (height, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (depth, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (area, UnitType.Area, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (volume, UnitType.Volume, addUnit));
			info.FeatureList.AddRange (LayerInformation.FeatureList);
			detInfList.Add (info);
		}

		public double GetArea (WallAreaType areaType) {
			return 0;
		}

		/// <summary>
		/// Appends a material heading and one label per layer to the displayed info and rebuilds
		/// LayerInformation; the wall's description is appended even when the wall has no layers.
		/// </summary>
		internal void AddLayerInfo (BaseWall wall) {
			int layers = wall.LayoutProps.Layers.Count;

			showElementInfoList.Add (wall.ItemDescription);

			if (layers <= 0) {
				return;
			}

			// Area pairs are aligned as inner, outer per layer; a missing face polygon counts
			// as an area of 0.
			List<double> areas = new List<double> ();
			for (int i = 0; i < layers; ++i) {
				// innere Flaechen
				Poly3ExList pl = wall.GetWallSideFacePolys (0, i, false, false);
				areas.Add (pl != null ? pl.Area : 0);
				// aeussere Flaechen
				pl = wall.GetWallSideFacePolys (2, i, false, false);
				areas.Add (pl != null ? pl.Area : 0);
			}

			AppendElementInfo ( ResourceHelper.GetString ( "strMaterial" ), String.Empty );

			// Cleared first so a repeated call on the same node does not append a second set of
			// layer entries.
			LayerInformation.FeatureList.Clear ();
			for (int i = 0; i < layers; ++i) {
				AnyBaseInformation layerInfo = new AnyBaseInformation ();
				Brivelin.CyAEC.Elements.BaseLayer layer = wall.LayoutProps.Layers[i];
				IAECMaterial material = wall.LayoutProps.Layers[i].Material;
				double width = wall.LayoutProps.Layers[i].Width;
				string str = material.Name + " (" + width + ")";
				// Layer 0, and the only layer of a single-layer wall, are given the whole wall's
				// volume.
				double volume = wall.GetVolume ();

				if (layers != 1 && i > 0) {
					// Flaecheninnensflaeche, Flaeche innen
					// Aussenflaechen, Flaechen aussen
					int index1 = 2 * i; // 2 = Anzahl an Seiten nach den o.g. Kommentaren
					int index2 = index1 + 1; // 2 = Anzahl an Seiten nach den o.g. Kommentaren
					// Other layers use the mean of their inner and outer face areas times the
					// width, e.g. areas 10 and 12 with width 0.2 give (10 + 12) * 0.5 * 0.2 = 2.2.
					volume = (areas[index1] + areas[index2]) * 0.5 * width;
					// When both faces of this layer have no area, the first layer's face areas are
					// used instead, still with this layer's width.
					if (volume == 0) {
						double area20 = areas[1];
						double area0 = areas[0];
						volume = area0 + area20;
						volume *= 0.5 * width;
					}
				}

				string label = layer.Name + " / ";

				label += material.Name;
				// The label reads like "layer / material (thickness = value / volume = value)",
				// with localized words and units.
				label += " (" + ResourceHelper.GetString ( "strThickness" ) + " = " + CreateUnitFromValue ( width, UnitType.Length, true );
				label += " / ";
				label += ResourceHelper.GetString ( "strVolume" ) + " = " + CreateUnitFromValue ( volume, UnitType.Volume, true );
				label += ")";

				AppendElementInfo(String.Empty, label);

				// Fixed order of eight entries per layer; length, height and area are the wall's
				// values, and only width and volume are specific to the layer.
				layerInfo.FeatureList.Add ("wallLayer"); // 0
				layerInfo.FeatureList.Add (layer.Name); // 1
				layerInfo.FeatureList.Add (material.Name); // 2
				layerInfo.FeatureList.Add (CreateUnitFromValue (length, UnitType.Length, addUnit)); // 3
				layerInfo.FeatureList.Add (CreateUnitFromValue (height, UnitType.Length, addUnit)); // 4
				layerInfo.FeatureList.Add (CreateUnitFromValue (width, UnitType.Length, addUnit)); // 5
				layerInfo.FeatureList.Add (CreateUnitFromValue (area, UnitType.Area, addUnit)); // 6
				layerInfo.FeatureList.Add (CreateUnitFromValue (volume, UnitType.Volume, addUnit)); // 7
				this.LayerInformation.FeatureList.AddRange (layerInfo.FeatureList);
			}
		}

		/// <summary>
		/// Use this when <see cref="Wall.LayoutProps"/> property is not
		/// empty and the volume are required.<br/>
		/// Special Case!
		/// </summary>
		internal double ComputeLayerVolume (BaseWall ce) {
			// Sums the same per-layer volumes that AddLayerInfo displays; a wall with no layers
			// gives 0.
			double vol = 0;
			int layers = ce.LayoutProps.Layers.Count;
			if (layers <= 0)
				return vol;

			#region Calculate Quantities

			List<double> areas = new List<double> ();
			for (int i = 0; i < layers; ++i) {
				// innere Flaechen
				Poly3ExList pl = ce.GetWallSideFacePolys (0, i, false, false);
				areas.Add (pl != null ? pl.Area : 0);
				// aeussere Flaechen
				pl = ce.GetWallSideFacePolys (2, i, false, false);
				areas.Add (pl != null ? pl.Area : 0);
			}

			for (int i = 0; i < layers; ++i) {
				Brivelin.CyAEC.Elements.BaseLayer layer = ce.LayoutProps.Layers[i];
				IAECMaterial material = ce.LayoutProps.Layers[i].Material;
				double width = ce.LayoutProps.Layers[i].Width;
				double volum412 = ce.GetVolume ();

				// As in AddLayerInfo, layer 0 counts the whole wall volume, and later layers count
				// mean face area times width, falling back to the first layer's areas when both
				// are zero.
				if (layers != 1 && i > 0) {
					// Flaecheninnensflaeche, Flaeche innen
					// Aussenflaechen, Flaechen aussen
					int index1 = 2 * i; // 2 = Anzahl an Seiten nach den o.g. Kommentaren
					int index2 = index1 + 1; // 2 = Anzahl an Seiten nach den o.g. Kommentaren
					volum412 = (areas[index1] + areas[index2]) * 0.5 * width;
					if (volum412 == 0) {
						double area20 = areas[1];
						double area0 = areas[0];
						volum412 = area0 + area20;
						volum412 *= 0.5 * width;
					}
				}
				// E.g. a wall volume of 3.0 plus a second layer of 2.2 gives 5.2, which then wins
				// the comparison in GetQuantities.
				vol += volum412;
			}
			#endregion Calculate Quantities
			return vol;
		}

		public Vector3 GetDimensions () {
			// Components are length, thickness and height, in that order.
			return new Vector3 (m_wall.Length, m_wall.Thickness, m_wall.Height);
		}
	}
	#endregion Walls

	#region Openings

	/// <summary>
	/// Survey node for windows and other openings under a story; the element type is passed in, so
	/// one class serves several kinds.
	/// </summary>
	class WindowQuantityElement : QuantityElement, IQuantityNode {
		private string itemDescription = String.Empty;
		
		public WindowQuantityElement ( Type type )
			: base (type, typeof (BStory)) {
			name = Brivelin.CyAEC.ResourceHelper.GetString ( "strWindowSingular" );
		}

		public override string LengthExpression {
			get { return "Breite"; }
		}

		public override string DepthExpression {
			get { return ResourceHelper.GetString ( "strDepth" ); }
		}

		public override void GetQuantities (CyCore.IBaseObject element) {
			// Dimensions come from BaseWindow or, failing that, BaseWindowConstruction; for any
			// other element these fields keep their earlier values.
			BaseWindow o = element as BaseWindow;
			if (o != null) {
				string foil = element.Foil.ToString ();
				itemDescription = o.ItemDescription;

				length = o.Width;
				height = o.Height;
				depth = o.Depth;
				area = o.GetArea ();
				volume = o.GetVolume ();
			} else {
				BaseWindowConstruction a = element as BaseWindowConstruction;
				if (a != null) {
					string foil = element.Foil.ToString ();
					itemDescription = a.ItemDescription;

					length = a.Width;
					height = a.Height;
					depth = a.Depth;
					area = a.GetArea ();
					volume = a.GetVolume ();
				}
			}

			// Straight Get From BaseWindow
			BaseOpening w = element as BaseOpening;
			// Displayed values use the opening's own width and height rather than the window
			// dimensions stored above; e.g. 1.2 by 1.0 gives an area of 1.2.
			if (w != null) {
				double ow = w.OpeningWidth;
				double oh = w.OpeningHeight;
				double od = w.Depth;

				double oa = w.OpeningHeight * w.OpeningWidth;

				// itemDescription stays empty here when the element matched neither window type
				// and no earlier call set it.
				AppendElementInfo (ResourceHelper.GetString ( "strIdentifier" ), itemDescription);
				AppendElementInfo (ResourceHelper.GetString ( "strWidth" ), ow.ToString (), UnitType.Length);
				AppendElementInfo (ResourceHelper.GetString ( "strHeight" ), oh.ToString (), UnitType.Length);
				AppendElementInfo (ResourceHelper.GetString ( "strDepth" ), od.ToString (), UnitType.Length);
				AppendElementInfo (ResourceHelper.GetString ( "strArea" ), oa.ToString (), UnitType.Area);

				BaseWall z = w.Parent as BaseWall;
				if (z != null) {
					z.GetAreaResult ();

					string s = element.Foil.ToString ();
				}
			}
		}

		/// <summary>
		/// Wall Quantities
		/// </summary>
		public override void CreateElementInfo (List<AnyBaseInformation> detInfList) {
			// Seven columns: the wall row without its wall-type column and without layer entries.
			AnyBaseInformation info = new AnyBaseInformation ();
			info.FeatureList.Add (Type.Name);
			info.FeatureList.Add (itemDescription);
			info.FeatureList.Add (CreateUnitFromValue (length, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (height, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (depth, UnitType.Length, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (area, UnitType.Area, addUnit));
			info.FeatureList.Add (CreateUnitFromValue (volume, UnitType.Volume, addUnit));
			detInfList.Add (info);
		}
	}
	#endregion Openings
}
