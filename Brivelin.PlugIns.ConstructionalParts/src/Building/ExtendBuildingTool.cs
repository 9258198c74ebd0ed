/*
 * Moves or stretches building elements by a drag in the top view. The first three clicks span a
 * selection parallelogram whose fourth corner is derived. That selection collects the
 * user-modifiable elements of the listed types that have a line end, polygon vertex or point
 * inside it, and shows them translucent. The fourth click sets a reference point and installs an
 * ExtendBuildingCursor preview. The fifth click, or a successful Finish, moves the selected
 * vertices by the horizontal offset from the reference point in one reshape call, then resets the
 * tool. The cursor reads the selection, hit list and translation through properties.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Model;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;

using FenviVan.MelvaTix.Elements.Roof;

namespace Brivelin.PlugIns.ConstructionalParts.Building {

	public class ExtendBuildingTool : ToolRectangle {
		#region Types

		/// <summary>
		/// Scope searched by CalcHittedObjs: the current story of the current building, every story
		/// of the current building, or every building.
		/// </summary>
		public enum ChooseType : int {
			CurrentStory = 0,
			CurrentBuilding = 1,
			AllBuildings = 2
		}

		#endregion

		#region Fields (7)

		/// <summary>
		/// When true, placing the reference point opens the options control that shows the current
		/// offset.
		/// </summary>
		private readonly bool _showOptionsControl;
		private ExtendBuildingTool.ChooseType _chooseType;

		/// <summary>
		/// Elements found inside the selection polygon; shared with the cursor and cleared after
		/// each move.
		/// </summary>
		private BaseObjectCollList _hittedObjects = new BaseObjectCollList();
		private Poly3 _chooseRect = new Poly3();
		/// <summary>
		/// Updated in place with CopyValuesFrom, so the cursor that holds this instance through
		/// Translation sees each new value.
		/// </summary>
		private Vector3 _translation = new Vector3();
		private TypeList _list = new TypeList();
		/// <summary>
		/// Lowest level in the searched scope; handed to the cursor as the height of its 3D
		/// preview.
		/// </summary>
		private double _z;

		#endregion


		#region Constructors (1)

		public ExtendBuildingTool(IViewMap viewMap, Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode, int nPoints, RectType rectType, bool showOptionsControl, ExtendBuildingTool.ChooseType chooseType)
			: base(doc, foil, undoText, cursor, exclusiveMode, nPoints, rectType) {

			this.exclusivityMode = ExclusiveMode.Off; // anderer Wert gibt falsches Verhalten der Mauscursor-Linien
			// Only these types are collected by CalcHittedObjs.
			_list.Add(typeof(BaseWall));
			_list.Add(typeof(BaseBearer));
			_list.Add(typeof(BaseRoofShape));
			_list.Add(typeof(BaseSupport));
			_list.Add(typeof(BaseChimney));
			_list.Add(typeof(BaseCeiling));
			
			_showOptionsControl = showOptionsControl;
			_chooseType = chooseType;

			if (cursor == null) {
				CreateDefaultCursor(false);
			}

			// Kept so that TransferPoint can refuse points unless this view is a top view.
			this.startViewMap = viewMap;
		}

		#endregion


		#region Override methods

		/// <summary>
		/// After more than two points, shows the reference-point label with the pointer's
		/// coordinates rounded to two decimals in six-character fields.
		/// </summary>
		public override void SetStatusbarText() {
			if (Count <= 2) {
				base.SetStatusbarText();
				return;
			}

			string format = "{0} x: {1,6:F2}, y: {2,6:F2}, z: {3,6:F2}";
			Brivelin.CyCore.Application.StatusbarText = string.Format(format, ResourceHelper.GetString("strExtendBuildingReferencePoint"), Util.Round(CurrentPoint.x, 2), Util.Round(CurrentPoint.y, 2), Util.Round(CurrentPoint.z, 2));
		}

		/// <summary>
		/// The point count selects the step. A BaseException is swallowed without logging and other
		/// exceptions are logged, so a failed step returns the result reached so far.
		/// </summary>
		protected override Tool.Result TransferPoint(Vector3 point) {

			if (!(startViewMap.ViewMan is ViewManTopView)) {
				return Result.UNSUCCESSFUL;
			}

			Result result = base.TransferPoint(point);

			try {
				if (Count == 3) {
					_chooseRect.Points.Clear();
					_chooseRect.Points.AddRange(Points);

					// The fourth corner is Points[2] moved by the length and direction from
					// Points[1] to Points[0], which completes a parallelogram. For example, (0,0),
					// (4,0), (4,3) give direction (-1,0), length 4 and corner (0,3).
					var normalized = new Vector2(Points[0] - Points[1]).Normalized();
					var vector2 = new Vector2(Points[2]);

					_chooseRect.Points.Add(new Vector3(vector2.AddedToPoint(Points[0].GetDistanceTo(Points[1]), normalized), Points[2].z));
					// UNSUCCESSFUL keeps the tool collecting points; if the selection catches
					// nothing, the result becomes SUCCESSFUL instead.
					result = Result.UNSUCCESSFUL;

					CalcHittedObjs();
					if (_hittedObjects.Count == 0) {
						result = Result.SUCCESSFUL;
					}
				}

				if (Count == 4) {
					// Once the reference point is placed, the selected elements turn translucent,
					// the preview cursor is installed and the offset starts at zero.
					ApplyHittedObjsStyle(true);
					if (_showOptionsControl) {
						optionsControl = new ToolExtendBuildingOptionsControl(this, false, false, true);
					}
					CreateCursor();
					_translation.CopyValuesFrom(new Vector3());
				}
				if (Count == 5) {

					ExtendBuilding();
					result = Result.SUCCESSFUL;
				}
			} catch (Brivelin.PrilaZo.BaseException) {
			} catch (Exception e) {
				Logging.Log(this, "TransferPoint", e);
			}

			return result;
		}

		/// <summary>
		/// After the reference point exists, each mouse move refreshes the translation and copies
		/// it into the options control.
		/// </summary>
		public override Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap) {
			Result result = base.OnMouseMove(sender, e, viewMap);
			if (Count > 3) {
				if (Points[3] != null) {
					UpdateTranslation(CurrentPoint);
					if (optionsControl != null) {
						var tool = optionsControl as ToolExtendBuildingOptionsControl;
						if (tool != null) {
							tool.CurrentDX = _translation.x;
							tool.CurrentDY = _translation.y;
							tool.CurrentDZ = _translation.z;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// A successful finish that was not aborted applies the move; an abort only restores the
		/// normal opacity of the selected elements.
		/// </summary>
		public override Result Finish(bool aborted) {
			Result result = base.Finish(aborted);
			if (!aborted && result == Result.SUCCESSFUL) {
				ExtendBuilding();
			}

			if (aborted) {
				ApplyHittedObjsStyle(false);
			}

			return result;
		}

		#endregion

		#region Methods (5)

		/// <summary>
		/// The offset runs from the reference point Points[3] to the pointer, plus ToggleOffset,
		/// with z forced to 0 so elements move only horizontally. For example, reference (2,1,0),
		/// pointer (5,3,1) and a zero toggle offset give (3,2,0).
		/// </summary>
		public void UpdateTranslation(Vector3 curPoint) {
			if (_chooseRect == null || Points.Count <= 2) {
				return;
			}
			if (Points[3] != null) {
				_translation.CopyValuesFrom(curPoint - Points[3] + this.ToggleOffset);
				_translation.z = 0.0d;
			}
		}

		/// <summary>
		/// Passes old and new geometry pairs for all selected elements to a single ReshapeObjects
		/// call. While the undo manager has a current entry, it skips the reshape and only resets
		/// the tool.
		/// </summary>
		private void ExtendBuilding() {
			if (document.DocUndoManager.CurrentEntry != null) {
				ApplyHittedObjsStyle(false);
				_hittedObjects.Clear();
				Points.Clear();
				Count = 0;
				CreateCursor();
				return;
			}

			// The finally block re-enables the view managers only if this call disabled them.
			bool viewMansDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.AUTO_INVALIDATE);
			try {
				var baseObjectCollList = new BaseObjectCollList();
				List<BaseObjectEventDataReshaped> oldToNewGeometricDataList = new List<BaseObjectEventDataReshaped>();

				foreach (BaseObject baseObject in _hittedObjects) {
					var reshapeable = baseObject as IReshapeable;
					if (reshapeable != null) {
						IGeo3D geometericData = reshapeable.GeometricData;
						if (geometericData != null) {
							if (geometericData is Line3) {
								// line3 keeps the original and line3Old receives the moved copy,
								// which is passed as the new geometry. With both ends inside the
								// whole line moves; with one end inside it stretches; with neither
								// it is listed unchanged.
								var line3 = new Line3(geometericData as Line3);

								var line3Old = new Line3(line3);
								if (_chooseRect.IsPointInside(line3.p1, true, true) && _chooseRect.IsPointInside(line3.p2, true, true)) {
									line3Old.Translate(_translation);

								} else if (_chooseRect.IsPointInside(line3.p1, true, true)) {

									line3Old.p1.Translate(_translation);
								} else if (_chooseRect.IsPointInside(line3.p2, true, true)) {

									line3Old.p2.Translate(_translation);
								}
								baseObjectCollList.Add(baseObject);
								oldToNewGeometricDataList.Add(new BaseObjectEventDataReshaped(line3, line3Old));
							} else if (geometericData is Poly3) {

								var poly3 = new Poly3(geometericData as Poly3);

								var poly3New = new Poly3(poly3);
								// Only vertices inside the selection move, so a polygon that is
								// partly inside is reshaped rather than shifted.
								for (int i = 0; i < poly3.PointCount; i++) {
									Vector3 point = poly3.Points[i];
									if (_chooseRect.IsPointInside(point, true, true)) {
										poly3New.Points[i].Translate(_translation);
									}
								}
								baseObjectCollList.Add(baseObject);
								oldToNewGeometricDataList.Add(new BaseObjectEventDataReshaped(poly3, poly3New));
							} else if ((geometericData as Vector3) != null) {
								var vector3 = new Vector3(geometericData as Vector3);
								var vector3New = new Vector3(vector3);
								vector3New.Translate(_translation);
								baseObjectCollList.Add(baseObject);
								oldToNewGeometricDataList.Add(new BaseObjectEventDataReshaped(vector3, vector3New));
							}
						}
					}
				}
				document.ReshapeObjects(baseObjectCollList, oldToNewGeometricDataList, true);


			} finally {
				// Runs even if the reshape throws: opacity is restored, the selection and points
				// are cleared, and CreateCursor falls back to the default cursor because the
				// points are gone.
				ApplyHittedObjsStyle(false);
				_hittedObjects.Clear();
				Points.Clear();
				Count = 0;
				CreateCursor();
				if (viewMansDisabled) {
					document.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// Fills the hit list from the chosen scope. It also records in _z the lowest story level
		/// or foil working-plane z, starting from 10000; stories and planes at 0 and 2.8 give _z =
		/// 0.
		/// </summary>
		private void CalcHittedObjs() {
			if (_chooseRect == null || _chooseRect.PointCount <= 2) {
				return;
			}

			_hittedObjects.Clear();

			BEnvironment environment = AECManager.GetEnvironment(document);
			if (environment == null) {
				return;
			}

			_z = 10000.0d;

			foreach (BBuilding building in environment.Buildings) {
				// Any scope other than AllBuildings limits the search to the current building.
				if (_chooseType != ExtendBuildingTool.ChooseType.AllBuildings) {
					if (!ReferenceEquals(building, environment.CurrentBuilding)) {
						continue;
					}
				}

				foreach (BStory story in building.Stories) {
					if (_chooseType == ExtendBuildingTool.ChooseType.CurrentStory) {
						if (!ReferenceEquals(story, building.CurrentStory)) {
							continue;
						}
					}

					_z = Util.Min(_z, story.Level);

					foreach (BFoil foil in story.Foils.BaseObjectList) {

						_z = Util.Min(_z, foil.WorkingPlane.PlanePoint.z);

						foreach (BaseObject baseObject in foil.BaseObjectList) {

							if (_list.Contains(baseObject.GetType())) {

								var reshapeable = baseObject as IReshapeable;
								if (reshapeable != null && reshapeable.IsModifiableBy(ReshapeModifications.MODIFICATION_BY_USER)) {
									IGeo3D geometericData = reshapeable.GeometricData;
									if (geometericData != null) {
										var line3 = geometericData as Line3;
										if (line3 != null) {
											if (_chooseRect.IsPointInside(line3.p1, true, true) || _chooseRect.IsPointInside(line3.p2, true, true)) {
												_hittedObjects.Add(baseObject);
											}
										} else {
											var poly3 = geometericData as Poly3;
											if (poly3 != null) {
												foreach (var point in poly3.Points) {
													if (_chooseRect.IsPointInside(point, true, true)) {
														// The break keeps a polygon from being added once
														// for each of its vertices inside the selection.
														_hittedObjects.Add(baseObject);
														break;
													}
												}
												continue;
											} else {
												var vector3 = geometericData as Vector3;
												if (vector3 != null) {
													if (_chooseRect.IsPointInside(vector3, true, true)) {
														_hittedObjects.Add(baseObject);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each selected constructional element is removed from the view managers and reinserted,
		/// so its visualization is rebuilt with the new transparency.
		/// </summary>
		private void ApplyHittedObjsStyle(bool translucent) {
			bool viewMansDisabled = document.DisableAllViewMans(ViewManEnableToggleFlags.AUTO_INVALIDATE);
			try {
				foreach (BaseObject baseObject in _hittedObjects) {
					var baseConstructionalElement = baseObject as BConstructionalElement;
					if (baseConstructionalElement != null) {
						document.ViewManRemove(baseObject, false);
						baseConstructionalElement.TransparentVisualization = translucent;
						document.ViewManInsert(baseObject, false);
					}
				}
			} finally {
				if (viewMansDisabled) {
					document.EnableAllViewMans(true);
				}
			}
		}

		/// <summary>
		/// Installs the move preview only when a reference point exists and something is selected,
		/// refreshing the views before and after; otherwise it falls back to the default cursor.
		/// </summary>
		private void CreateCursor() {
			if (Points.Count > 3 && _hittedObjects != null && _hittedObjects.Count > 0) {
				UpdateAllViews(ViewUpdateReason.ANY);
				this.cursor = new ExtendBuildingCursor(this, Points[3], _z);
				UpdateAllViews(ViewUpdateReason.VIEWMAN_ADD_OR_REMOVE);
			} else {
				CreateDefaultCursor(false);
			}
		}

		#endregion

		public BaseObjectCollList HittedObjects {
			get { return _hittedObjects; }
		}

		public Poly3 ChooseRect {
			get { return _chooseRect; }
		}

		public Vector3 Translation {
			get { return _translation; }
		}
	}
}
