/*
 * Edits the wind zone settings of a flat roof on a tabbed dialog page and shows them in a live
 * preview. On load it finds the flat roof, either as the parent of the data or above a wind zone
 * parent. It works on an undo clone of that roof and draws the clone's first wind zone.
 * UpdateDialogData copies values between the controls and the FlatRoofWindZoneProperties in either
 * direction, and the updatingDialogData flag blocks re-entry. Activating the page first pulls
 * height and overhang changes from the sibling pages. The Prev and Next buttons step segmentNr
 * around the roof surface edges.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Sketches;
using Brivelin.CyMath;
using Brivelin.CyCore.Collections;
using Infragistics.Win.UltraWinTabControl;
using FenviVan.MelvaTix.Elements.Roof;

namespace FenviVan.MelvaTix.Elements.FlatRoof
{
	public class FlatRoofWindZoneMultiPage : CyUserDialogPage
	{
		/// <summary>
		/// Undo clone of the flat roof being edited, so preview rebuilds never touch the roof that
		/// was passed in; null if no roof was found.
		/// </summary>
		private FlatRoofElement roofEle;
		/// <summary>
		/// First wind zone found under the clone; while it is null, the Prev and Next buttons do
		/// nothing and the edge length is not shown.
		/// </summary>
		private FlatRoofWindZoneElement windZoneEle;

		private FlatRoofWindZonePreviewCrtl windZonePreviewCrtl1;

		/// <summary>
		/// Index of the current roof surface edge; it selects the WindZoneItem in the properties
		/// and the start point of the measured edge.
		/// </summary>
		private int segmentNr = 0;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel previewPanel;
		private UltraTabControl ultraTabControl1;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl ultraTabPageControl1;
		private UltraTabPageControl ultraTabPageControl2;
		private GroupBox boxRefHeight;
		private SketchStatic sketchHight;
		private NumericEditor num2xH;
		private NumericEditor numH;
		private Label lbHx2;
		private Label lbHight;
		private CheckBox cbAutomatic;
		private GroupBox boxDir90;
		private SketchStatic sketchB;
		private GroupBox groupBox2;
		private NumericEditor numE0;
		private Label lbCrit0;
		private Label lbWidthE;
		private NumericEditor numB0;
		private Label label6;
		private GroupBox boxChangeSide;
		private Button btPrev;
		private Button btNext;
		private NumericEditor numCurrLength;
		private Label lbCurrLength;
		private Label label4;
		private Label label3;
		private Label label2;
		private Label label1;
		private NumericEditor numBorderWidth;
		private NumericEditor numSolarPlantHeight;
		private Label lbBorderWith;
		private Label lbSolarPlantHeight;
		private Label lbTextMethod1055;
		private Label lbTextMethodRuscheweyh;
		private Label label5;
		private Label lbWarning;

		/// <summary>
		/// The preview control is added before the data checks, so the panel holds it even when the
		/// page has nothing to show.
		/// </summary>
		private void FlatRoofWindZoneMultiPage_Load(object sender, EventArgs e)
		{
			try
			{
				// WindZonePreviewCrtl
				this.windZonePreviewCrtl1 = new FlatRoofWindZonePreviewCrtl();
				this.windZonePreviewCrtl1.Dock = DockStyle.Fill;
				this.windZonePreviewCrtl1.BackColor = Color.White;
				this.windZonePreviewCrtl1.BorderStyle = BorderStyle.FixedSingle;
				this.windZonePreviewCrtl1.Name = "windZonePreviewCrtl1";
				this.previewPanel.Controls.Add(this.windZonePreviewCrtl1);

				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				if (dlgProps == null) return;

				FlatRoofElement flatRoof = null;
				FlatRoofWindZoneElement flatRoofWz = this.Data.Parent as FlatRoofWindZoneElement;
				if (flatRoofWz != null)
				{
					flatRoof = flatRoofWz.FindParent(typeof(FlatRoofElement)) as FlatRoofElement;
				}
				else
				{
					flatRoof = this.Data.Parent as FlatRoofElement;
				}
				if (flatRoof == null) return;
				this.roofEle = flatRoof.CloneUndo() as FlatRoofElement;
				this.lbWarning.Visible = false;
				if (this.roofEle != null)
				{
					// CalcPitch is converted from radians to degrees; the warning shows from 5°
					// on, with a 0.0001 tolerance, so a pitch of 4.99995° already counts.
					double angle = roofEle.FlatRoofProps.CalcPitch() * 180 / Math.PI;
					if (angle >= 5 - 0.0001)
					{
						this.lbWarning.Visible = true;
					}
				}
				BaseObjectCollList windZoneList = roofEle.FindChildren(typeof(FlatRoofWindZoneElement), true);
				windZoneEle = null;
				if (windZoneList.Count > 0)
				{
					windZoneEle = windZoneList[0] as FlatRoofWindZoneElement;
					// The preview is bound and drawn only when the clone has a wind zone.
					this.windZonePreviewCrtl1.SetDrawManager(this.windZoneEle, dlgProps, segmentNr);
					this.windZonePreviewCrtl1.CreateDrawing(true);
				}
			}
			catch(Exception ) { }
		}
		/// <summary>
		/// Wird aufgerufen, wenn der Karteireiter soeben aktiviert wurde
		/// </summary>
		/// <param name="a_objSender"></param>
		/// <param name="a_objArgs"></param>
		private void ultraTabControl1_SelectedTabChanged(object a_objSender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs a_objArgs)
		{
			try
			{
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
			}
			catch (Exception){}
			// Passing true writes the controls back, which stores the calculation method matching
			// the newly selected tab.
			this.UpdateDialogData(true);
		}

		public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
		{
			// check for changes
			try
			{
				// Sibling pages are checked before the controls are refreshed, so a changed height
				// or overhang is already in the properties when they are shown.
				this.CheckDialogPages();
			}
			catch (Exception){}

			base.OnPageActivated (sender, psea);
			this.UpdateDialogData(false);
		}
		protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
		{
			try
			{
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				if (dlgProps != null)
				{
					bool oldUpdate = this.updatingDialogData;
					// With the flag set, the SelectedTabChanged raised by the tab switch below
					// returns early from UpdateDialogData and writes nothing back.
					this.updatingDialogData = true;
					
					try
					{
						// Any method other than eRuscheweyhSolar falls back to the first tab.
						switch (dlgProps.CalcMethod)
						{
							case eWindZoneCalcMethod.eDIN1055:
							default:
								this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[0];//get the tab at index 0 
								break;
							case eWindZoneCalcMethod.eRuscheweyhSolar:
								this.ultraTabControl1.SelectedTab = this.ultraTabControl1.Tabs[1];//get the tab at index 1 
								break;
						}
						
					}
					catch (Exception) {}
					
					// The earlier value is restored rather than cleared, so a caller that was
					// already updating stays blocked.
					this.updatingDialogData = oldUpdate;
				}
			}
			catch (Exception ) {}
			base.OnInitDialogPage (sender, e);
		}

		/// <summary>
		/// updating dialog data
		/// </summary>
		/// <param name="updateDialogData">true, wenn Grafik neu erstellt werden soll</param>
		/// <returns>Ergebnis</returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			try
			{
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				if (dlgProps == null)
				{
					return UpdateDialogDataResult.eUpdateNone;
				}
				// Setting control values can raise change handlers that call back into this
				// method; the flag turns those nested calls into no-ops.
				if (this.updatingDialogData)
				{
					return UpdateDialogDataResult.eUpdateNone;
				}
				this.updatingDialogData = true;
				UpdateDialogDataResult dlgDataResult;
				WindZoneItem zoneItem = dlgProps[segmentNr]; 
				// false copies properties into the controls; true copies the controls into the
				// properties and rebuilds the preview.
				if (!updateDialogData)
				{
					// set the attribute values
					cbAutomatic.Checked = dlgProps.Automatic;
					numH.Value = dlgProps.MaxH;
					num2xH.Value = dlgProps.MaxH * 2;
					numB0.Value = zoneItem.Width_0;
					numE0.Value = zoneItem.EffectWidth_0;

					try
					{
						if (this.windZoneEle != null && this.windZoneEle.RoofSurface != null)
						{
							// Edge from point i to point i+1, wrapping to point 0 after the last
							// point; z is dropped so the plan length is shown. For example,
							// (0,0,3) to (4,3,5) gives 5.
							int n = this.windZoneEle.RoofSurface.Points.Count;
							int i = this.segmentNr;
							Vector3 edge = this.windZoneEle.RoofSurface.Points[(i + 1) % n] - this.windZoneEle.RoofSurface.Points[i];
							edge.z = 0.0;
							this.numCurrLength.Value = edge.Length;
						}
					}
					catch (Exception ) {}

					dlgDataResult = UpdateDialogDataResult.eUpdateWarnings;
				}
				else
				{
					// get the attribute values
					dlgProps.Automatic = this.cbAutomatic.Checked;
					dlgProps.MaxH = this.numH.Value;
					if (dlgProps.Automatic)
					{
						try
						{
							// In automatic mode both widths come from the item's local coordinate
							// system: Width_0 is |P1−P0| and Width_90 is |P2−P1|.
							Vector2 v1 = zoneItem.LocalCoordSys.Points[1] - zoneItem.LocalCoordSys.Points[0];
							Vector2 v2 = zoneItem.LocalCoordSys.Points[2] - zoneItem.LocalCoordSys.Points[1];
							zoneItem.Width_0 = v1.Length;
							zoneItem.Width_90 = v2.Length;
						}
						catch (Exception ) {}
					}
					else
					{
						zoneItem.Width_0 = this.numB0.Value;
					}
					// Both effect widths are recalculated from MaxH on every write-back, even when
					// only one input changed.
					zoneItem.EffectWidth_0 = RoofWindZoneElement.CalcEffectWidth(dlgProps.MaxH, zoneItem.Width_0);
					zoneItem.EffectWidth_90 = RoofWindZoneElement.CalcEffectWidth(dlgProps.MaxH, zoneItem.Width_90);
					this.numE0.Value = zoneItem.EffectWidth_0;
					if (this.ultraTabControl1.ActiveTab != null)
					{
						// The tab index selects the method; the solar plant height is stored only
						// for the second tab.
						switch (this.ultraTabControl1.SelectedTab.Index)
						{
							case 0:
							default:
								dlgProps.CalcMethod = eWindZoneCalcMethod.eDIN1055;
								break;
							case 1:
								dlgProps.CalcMethod = eWindZoneCalcMethod.eRuscheweyhSolar;
								dlgProps.SolarPlantHight = this.numSolarPlantHeight.Value;
								break;
						}
					}

					// copy neue WindzoneElement-Attribute ins RoofElement
					if (this.roofEle != null)
					{
						// The properties go into the clone's WindZoneProps, then the clone is
						// rebuilt so the preview shows the new zones.
						this.roofEle.WindZoneProps.CopyValuesFrom(dlgProps);
						this.roofEle.RebuildTree(null, null);
						this.windZonePreviewCrtl1.CreateDrawing(false);
					}

					dlgDataResult =  UpdateDialogDataResult.eUpdateElements;
				}
				// Picks the criterion text from b and 2h with a 0.0001 tolerance. For example,
				// with h = 6, b = 12 gives "b gleich 2*h" and b = 10 gives "b < 2*h".
				if(Math.Abs(dlgProps.MaxH * 2 - zoneItem.Width_0) < 0.0001 )
				{
					this.lbCrit0.Text = "b gleich 2*h";
				}
				else if(zoneItem.Width_0 < 2 * dlgProps.MaxH)
				{
					this.lbCrit0.Text = "b < 2*h  =>  e = b";
				}
				else
				{
					this.lbCrit0.Text = "2*h < b  =>  e = 2*h";
				}
				this.numH.Enabled = true;
				this.num2xH.Enabled = false;
				// b can only be typed in when automatic mode is off; 2h and e are always computed.
				this.numB0.Enabled = !dlgProps.Automatic;
				this.numE0.Enabled = false;
				this.numBorderWidth.Editable = false;
				// The border width is shown read-only as 1.5 times the solar plant height; for
				// example, 0.8 gives 1.2.
				this.numBorderWidth.Value = dlgProps.SolarPlantHight * 1.5;

				this.updatingDialogData = false;
				return dlgDataResult;
			}
			catch(Exception )
			{
				// On any failure the flag is cleared, so later updates are not blocked for good.
				this.updatingDialogData = false;
				return UpdateDialogDataResult.eUpdateNone;
			}
		}

		/// <summary>
		/// Abgleich der Daten andrer Seiten ...
		/// </summary>
		private void CheckDialogPages()
		{
			// Only pages whose data is FlatRoofProperties are compared, and this page itself is
			// skipped.
			foreach (CyPageNode pageNode in base.PageNode.DialogPageContainer.PageNodes)
			{
				// Sich selbst nicht checken :
				if (ReferenceEquals(this,pageNode.DialogPage)) continue;

				FlatRoofProperties roofProps = pageNode.DialogPage.Data as FlatRoofProperties;
				if (roofProps == null) continue;
				
				bool change = false;
				try
				{
					// check for height modification
					double z = roofProps.Contour.Points[0].z;
					FlatRoofWindZoneProperties windZoneProps = this.Data as FlatRoofWindZoneProperties;
					// MaxH is only raised to the height of the first contour point, never lowered.
					if (windZoneProps.MaxH < z)
					{
						windZoneProps.MaxH = z;
						change = true;
					}
				}
				catch(Exception){}
				// This return leaves the whole loop, so no further pages are checked.
				if (this.roofEle == null) return;
				FlatRoofProperties windZoneRoofProps = this.roofEle.FlatRoofProps;
				// check for overhang midification:
				if (roofProps.OverhangList.Length != windZoneRoofProps.OverhangList.Length) change = true;
				
				for (int i = 0; i < roofProps.OverhangList.Length && !change; i++)
				{
					double d = roofProps.OverhangList[i] - windZoneRoofProps.OverhangList[i];
					// Any single overhang differing by more than 0.0001 counts as a change.
					if (Math.Abs(d) > 0.0001)
					{
						change = true;
					}
				}
				if (!change) continue;

				// Roof changes go into the clone, which is rebuilt and redrawn before the controls
				// are refreshed.
				this.roofEle.FlatRoofProps.CopyValuesFrom(roofProps);
				this.roofEle.RebuildTree(null, null);
				this.windZonePreviewCrtl1.CreateDrawing(true);
				this.UpdateDialogData(false);
			}
		}
		private void buttonPrevious_Click(object sender, EventArgs e)
		{
			// The flag is saved here and restored in finally, so the early returns leave it as it
			// was found.
			bool oldUpdating = this.updatingDialogData;
			try
			{
				if (this.updatingDialogData) return;
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				if (this.windZoneEle == null) return;
				int prevSeg = segmentNr - 1;
				if (prevSeg < 0)
				{
					// Stepping back from the first edge wraps to the last one; with four points,
					// edge 0 goes to 3.
					prevSeg = this.windZoneEle.RoofSurface.Points.Count - 1;
				}
				this.segmentNr = prevSeg;
				// The controls are refreshed for the new edge before the preview is rebound to it.
				this.UpdateDialogData(false);
				this.windZonePreviewCrtl1.SetDrawManager(this.windZoneEle, dlgProps, segmentNr);
				this.windZonePreviewCrtl1.CreateDrawing(true);
			}
			finally
			{
				this.updatingDialogData = oldUpdating;
			}
		}

		private void buttonNext_Click(object sender, EventArgs e)
		{
			bool oldUpdating = this.updatingDialogData;
			try
			{
				if (this.updatingDialogData) return;
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				if (this.windZoneEle == null) return;
				// Stepping forward wraps with a modulo; with four points, edge 3 goes to 0.
				int nextSeg = (this.segmentNr + 1) % this.windZoneEle.RoofSurface.Points.Count;
				this.segmentNr = nextSeg;
				this.UpdateDialogData(false);
				this.windZonePreviewCrtl1.SetDrawManager(this.windZoneEle, dlgProps, segmentNr);
				this.windZonePreviewCrtl1.CreateDrawing(true);
			}
			finally
			{
				this.updatingDialogData = oldUpdating;
			}
		}

		private void cbAutomatic_CheckedChanged(object sender, EventArgs e)
		{
			bool oldUpdating = this.updatingDialogData;
			try
			{
				if (this.updatingDialogData) return;
				FlatRoofWindZoneProperties dlgProps = this.Data as FlatRoofWindZoneProperties;
				WindZoneItem wzItem = dlgProps[this.segmentNr];
				// The checkbox is written back first; in automatic mode this recalculates the
				// widths, and the values read below are then shown.
				this.UpdateDialogData(true);
				if (dlgProps.Automatic)
				{
					this.numB0.Value = wzItem.Width_0;
					this.numE0.Value = wzItem.EffectWidth_0;
				}
				else
				{
					this.numE0.Value = wzItem.EffectWidth_0;
				}
			}
			finally
			{
				this.updatingDialogData = oldUpdating;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlatRoofWindZoneMultiPage));
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.label5 = new System.Windows.Forms.Label();
			this.lbTextMethod1055 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.boxChangeSide = new System.Windows.Forms.GroupBox();
			this.numCurrLength = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbCurrLength = new System.Windows.Forms.Label();
			this.btPrev = new System.Windows.Forms.Button();
			this.btNext = new System.Windows.Forms.Button();
			this.boxDir90 = new System.Windows.Forms.GroupBox();
			this.sketchB = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.numE0 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbCrit0 = new System.Windows.Forms.Label();
			this.lbWidthE = new System.Windows.Forms.Label();
			this.numB0 = new Brivelin.CyGUI.Controls.NumericEditor();
			this.label6 = new System.Windows.Forms.Label();
			this.cbAutomatic = new System.Windows.Forms.CheckBox();
			this.boxRefHeight = new System.Windows.Forms.GroupBox();
			this.sketchHight = new Brivelin.CyGUI.Sketches.SketchStatic();
			this.num2xH = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numH = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbHx2 = new System.Windows.Forms.Label();
			this.lbHight = new System.Windows.Forms.Label();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lbTextMethodRuscheweyh = new System.Windows.Forms.Label();
			this.numBorderWidth = new Brivelin.CyGUI.Controls.NumericEditor();
			this.numSolarPlantHeight = new Brivelin.CyGUI.Controls.NumericEditor();
			this.lbBorderWith = new System.Windows.Forms.Label();
			this.lbSolarPlantHeight = new System.Windows.Forms.Label();
			this.previewPanel = new System.Windows.Forms.Panel();
			this.ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.lbWarning = new System.Windows.Forms.Label();
			this.ultraTabPageControl1.SuspendLayout();
			this.boxChangeSide.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCurrLength)).BeginInit();
			this.boxDir90.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchB)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numE0)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numB0)).BeginInit();
			this.boxRefHeight.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchHight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.num2xH)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numH)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSolarPlantHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).BeginInit();
			this.ultraTabControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.lbWarning);
			this.ultraTabPageControl1.Controls.Add(this.lbTextMethod1055);
			this.ultraTabPageControl1.Controls.Add(this.label4);
			this.ultraTabPageControl1.Controls.Add(this.label3);
			this.ultraTabPageControl1.Controls.Add(this.label2);
			this.ultraTabPageControl1.Controls.Add(this.label1);
			this.ultraTabPageControl1.Controls.Add(this.boxChangeSide);
			this.ultraTabPageControl1.Controls.Add(this.boxDir90);
			this.ultraTabPageControl1.Controls.Add(this.cbAutomatic);
			this.ultraTabPageControl1.Controls.Add(this.boxRefHeight);
			resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// lbTextMethod1055
			// 
			resources.ApplyResources(this.lbTextMethod1055, "lbTextMethod1055");
			this.lbTextMethod1055.Name = "lbTextMethod1055";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// boxChangeSide
			// 
			this.boxChangeSide.Controls.Add(this.numCurrLength);
			this.boxChangeSide.Controls.Add(this.lbCurrLength);
			this.boxChangeSide.Controls.Add(this.btPrev);
			this.boxChangeSide.Controls.Add(this.btNext);
			resources.ApplyResources(this.boxChangeSide, "boxChangeSide");
			this.boxChangeSide.Name = "boxChangeSide";
			this.boxChangeSide.TabStop = false;
			// 
			// numCurrLength
			// 
			this.numCurrLength.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numCurrLength, "numCurrLength");
			this.numCurrLength.LabelWidth = 24;
			this.numCurrLength.MaxValue = 10000;
			this.numCurrLength.Name = "numCurrLength";
			this.numCurrLength.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbCurrLength
			// 
			resources.ApplyResources(this.lbCurrLength, "lbCurrLength");
			this.lbCurrLength.Name = "lbCurrLength";
			// 
			// btPrev
			// 
			resources.ApplyResources(this.btPrev, "btPrev");
			this.btPrev.Name = "btPrev";
			this.btPrev.UseVisualStyleBackColor = true;
			this.btPrev.Click += new System.EventHandler(this.buttonPrevious_Click);
			// 
			// btNext
			// 
			resources.ApplyResources(this.btNext, "btNext");
			this.btNext.Name = "btNext";
			this.btNext.UseVisualStyleBackColor = true;
			this.btNext.Click += new System.EventHandler(this.buttonNext_Click);
			// 
			// boxDir90
			// 
			this.boxDir90.Controls.Add(this.sketchB);
			this.boxDir90.Controls.Add(this.groupBox2);
			this.boxDir90.Controls.Add(this.numB0);
			this.boxDir90.Controls.Add(this.label6);
			resources.ApplyResources(this.boxDir90, "boxDir90");
			this.boxDir90.Name = "boxDir90";
			this.boxDir90.TabStop = false;
			// 
			// sketchB
			// 
			this.sketchB.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.sketchB, "sketchB");
			this.sketchB.Name = "sketchB";
			this.sketchB.TabStop = false;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.numE0);
			this.groupBox2.Controls.Add(this.lbCrit0);
			this.groupBox2.Controls.Add(this.lbWidthE);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// numE0
			// 
			this.numE0.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numE0, "numE0");
			this.numE0.LabelWidth = 24;
			this.numE0.MaxValue = 10000;
			this.numE0.Name = "numE0";
			this.numE0.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbCrit0
			// 
			resources.ApplyResources(this.lbCrit0, "lbCrit0");
			this.lbCrit0.Name = "lbCrit0";
			// 
			// lbWidthE
			// 
			resources.ApplyResources(this.lbWidthE, "lbWidthE");
			this.lbWidthE.Name = "lbWidthE";
			// 
			// numB0
			// 
			this.numB0.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numB0, "numB0");
			this.numB0.LabelWidth = 24;
			this.numB0.MaxValue = 10000;
			this.numB0.Name = "numB0";
			this.numB0.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// cbAutomatic
			// 
			resources.ApplyResources(this.cbAutomatic, "cbAutomatic");
			this.cbAutomatic.Name = "cbAutomatic";
			this.cbAutomatic.UseVisualStyleBackColor = true;
			this.cbAutomatic.CheckedChanged += new System.EventHandler(this.cbAutomatic_CheckedChanged);
			// 
			// boxRefHeight
			// 
			this.boxRefHeight.Controls.Add(this.sketchHight);
			this.boxRefHeight.Controls.Add(this.num2xH);
			this.boxRefHeight.Controls.Add(this.numH);
			this.boxRefHeight.Controls.Add(this.lbHx2);
			this.boxRefHeight.Controls.Add(this.lbHight);
			resources.ApplyResources(this.boxRefHeight, "boxRefHeight");
			this.boxRefHeight.Name = "boxRefHeight";
			this.boxRefHeight.TabStop = false;
			// 
			// sketchHight
			// 
			this.sketchHight.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.sketchHight, "sketchHight");
			this.sketchHight.Name = "sketchHight";
			this.sketchHight.TabStop = false;
			// 
			// num2xH
			// 
			this.num2xH.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.num2xH, "num2xH");
			this.num2xH.LabelWidth = 24;
			this.num2xH.MaxValue = 10000;
			this.num2xH.Name = "num2xH";
			this.num2xH.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numH
			// 
			this.numH.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numH, "numH");
			this.numH.LabelWidth = 24;
			this.numH.MaxValue = 10000;
			this.numH.Name = "numH";
			this.numH.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbHx2
			// 
			resources.ApplyResources(this.lbHx2, "lbHx2");
			this.lbHx2.Name = "lbHx2";
			// 
			// lbHight
			// 
			resources.ApplyResources(this.lbHight, "lbHight");
			this.lbHight.Name = "lbHight";
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.lbTextMethodRuscheweyh);
			this.ultraTabPageControl2.Controls.Add(this.numBorderWidth);
			this.ultraTabPageControl2.Controls.Add(this.numSolarPlantHeight);
			this.ultraTabPageControl2.Controls.Add(this.lbBorderWith);
			this.ultraTabPageControl2.Controls.Add(this.lbSolarPlantHeight);
			resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// lbTextMethodRuscheweyh
			// 
			resources.ApplyResources(this.lbTextMethodRuscheweyh, "lbTextMethodRuscheweyh");
			this.lbTextMethodRuscheweyh.Name = "lbTextMethodRuscheweyh";
			// 
			// numBorderWidth
			// 
			this.numBorderWidth.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numBorderWidth, "numBorderWidth");
			this.numBorderWidth.LabelWidth = 24;
			this.numBorderWidth.MaxValue = 10000;
			this.numBorderWidth.Name = "numBorderWidth";
			this.numBorderWidth.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// numSolarPlantHeight
			// 
			this.numSolarPlantHeight.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.numSolarPlantHeight, "numSolarPlantHeight");
			this.numSolarPlantHeight.LabelWidth = 24;
			this.numSolarPlantHeight.MaxValue = 10000;
			this.numSolarPlantHeight.Name = "numSolarPlantHeight";
			this.numSolarPlantHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
			// 
			// lbBorderWith
			// 
			resources.ApplyResources(this.lbBorderWith, "lbBorderWith");
			this.lbBorderWith.Name = "lbBorderWith";
			// 
			// lbSolarPlantHeight
			// 
			resources.ApplyResources(this.lbSolarPlantHeight, "lbSolarPlantHeight");
			this.lbSolarPlantHeight.Name = "lbSolarPlantHeight";
			// 
			// previewPanel
			// 
			resources.ApplyResources(this.previewPanel, "previewPanel");
			this.previewPanel.Name = "previewPanel";
			// 
			// ultraTabControl1
			// 
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl2);
			resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabControl1.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.OneNote;
			ultraTab1.Key = "DIN1055";
			ultraTab1.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources(ultraTab1, "ultraTab1");
			ultraTab1.ForceApplyResources = "";
			ultraTab2.Key = "Ruscheweyh";
			ultraTab2.TabPage = this.ultraTabPageControl2;
			resources.ApplyResources(ultraTab2, "ultraTab2");
			ultraTab2.ForceApplyResources = "";
			this.ultraTabControl1.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this.ultraTabControl1.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabControl1_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// lbWarning
			// 
			this.lbWarning.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			resources.ApplyResources(this.lbWarning, "lbWarning");
			this.lbWarning.ForeColor = System.Drawing.Color.Red;
			this.lbWarning.Name = "lbWarning";
			// 
			// FlatRoofWindZoneMultiPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label5);
			this.Controls.Add(this.ultraTabControl1);
			this.Controls.Add(this.previewPanel);
			this.Name = "FlatRoofWindZoneMultiPage";
			this.Load += new System.EventHandler(this.FlatRoofWindZoneMultiPage_Load);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			this.boxChangeSide.ResumeLayout(false);
			this.boxChangeSide.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numCurrLength)).EndInit();
			this.boxDir90.ResumeLayout(false);
			this.boxDir90.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchB)).EndInit();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numE0)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numB0)).EndInit();
			this.boxRefHeight.ResumeLayout(false);
			this.boxRefHeight.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.sketchHight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.num2xH)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numH)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			this.ultraTabPageControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numBorderWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSolarPlantHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
