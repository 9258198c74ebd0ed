/*
 * Edits the battens and eaves-board settings of one roof or dormer crease on a cloned section,
 * beside a profile preview. A static ShowBattensDialog builds the form, runs it modally and, on
 * OK, copies the Battens and EavesBoard values of every crease from the clone into the real
 * section. UpdateDialogData moves values between the controls and the cloned crease in either
 * direction, and m_binding tells control events raised during that copy to do nothing. Value
 * handlers mostly write all fields, rebuild the preview and refill the fields. Enter handlers look
 * up battens polygons in the preview and draw red measure lines on them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FenviVan.MelvaTix.IxreTia;
using FenviVan.MelvaTix.Elements.Roof;
using Brivelin.CyCore;
using Brivelin.CyCore.Measurement;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyGUI.Drawing;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo;
using Brivelin.PlugIns.RoofConsEx.RoofProfile.Preview;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinEditors;
using PreviewDrawing;

namespace Brivelin.PlugIns.RoofConsEx.RoofProfile
{
	/// <summary>
	/// Eigenschaftendialog für Dachsparren, Pfetten, Fußbrett, Ortgangbrett.
	/// </summary>
	public class RoofBattensForm : CyBaseDialog
    {
		/// <summary>
		/// Index into the RoofSections list of the roof or dormer properties for the edited
		/// section. A negative roofSide selects the default section, and the index is then reset to
		/// 0. Only the constructors read it.
		/// </summary>
		int m_curSectionIndex = -1;
		/// <summary>
		/// Index of the crease within m_changedProfil.RoofCreases. InitCtrl loads that crease into
		/// m_crease, and the same index is passed to SetDrawManager. It is forced to 0 when the
		/// default section is edited.
		/// </summary>
		int m_curCreaseIndex = 0;

		/// <summary>
		/// Bindung, verhindert ungewünschten Ereignisse wärend des Datenaktualisierung.
		/// </summary>
		private bool m_binding;

		/// <summary>
		/// Die aktuelle Dachseiten-Abschnitt.
		/// </summary>
		private Section m_changedProfil;

		/// <summary> 
		/// Returns the current roof section.
		/// </summary>
		public Section ChangedProfil
		{
			// Returns the clone edited by the dialog. ShowBattensDialog reads it after the form
			// has been disposed, which works because only this field reference is read.
			get
			{
				return m_changedProfil;
			}
			// Replacing the section here does not reset m_crease. The next InitCtrl call, which
			// UpdateDialogData makes first, picks the crease from the new section.
			set
			{
				m_changedProfil = value;
			}
		}

		/// <summary>
		/// Die Dachseiten-Abschnitt des Flügels.
		/// </summary>
		private Section m_OppoSectionOriginal;

		/// <summary>
		/// Die RoofCrease.
		/// </summary>
		private Crease m_crease;

		/// <summary>
		/// Die Dachprofil des ganzen Form.
		/// </summary>
		private BaseRoofShape m_shapeBuffer;

		/// <summary>
		/// Die aktuelle Dachform ist Standart oder nicht, true wenn Standart.
		/// </summary>
		private bool m_stdShapeDlg = false;

		/// <summary>
		/// Die Surface des aktuellen Abschnitts.
		/// </summary>
		BaseRoofSurface m_roofsurface;

		/// <summary>
		/// Konstructor.
		/// </summary>
		/// <param name="currSurface"></param>
		/// <param name="roofProps"></param>
		/// <param name="roofSide"></param>
		/// <param name="creaseIndex"></param>
		public RoofBattensForm(BaseRoofSurface currSurface, RoofShapeProperties roofProps, int roofSide, int creaseIndex):base()
		{
			// Everything up to InitCtrl runs inside a catch-all. A bad roofSide index, or an entry
			// that is not a Section, leaves m_changedProfil null without any error. SetupLayout
			// still runs afterwards, and the load handler then logs the failure when it reads
			// OppoSection from the null section.
			try
			{
				m_roofsurface = currSurface;
				m_curSectionIndex = roofSide;
				m_curCreaseIndex = creaseIndex;

				// no standards
				if (m_curSectionIndex >= 0)
				{
					// Only this branch sets m_shapeBuffer. In the default-section branch it stays
					// null, and the preview's draw manager receives null as its buffer.
					m_shapeBuffer = roofProps.TheRoofBuffer; 
					Section section = roofProps.RoofSections[m_curSectionIndex] as Section;
					// The dialog always works on a clone, so cancelling leaves the roof properties
					// untouched. Edits reach the real section only through the CopyValues calls in
					// ShowBattensDialog.
					m_changedProfil = (Section)section.Clone();
					if (section.OppoSection != null)
						m_OppoSectionOriginal = (Section)section.OppoSection.Clone();
				}
					// standards
				else
				{
					// For the default section the clone of DefaultSection is edited, and the
					// section index becomes 0. m_stdShapeDlg is set, so the load handler builds
					// the preview without a box fitted to the roof surface.
					m_changedProfil = (Section)roofProps.DefaultSection.Clone();
					m_curSectionIndex = 0;
					m_stdShapeDlg = true;
					m_crease = m_changedProfil.RoofCreases[0] as Crease;
					// Applies to the first crease of the clone only. ShowBattensDialog copies back
					// Battens and EavesBoard but not SectionWidth, so this width never reaches
					// DefaultSection.
					m_crease.SectionWidth = 4.0;
					m_curCreaseIndex = 0;
				}

				// InitCtrl touches only model fields. That matters here because no control exists
				// until SetupLayout below creates them.
				InitCtrl();
			}
			catch{}

			// SetupLayout sits outside the try, so the controls are always built, even when the
			// model set-up above failed.
			SetupLayout();
		}

		/// <summary>
		/// Konstructor für Dormer
		/// </summary>
        /// <param name="currSurface"></param>
		/// <param name="dormerProps"></param>
		/// <param name="roofSide"></param>
		/// <param name="creaseIndex"></param>
		public RoofBattensForm(BaseRoofSurface currSurface, DormerShapeProperties dormerProps, int roofSide, int creaseIndex):base()
		{
			// Follows the roof constructor, but reads the sections from dormerProps. A negative
			// roofSide again clones the default section, sets the standard flag, widens its first
			// crease to 4.0 and forces both indexes to 0.
			try
			{
                m_roofsurface = currSurface;
				m_curSectionIndex = roofSide;
				m_curCreaseIndex = creaseIndex;
				var dormer = currSurface.FindParent(typeof(BaseDormerShape)) as BaseDormerShape;
                var roofShape = currSurface.FindParent(typeof(BaseRoofShape)) as BaseRoofShape;
				if (m_curSectionIndex >= 0)
				{
					// The buffer comes from the BaseRoofShape found above the surface rather than
					// from dormerProps. If the surface has no such parent, the cast gives null,
					// this line throws, and the catch-all leaves m_changedProfil unset.
					m_shapeBuffer = roofShape.ShapeProps.TheRoofBuffer; 
					Section section = dormerProps.RoofSections[m_curSectionIndex] as Section;
					m_changedProfil = (Section)section.Clone();
					if (section.OppoSection != null)
						m_OppoSectionOriginal = (Section)section.OppoSection.Clone();

				}
				else
				{
					m_changedProfil = (Section)dormerProps.DefaultSection.Clone();
					m_curSectionIndex = 0;
					m_stdShapeDlg = true;
					m_crease = m_changedProfil.RoofCreases[0] as Crease;
					m_crease.SectionWidth = 4.0;
					m_curCreaseIndex = 0;
				}
				
				InitCtrl();
			}
			catch{}

			SetupLayout();
		}

		#region Methods

		/// <summary>
		/// Initialisiert Dachsparren/Pfetten/Fußbrett/Ortgangbrett.
		/// </summary>
		/// <returns></returns>
		private bool InitCtrl()
		{
			// Re-reads m_crease from the current clone on every call, so code that runs after it
			// sees the crease at m_curCreaseIndex. It returns false for a null section and for any
			// exception, such as an index past the end of RoofCreases. An entry that is not a
			// Crease still returns true, with m_crease set to null.
			try
			{
				if (m_changedProfil == null)
					return false;
				m_crease = m_changedProfil.RoofCreases[m_curCreaseIndex] as Crease;
				
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Runs in this order: InitCtrl, draw manager and preview, InitEavesBoardType, then
		/// UpdateDialogData(false). The eaves-type combo must already hold its three items when
		/// UpdateDialogData(false) selects the index matching the stored eaves type. Any exception
		/// is logged, and the form still opens with whatever was filled so far.
		/// </summary>
		private void RoofBattensForm_Load(object sender, System.EventArgs e)
		{
			try
			{                
				InitCtrl();
			  
                Section sectionlhs = m_changedProfil;
				// OppoSection is read from the clone, not from m_OppoSectionOriginal. It can be
				// null when the section has no opposite side, as the constructors' null check
				// shows.
				Section sectionrhs = sectionlhs.OppoSection;                
				ProfileDrawManager drawManager = new ProfileDrawManager(sectionlhs, sectionrhs,m_shapeBuffer);
				drawManager.WithMeasureEavesHeight = true;
				drawManager.WithGroundMeasureLine = true;
				drawManager.WithProfileMeasureLine = true;
				drawManager.SetStandards = m_stdShapeDlg;
                // SetStandards and GetHipProfileWidthFromSurface always get opposite values, both
                // tied to m_stdShapeDlg.
                drawManager.GetHipProfileWidthFromSurface = !drawManager.SetStandards;
				profilePreviewCrtl1.PreviewCrtl.GraphicsScale = 20.0;
				profilePreviewCrtl1.SetDrawManager(drawManager, m_curCreaseIndex, -1);
				if(!m_stdShapeDlg)
				{
					// For a real section the visible area is fitted to the roof surface. The
					// surface polygon is wrapped in a new Poly3 and transformed by the inverse
					// two-point matrix of the section's reference edge. Its y and z extents then
					// become the 2D x and y of the preview box.
					var shapecrease = m_roofsurface.FindParent(typeof(BaseRoofSection)) as BaseRoofSection;
					var referenceEdge = shapecrease.SectionProperties.Data.ReferenceEdge;
					Matrix4 matrix = new Matrix4(Matrix34.FromTwoPointsInvers(referenceEdge.p1,referenceEdge.p2));
					var tmpPoly = new Poly3(m_roofsurface.RoofSurface);
				    tmpPoly.Transform(matrix);
					var bbox3 = tmpPoly.GetBBox();
					var bbox2 = new BBox2(bbox3.min.y, bbox3.min.z, bbox3.max.y, bbox3.max.z);
					// Each side is padded by 0.5. For example, y from 1 to 5 and z from 0 to 3
					// after the transform give a box from (0.5, -0.5) to (5.5, 3.5).
					bbox2.min.x -= 0.5;
					bbox2.min.y -= 0.5;
					bbox2.max.x += 0.5;
					bbox2.max.y += 0.5;
					profilePreviewCrtl1.CreateDrawing(bbox2);  
				}
				else
				{
					// The default-section preview is built by the bool overload with true and
					// without a box. The edit handlers later call the same overload with false.
					profilePreviewCrtl1.CreateDrawing(true);
				}
				InitEavesBoardType();
				UpdateDialogData(false);
			}
            catch(Exception ex) { Logging.Log(this, ex); }
		}

        /// <summary>
        /// Event-shaped wrapper that writes every control value into the cloned crease without
        /// redrawing the preview.
        /// </summary>
        private void ApplyDialogData(object sender, System.EventArgs e)
        {
            UpdateDialogData(true);
        }

        private void OpoPreview_Click(object sender, System.EventArgs e)
        {            
        }

        		/// <summary>
        ///  Daten des Formens aktualisiert
        /// </summary>
        public void UpdateDialogData(bool updateDialogData)
		{
		    // false copies crease to controls, true copies controls to crease. Both directions end
		    // by setting which eaves-board fields can be used. m_binding stays raised for the
		    // whole call, so control events fired by the assignments return at once, and so does
		    // any nested UpdateDialogData call.
		    try
			{
				// This return sits inside the try, so the finally block below still runs and sets
				// m_binding to false. That also happens for a nested call made while another
				// update is in progress.
				if(m_binding)
					return ;
				m_binding = true;

				// InitCtrl reloads m_crease first, so the update always acts on the crease at
				// m_curCreaseIndex of the current clone. If it fails, nothing is copied in either
				// direction.
				if (!InitCtrl())
					return ;

				Crease crease = m_crease;
				EavesBoard eavesboard = crease.EavesBoard;

                #region WithBattens-parameter          
                if (!updateDialogData)
				{
					chkWithBattens.Checked	 = crease.Battens.CreateBattens;
					numRoofDistance.Value	 = crease.Battens.RoofDistance;
					numOffset.Value 		 = crease.Battens.Offset;
				    numRidgeLathDistance.Value =crease.Battens.RidgeLathingDistance;
                    numLathDistance.Value	 = crease.Battens.LathingDistance;
				    numFirstLathDistance.Value = crease.Battens.FirstLathingDistance;
				    numLastLathDistance.Value =crease.Battens.LastLathingDistance;
				    // The field shows two more than the stored count, so NumBricks 10 appears as
				    // 12. The write-back further down subtracts the 2 again, and
				    // numNumBricks_Leave uses the same offset.
				    numNumBricks.Value		 = crease.Battens.NumBricks+2;
				    chkIsProjectionAbout.Checked = crease.Battens.IsProjectionAbout; 
                    numEavesHeight.Value = crease.EavesHeight;
				    // The projection field shows a different value depending on the mode. With
				    // IsProjectionAbout set it shows the crease Overhang, otherwise
				    // Battens.ProjectionAbout. The field is not editable, and the true branch
				    // never writes it back.
				    if (crease.Battens.IsProjectionAbout)
                        numProjection.Value = crease.Overhang;
				    else
                        numProjection.Value = crease.Battens.ProjectionAbout;
					// The cast relies on the combo's item order from InitEavesBoardType (parallel,
					// vertical, vertical top) matching the numeric values of eEavesType, in both
					// directions.
					cboEavesType.SelectedIndex = (int)crease.Battens.EavesType;
				    // Only the two listed locations select an option. Any other stored value
				    // leaves the option set as it was.
				    switch (crease.Battens.FirstLathLocation)
				    {
				        case eLathLocation.LOC_INTERNAL:
				            optFirstLathLocation.CheckedItem = optFirstLathLocation.Items[0];
				            break;
				        case eLathLocation.LOC_EXTERNAL:
				            optFirstLathLocation.CheckedItem = optFirstLathLocation.Items[1];
				            break;
				    }

                    chkEavesBoardWith.Checked = eavesboard.WithCreateEavesBoard;
                    numEavesboardWidth.Value = eavesboard.Width;
				    numEavesbordHeight.Value = eavesboard.Height;
				    numEavesBoardTopMeasure.Value = eavesboard.TopMeasure;
				    numEavesboardRoofDistance.Value = eavesboard.RoofDistance;

                    numLathWidth.Value = crease.Battens.LathWidth;
				    numLathHeight.Value = crease.Battens.LathHeight;

				}
				else
				{

					// Every editable control is written back in one pass. A handler that calls
					// this for one field therefore also commits any other pending edit in the
					// dialog.
					crease.Battens.CreateBattens = chkWithBattens.Checked;
					crease.Battens.RoofDistance = numRoofDistance.Value;
					crease.Battens.Offset =numOffset.Value;
					crease.Battens.RidgeLathingDistance = numRidgeLathDistance.Value;
				    crease.Battens.LathingDistance = numLathDistance.Value;
					crease.Battens.FirstLathingDistance = numFirstLathDistance.Value;
					crease.Battens.LastLathingDistance = numLastLathDistance.Value;
					// Reverses the display offset: a shown 12 stores NumBricks 10.
					crease.Battens.NumBricks = (int)numNumBricks.Value-2;
					crease.Battens.IsProjectionAbout = chkIsProjectionAbout.Checked;
				    // numEavesHeight is not editable, so this writes back the value shown by the
				    // last fill from the model.
				    crease.EavesHeight = numEavesHeight.Value;
					crease.Battens.EavesType = (eEavesType)cboEavesType.SelectedIndex;
                    // If neither option is checked, FirstLathLocation keeps its stored value.
                    if (optFirstLathLocation.Items[0] == optFirstLathLocation.CheckedItem)
                        crease.Battens.FirstLathLocation = eLathLocation.LOC_INTERNAL;
                    if (optFirstLathLocation.Items[1] == optFirstLathLocation.CheckedItem)
                        crease.Battens.FirstLathLocation = eLathLocation.LOC_EXTERNAL;
                        
                    eavesboard.WithCreateEavesBoard = chkEavesBoardWith.Checked;
				    eavesboard.Width = numEavesboardWidth.Value;
				    eavesboard.Height =numEavesbordHeight.Value;
				    eavesboard.TopMeasure = numEavesBoardTopMeasure.Value;
				    eavesboard.RoofDistance = numEavesboardRoofDistance.Value;

                    crease.Battens.LathWidth = numLathWidth.Value;
				    crease.Battens.LathHeight = numLathHeight.Value;
				}
                #endregion

                // The first-lath location can be chosen only when no eaves board is created. The
                // four board measures are editable only when one is. This runs after either
                // direction, so the states always follow the crease's eaves-board flag.
                optFirstLathLocation.Enabled = !eavesboard.WithCreateEavesBoard;

				numEavesboardWidth.Editable = eavesboard.WithCreateEavesBoard;
				numEavesbordHeight.Editable = eavesboard.WithCreateEavesBoard;
				numEavesBoardTopMeasure.Editable = eavesboard.WithCreateEavesBoard;
				numEavesboardRoofDistance.Editable = eavesboard.WithCreateEavesBoard;							

				m_binding = false;
			}
			catch(Exception cc)
			{
				// Only the stack trace is logged, as a warning. The finally block still clears
				// m_binding.
				Logging.Log(this, cc.StackTrace,LoggingType.Warning);
			}
			finally
			{
				m_binding = false;
			}
		}

		/// <summary>
		/// Initialisiert Eavesboardtyp
		/// </summary>
		private void InitEavesBoardType()
		{
			// Saves the previous m_binding and clears it at the end only if it was clear before,
			// so this can run inside an update without ending that update's guard early. The list
			// is rebuilt from scratch with three image items, each bitmap loaded at the combo's
			// item height. Index 0 is selected while the guard is up, so
			// cboEavesType_SelectedIndexChanged does not write to the crease.
			bool lockStat = m_binding;
			try
			{
				m_binding = true;
				cboEavesType.Items.Clear();
				int h = cboEavesType.ItemHeight;
				// Item text comes from string resources and the picture from a bitmap resource
				// scaled to height h. The order of the three Add calls below fixes how indexes map
				// to eEavesType.
				ImageComboBoxItem it1 = new ImageComboBoxItem(ResourceHelper.GetString("strEavesTypeParallel"), (Image)ResourceHelper.LoadBitmap("Roof.EavesType01.png", h),"tag");
				ImageComboBoxItem it2 = new ImageComboBoxItem(ResourceHelper.GetString("strEavesTypeVertical"), (Image)ResourceHelper.LoadBitmap("Roof.EavesType02.png",h),"tag");
				ImageComboBoxItem it3 = new ImageComboBoxItem(ResourceHelper.GetString("strEavesTypeVerticalTop"), (Image)ResourceHelper.LoadBitmap("Roof.EavesType03.png",h),"tag");
				cboEavesType.Items.Add(it1);
				cboEavesType.Items.Add(it2);
				cboEavesType.Items.Add(it3);
				cboEavesType.SelectedIndex = 0;
			}
			finally
			{
				if (!lockStat)
					m_binding = false;
			}
		}

		private void RoofBattensForm_ResizeEnd(object sender, System.EventArgs e)
		{
			
		}

		private void RoofBattensForm_ClientSizeChanged(object sender, System.EventArgs e)
		{
			
		}

		private void RoofBattensForm_Paint(object sender, PaintEventArgs e)
		{

		}

        //Eventhandler wenn Lattung wird gewichverandert
        private void chkWithBattens_CheckedChanged(object sender, System.EventArgs e)
		{
			// Acts only when the box differs from the model, which also filters out the event
			// raised when UpdateDialogData fills it. The common pattern follows: write all
			// controls to the crease, rebuild the preview, then refill the controls so they show
			// the crease as it stands after the redraw.
			if(!m_binding && m_crease.Battens.CreateBattens != chkWithBattens.Checked)
			{
				UpdateDialogData(true);
				profilePreviewCrtl1.CreateDrawing(false);
				UpdateDialogData(false);
			}
		}

		private void numRoofDistance_ValueChanged(object sender, System.EventArgs e)
		{
			// Compares with a 0.0001 tolerance rather than exact equality of doubles. This field
			// commits on every value change, and unlike most handlers it does not refill the
			// controls afterwards.
			if(!m_binding && Math.Abs(numRoofDistance.Value - (double)m_crease.Battens.RoofDistance) > 0.0001)
			{
				UpdateDialogData(true);
				profilePreviewCrtl1.CreateDrawing(false);	
			}
		}

        private void numRoofDistance_Enter(object sender, System.EventArgs e)
        {
            // Draws the roof distance at the battens polygon with index 1. Its first point is
            // joined to a point moved by RoofDistance along (sin pitch, -cos pitch), which is
            // perpendicular to the slope direction (cos, sin). For a sine of 0.5, a cosine of
            // about 0.866 and a distance of 0.1, the offset is 0.05 in x, passed through
            // MirroringHor, and -0.0866 in y. Nothing is drawn when the polygon is not found.
            if (m_binding)
                return;
            Poly2 poly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, this.CurrCrease.Battens, 1);
            if (poly == null)
                return;
            CurrCrease.GetRafterLine();
            Vector2 p1 = poly.Points[0];
            double hori = Util.Sin(CurrCrease.Pitch) * CurrBattens.RoofDistance;
            hori = PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring, 0, hori);
            double vert = -Util.Cos(CurrCrease.Pitch) * CurrBattens.RoofDistance;
            Line2 edge = new Line2(p1.x + hori, p1.y + vert, p1.x, p1.y);
            // refSize 2.5 scales the measure by 0.625, and the shift of -0.1 places it on the
            // other side from the default.
            AddMeasureLine(edge, 2.5, -0.1);
		}
        private void numRoofDistance_Leave(object sender, System.EventArgs e)
        {
        }

        private void numOffset_ValueChanged(object sender, System.EventArgs e)
        {
            // Same write, redraw and refill pattern as the battens check box, with a 0.0001
            // tolerance against the stored Offset.
            if (!m_binding && Math.Abs(numOffset.Value - CurrCrease.Battens.Offset) > 0.0001)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }

        private void numRidgeLathDistance_ValueChanged(object sender, System.EventArgs e)
        {
            // Commits the ridge lath distance on every value change, using the same tolerance and
            // refill pattern.
            if (!m_binding && Math.Abs(numRidgeLathDistance.Value - CurrCrease.Battens.RidgeLathingDistance) > 0.0001)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }
        private void numOffset_Enter(object sender, System.EventArgs e)
        {
            // Anchors the offset guide at the battens polygon with index 0, and the guide depends
            // on the eaves type. Everything runs in a catch-all. A missing polygon leaves
            // firstPoly null, so the first point access throws and the method ends without a
            // guide.
            try
            {
                if (m_binding)
                    return;

                var rafter = CurrCrease.GetRafterLine();
                var firstPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 0);
                double epsilon = 0.2;
                switch (CurrBattens.EavesType)
                {
                    case eEavesType.ET_PARALLEL:
                    {
                        // Parallel type: the line through polygon points 1 and 2 is cut with the
                        // rafter line. The dotted lines from point 1 to that cut and from the cut
                        // to the rafter start are drawn only when longer than 0.0001.
                        var p1 = new Vector2(firstPoly.Points[1]);
                        var p2 = new Vector2();
                        var p3 = new Vector2(rafter.p1);
                        var l1 = new Line2(p1, firstPoly.Points[2]);
                        var l2 = new Line2(rafter);
                        // p2 starts empty, is filled by IntersectLine, and then serves as the
                        // anchor for both guides and the measure.
                        l1.IntersectLine(l2, p2);
                        var l4 = new Line2(p1, p2);
                        var l6 = new Line2(p2, p3);
                        // These blue dotted guides go straight to the preview through AddLine.
                        // They are not kept in m_measureLines, so ClearMeasureLines does not
                        // remove them.
                        LineProperties lp = new LineProperties(0.1f, Color.Blue);
                        lp.PenStyle = PenStyle.DotLine;
                        if (l4.Length > 0.0001)
                        {
                            profilePreviewCrtl1.PreviewCrtl.AddLine(l4, lp);
                        }
                        if (l6.Length > 0.0001)
                        {
                            profilePreviewCrtl1.PreviewCrtl.AddLine(l6, lp);
                        }

                        // The horizontal length is Offset passed through MirroringHor with the
                        // section's Mirroring setting. With Offset 0.3 and p2 at (2, 1), the
                        // measure runs from (2, 0.8) to (2.3, 0.8) when the sign is kept.
                        var wholeift = PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring,
                                                0,
                                                CurrCrease.Battens.Offset);
                        var l3 = new Line2(p2.x, p2.y - epsilon,
                                           p2.x + wholeift, p2.y - epsilon);
                        var l5 = new Line2(p2, l3.p1);
                        profilePreviewCrtl1.PreviewCrtl.AddLine(l5, lp);

                        AddMeasureLine(l3, 2.5, .0);
                        break;
                    }
                    case eEavesType.ET_VERTICAL:
                    {
                        // Vertical type: the anchor is point 1 of polygon 0, and the measure is
                        // drawn at refSize 3 instead of 2.5.
                        Vector2 yscale = firstPoly.Points[1];
                        LineProperties lp = new LineProperties(0.1f, Color.Blue);
                        lp.PenStyle = PenStyle.DotLine;
                        var l1 = new Line2(yscale, new Vector2(yscale.x, yscale.y - epsilon));
                        profilePreviewCrtl1.PreviewCrtl.AddLine(l1, lp);

                        var wholeift = PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring,
                                                0,
                                                CurrCrease.Battens.Offset);
                        var l3 = new Line2(yscale.x, yscale.y - epsilon,
                                           yscale.x + wholeift, yscale.y - epsilon);

                        AddMeasureLine(l3, 3, .0);
                        break;
                    }
                    case eEavesType.ET_VERTICAL_TOP:
                    {
                        // Vertical-top type: the same as vertical, but anchored at point 2 of
                        // polygon 0.
                        Vector2 yscale = firstPoly.Points[2];
                        LineProperties lp = new LineProperties(0.1f, Color.Blue);
                        lp.PenStyle = PenStyle.DotLine;
                        var l1 = new Line2(yscale, new Vector2(yscale.x, yscale.y - epsilon));
                        profilePreviewCrtl1.PreviewCrtl.AddLine(l1, lp);

                        var wholeift = PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring,
                                                0,
                                                CurrCrease.Battens.Offset);
                        var l3 = new Line2(yscale.x, yscale.y - epsilon,
                                           yscale.x + wholeift, yscale.y - epsilon);

                        AddMeasureLine(l3, 3, .0);
                        break;
                    }
                }
            }
            catch{}
        }
        private void numOffset_Leave(object sender, System.EventArgs e)
        {
        }
        private void numRidgeLathDistance_Enter(object sender, System.EventArgs e)
        {
            if (m_binding)
                return;

            // Measures the ridge lath distance from the first point of polygon NumBricks + 2,
            // which is 12 for NumBricks 10, along the slope. p2 is p1 plus (cos, sin) times the
            // distance, with the x part passed through MirroringHor. A vertical tick of plus and
            // minus 0.5 marks p2, and a guide extends 0.1 past both ends. Nothing is drawn when
            // the polygon is missing or the edge is 0.0001 or shorter.
            int numbrick = CurrCrease.Battens.NumBricks;
            Poly2 lastPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, numbrick + 2);
            if (lastPoly != null)
            {
                var p1 = new Vector2(lastPoly.Points[0]);
                var hori = PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring, 0,
                                        Util.Cos(CurrCrease.Pitch) * CurrBattens.RidgeLathingDistance);
                var p2 = new Vector2();
                p2.x = p1.x + hori;
                p2.y = p1.y + Util.Sin(CurrCrease.Pitch) * CurrBattens.RidgeLathingDistance;
                var edge = new Line2(new Vector2(p1.x, p1.y), p2);
                if (edge.Length > 0.0001)
                {
                    LineProperties lp = new LineProperties(0.1f, Color.Blue);
                    lp.PenStyle = PenStyle.DotLine;
                    var tick = new Line2(new Vector2(edge.p2.x, edge.p2.y + 0.5), new Vector2(edge.p2.x, edge.p2.y - 0.5));
                    profilePreviewCrtl1.PreviewCrtl.AddLine(tick, lp);
                    var direction = edge.GetDirection(true);
                    var guide = new Line2(edge.p1 - direction * 0.1, edge.p2 + direction * 0.1);
                    profilePreviewCrtl1.PreviewCrtl.AddLine(guide, lp);
                    AddMeasureLine(edge, 3.0, 0.1);
                }
            }
        }
        private void numRidgeLathDistance_Leave(object sender, System.EventArgs e)
        {
        }

        private void numLathDistance_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Commits the lath distance on leaving the field rather than on every change.
        /// FixLathingDistance takes the entered value only when it differs by more than 0.001.
        /// UpdateDialogData(true) then writes the field into LathingDistance in both modes. For
        /// example, with 0.33 stored and 0.35 entered, both values become 0.35.
        /// </summary>
        private void numLathDistance_Leave(object sender, EventArgs e)
        {
            if (!m_binding && Math.Abs(numLathDistance.Value - CurrCrease.Battens.LathingDistance) > 0.0001)
            {
                if (CurrCrease.Battens.IsProjectionAbout)
                {
                    if (Util.Abs(numLathDistance.Value - CurrCrease.Battens.LathingDistance) > 0.001)
                        CurrCrease.Battens.FixLathingDistance = numLathDistance.Value;
                }
                else
                {
                    if (Util.Abs(numLathDistance.Value - CurrCrease.Battens.LathingDistance) > 0.001)
                    {
                        CurrCrease.Battens.FixLathingDistance = numLathDistance.Value;
                        CurrCrease.Battens.LathingDistance = numLathDistance.Value;
                    }
                }

                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }

        private void numLathDistance_Enter(object sender, System.EventArgs e)
        {
            // Draws two measures. The first joins the first points of polygons 1 and 2 and clears
            // earlier measures. The second joins polygons NumBricks and NumBricks + 1 and is added
            // beside the first, since first is false. Each pair is skipped when either polygon is
            // missing, and both use refSize 4 with a shift of 0.2.
            if (m_binding) return;

            var firstPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens,1);
            var secondPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 2);
            if(firstPoly!=null && secondPoly!=null)
            {
                var edge = new Line2(new Vector2(firstPoly.Points[0]),
                                     new Vector2(secondPoly.Points[0]));
                AddMeasureLine(edge, true);
            }
            
            var numbrick = CurrCrease.Battens.NumBricks;

            firstPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, numbrick);
            secondPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, numbrick + 1);
            if (firstPoly!=null && secondPoly!=null)
            {
                var edge = new Line2(new Vector2(firstPoly.Points[0]),
                                     new Vector2(secondPoly.Points[0]));
                AddMeasureLine(edge, false);
            }
            
        }

        private void numFirstLathDistance_Enter(object sender, System.EventArgs e)
        {
            // Starts at the first point of polygon 1 and steps back down the slope by
            // FirstLathingDistance, with both parts negated. With a cosine of 0.866, a sine of 0.5
            // and a distance of 0.2, the start lies 0.1732 back in x before MirroringHor and 0.1
            // lower in y. The measure runs from there to the polygon point.
            if (m_binding) return;

            var firstPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 1);
            if (firstPoly != null)
            {
                var hori = Util.Cos(CurrCrease.Pitch)*-CurrCrease.Battens.FirstLathingDistance;
                var vert = Util.Sin(CurrCrease.Pitch)*-CurrCrease.Battens.FirstLathingDistance;
                
                var p1 = new Vector2(firstPoly.Points[0]);
                var p2 = new Vector2(p1.x + PreviewDrawingHelper.MirroringHor(CurrSection.Mirroring,0,hori) 
                                    ,p1.y + vert);

                var edge = new Line2(p2, p1);
                AddMeasureLine(edge, true);
            }
        }
        private void numFirstLathDistance_Leave(object sender, System.EventArgs e)
        {
            // Commits on leave. It reads m_crease directly, which is the same object CurrCrease
            // returns.
            if (!m_binding && Math.Abs(numFirstLathDistance.Value - (double)m_crease.Battens.FirstLathingDistance) > 0.0001)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }
        private void numFirstLathDistance_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void numLastLathDistance_ValueChanged(object sender, System.EventArgs e)
        {
        }
        private void numLastLathDistance_Enter(object sender, System.EventArgs e)
        {
            // Measures between the first points of polygons NumBricks + 1 and NumBricks + 2, which
            // are 11 and 12 for NumBricks 10. Nothing is drawn unless both polygons are found.
            if (m_binding)
                return;
            int numbrick = CurrCrease.Battens.NumBricks;
            Poly2 firstPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, numbrick + 1);
            Poly2 secondPoly = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, numbrick + 2);

            if (firstPoly != null && secondPoly != null)
            {
                var edge = new Line2(firstPoly.Points[0], secondPoly.Points[0]);
                AddMeasureLine(edge, true);
            }
        }
        private void numLastLathDistance_Leave(object sender, System.EventArgs e)
        {
            // Commits the last lath distance on leave, with a 0.0001 tolerance, then writes,
            // redraws and refills.
            if (!m_binding && Math.Abs(numLastLathDistance.Value - CurrCrease.Battens.LastLathingDistance) > 0.0001)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }
        private void chkIsProjectionAbout_CheckedChanged(object sender, System.EventArgs e)
        {
            // Acts only when the box and the model disagree, and sets the flag on the crease
            // before the common write-back. Switching on shows FixLathingDistance as the lath
            // distance and Overhang as the projection, and locks the row count. Switching off
            // shows ProjectionAbout and unlocks it. numLathDistance_ValueChanged is empty and
            // numProjection has no handler, so these assignments change nothing by themselves.
            // UpdateDialogData(true) then stores the shown lath value as LathingDistance.
            if (!m_binding && chkIsProjectionAbout.Checked != CurrCrease.Battens.IsProjectionAbout)
            {
                CurrCrease.Battens.IsProjectionAbout = chkIsProjectionAbout.Checked;
                if (CurrCrease.Battens.IsProjectionAbout)
                {
                    numLathDistance.Value = CurrCrease.Battens.FixLathingDistance;
                    numProjection.Value = CurrCrease.Overhang;
                    numNumBricks.Enabled = false;
                }
                else
                {
                    numProjection.Value = CurrCrease.Battens.ProjectionAbout;
                    // Only this handler changes numNumBricks.Enabled. UpdateDialogData(false) does
                    // not set it from the model.
                    numNumBricks.Enabled = true;
                }
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }
		
		private void numNumBricks_Enter(object sender, EventArgs e)
		{
			
		}
        private void numNumBricks_Leave(object sender, System.EventArgs e)
        {
            // Commits the row count on leave, comparing the shown value minus 2 with NumBricks.
            // Unlike most handlers, it does not write the other controls first. It changes the
            // crease directly, redraws, and refills the controls. An entry that leads to no model
            // change is therefore reset to the stored count plus 2.
            if (!m_binding && (int)numNumBricks.Value - 2 != CurrCrease.Battens.NumBricks)
            {
                if (chkIsProjectionAbout.Checked)
                {
                    // In projection mode the old count is rebuilt from the division length and the
                    // fixed spacing. Adding 0.0051 before truncating means a quotient of 11.9999
                    // still counts as 12.
                    var oldnumbricks = CurrCrease.Battens.ComputeDivisionLenght() / CurrCrease.Battens.FixLathingDistance + 0.0051;
                    var normoldicks = (long)oldnumbricks;
                    double overheightdif = 0.0;
                    // If the entered rows match this rebuilt count, NumBricks is left alone, and
                    // the refill below resets the field to the stored count.
                    if ((long)(numNumBricks.Value - 2) != normoldicks)
                    {
                        // Each extra row lengthens the overhang by one spacing projected
                        // horizontally. Entering 15, which is 13 rows, against 12 gives a
                        // difference of 1. With a spacing of 0.35 and a cosine of 0.866, the
                        // overhang grows by about 0.303. Fewer rows give a negative difference and
                        // shrink it.
                        var overnumbrickdif = (long)numNumBricks.Value - normoldicks - 2;
                        overheightdif = Util.Cos(CurrCrease.Pitch) * numLathDistance.Value * overnumbrickdif;
                        CurrCrease.Overhang = CurrCrease.Overhang + overheightdif;
                        CurrCrease.Battens.NumBricks = (int)(numNumBricks.Value - 2);
                        numProjection.Value = CurrCrease.Overhang;
                    }
                }
                else if ((long)(numNumBricks.Value - 2) != CurrCrease.Battens.NumBricks &&
                         CurrCrease.Battens.NumBricks > 0 && (int)(numNumBricks.Value - 2) > 0)
                {
                    // Outside projection mode the division length stays fixed and the spacing
                    // follows the count, so 4.2 over 12 rows gives 0.35. This branch runs only
                    // when both the stored and the entered count are above zero. FixLathingDistance
                    // receives the rounded spacing.
                    CurrCrease.Battens.NumBricks = (int)(numNumBricks.Value - 2);
                    CurrCrease.Battens.LathingDistance = CurrCrease.Battens.ComputeDivisionLenght() /
                                                         CurrCrease.Battens.NumBricks;
                    CurrCrease.Battens.FixLathingDistance = Util.Round(CurrCrease.Battens.LathingDistance);
                    numLathDistance.Value = CurrCrease.Battens.FixLathingDistance;
                }
                // Redraw and refill run in both modes. Outside projection mode, when either the
                // stored or the entered count is 0 or less, nothing above changes, so the refill
                // restores the old count.
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }

        private void numEavesboardWidth_ValueChanged(object sender, System.EventArgs e)
        {
            // Shared handler. SetupLayout wires it to value changes of the first-lath option set,
            // the four eaves-board measures and both lath dimensions. It writes all controls and
            // redraws without refilling. It has no equality check, so every change raised outside
            // an update triggers a redraw.
            if (!m_binding)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
            }
        }
        private void numEavesboardWidth_Enter(object sender, System.EventArgs e)
        {
            // All eaves-board measures use polygon 0 of the battens. Width runs from point 2 to
            // point 1 with a shift of -0.15. A missing polygon ends in the catch-all without a
            // measure.
            try
            {
                if (m_binding)
                    return;
            var polyBattens = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 0);
            var firstEdge = new Line2(polyBattens.Points[2], polyBattens.Points[1]);
            AddMeasureLine(firstEdge, 3.0, -0.15);
            }
            catch { }

        }
        private void numEavesboardWidth_Leave(object sender, System.EventArgs e)
        {
        }

        private void numEavesbordHeight_Enter(object sender, System.EventArgs e)
        {
            try
            {
                if (m_binding)
                    return;
                // Height runs from point 1 to point 0, shifted by +0.2 to the opposite side.
                var polyBattens = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 0);
                var firstEdge = new Line2(polyBattens.Points[1], polyBattens.Points[0]);
                AddMeasureLine(firstEdge, 3.0, 0.2);
            }
            catch { }

        }
        private void numEavesbordHeight_Leave(object sender, System.EventArgs e)
        {
        }

        private void numEavesBoardTopMeasure_Enter(object sender, System.EventArgs e)
        {
            try
            {
                if (m_binding)
                    return;
            // The top measure runs from point 3 to point 2, so polygon 0 needs at least four
            // points. Fewer points end in the catch-all.
            var polyBattens = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 0);
            var firstEdge = new Line2(polyBattens.Points[3], polyBattens.Points[2]);
            AddMeasureLine(firstEdge, 3.0, -0.1);
            }
            catch { }
        }
        private void numEavesBoardTopMeasure_Leave(object sender, System.EventArgs e)
        {
        }

        private void numEavesboardRoofDistance_Enter(object sender, System.EventArgs e)
        {
            try
            {
                if (m_binding)
                    return;

                    // The roof distance runs from point 1 of polygon 0 to the point that the
                    // rafter line's PerpendicularPoint returns for it.
                    var rafter = CurrCrease.GetRafterLine();
                    var polyBattens = PreviewDrawingHelper.FindPolygonInPreview(profilePreviewCrtl1.PreviewCrtl, CurrCrease.Battens, 0);

                    var p1 = polyBattens.Points[1];
                    var p2 = rafter.PerpendicularPoint(p1);
                    var l4 = new Line2(p1, p2);

                    AddMeasureLine(l4, 3.0, -0.15);
            }
            catch { }
        }
        private void numEavesboardRoofDistance_Leave(object sender, System.EventArgs e)
        {
        }

        private void cboEavesType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Also wired to chkEavesBoardWith.CheckedChanged, so toggling the eaves board writes,
            // redraws and refills. The board fields' editability and the location option then
            // follow the new flag. Events raised while InitEavesBoardType or UpdateDialogData fill
            // the controls are filtered by m_binding.
            if (!m_binding)
            {
                UpdateDialogData(true);
                profilePreviewCrtl1.CreateDrawing(false);
                UpdateDialogData(false);
            }
        }

        private void m_numLathWitdh_Enter(object sender, EventArgs e)
        {
        }
        private void m_numLathWitdh_Leave(object sender, EventArgs e)
        {
        }
        private void m_numLathHeight_Enter(object sender, EventArgs e)
        {
        }
        private void m_numLathHeight_Leave(object sender, EventArgs e)
        {
        }
        private void ultraTabPageControl5_Paint(object sender, PaintEventArgs e)
        {
        }
        #region Layout
        /// <summary>
        /// Read-only shortcuts to the clone and to the crease last loaded by InitCtrl. CurrBattens
        /// throws when m_crease is null.
        /// </summary>
        private Section CurrSection
        {
            get
            {
                return m_changedProfil;
            }
        }
        private Crease CurrCrease
        {
            get
            {
                return m_crease;
            }
        }
        private Battens CurrBattens
        {
            get
            {
                return CurrCrease.Battens;
            }
        }

        /// <summary>
        /// Holds the measures currently drawn by AddMeasureLine, so ClearMeasureLines removes
        /// exactly these from the preview and leaves the rest of the drawing in place.
        /// </summary>
        List<BMeasure> m_measureLines = new List<BMeasure>();
        /// <summary>
        /// Shortest form: refSize 4, which the next overload turns into a shift of 0.2.
        /// </summary>
        private void AddMeasureLine(Line2 edge, bool first = true)
        {
            AddMeasureLine(edge, 4.0, first);
        }
        /// <summary>
        /// Derives the shift from refSize at 0.2 per 4 units. refSize 3 gives 0.15, and refSize 2.5
        /// gives 0.125.
        /// </summary>
        private void AddMeasureLine(Line2 edge, double refSize, bool first = true)
        {
            double defaultRef = 4.0;
            double factor = refSize/defaultRef;
            double delta = 0.2 * factor;
            AddMeasureLine(edge, refSize, delta, first);
        }
        /// <summary>
        /// Scales the measure sizes by refSize / 4. refSize 2.5 gives factor 0.625, text height
        /// 2.5, guide 0.125, and margin and extension 0.046875, while line widths stay 0.13. With
        /// first set, earlier measures are removed without a repaint, because this method refreshes
        /// once at the end. whiftY goes to AddMeasure unchanged, and a null result is not stored.
        /// </summary>
        private void AddMeasureLine(Line2 edge, double refSize, double whiftY, bool first = true)
        {
            double defaultRef = 4.0;
            double factor = refSize / defaultRef;
            if (first)
                ClearMeasureLines(false);

            MeasureProperties props = new MeasureProperties(0);
            props.TextProps.TextData.Height = (float)(4.0 * factor);
            props.TextProps.TextData.Color = Color.Red;
            props.GuideLength = 0.2 * factor;
            props.GuideLineProps.LineColor = Color.Red;
            props.MarginLength = 0.075 * factor;
            props.MarginLineProps.LineColor = Color.Red;
            props.ExtensionLength = 0.075 * factor;
            props.LineProps.LineColor = Color.Red;
            props.GuideLineProps.Width = 0.13f;
            props.LineProps.Width = 0.13f;
            
            BMeasure measure = profilePreviewCrtl1.PreviewCrtl.AddMeasure(edge, whiftY, props, null);
            if (measure != null)
                m_measureLines.Add(measure);

            profilePreviewCrtl1.PreviewCrtl.Refresh();
        }
        /// <summary>
        /// Removes each stored measure from the preview and empties the list. The repaint is
        /// optional, so a caller that draws again at once can skip it.
        /// </summary>
        private void ClearMeasureLines(bool invalidate)
        {
            foreach (BMeasure measure in m_measureLines)
            {
                profilePreviewCrtl1.PreviewCrtl.RemoveDraw(measure);
            }
            m_measureLines.Clear();
            if (invalidate)
                profilePreviewCrtl1.PreviewCrtl.Refresh();
        }
        #endregion
#endregion

		#region static methodes

	    /// <summary>
		/// Zeigt die Eigenschaften der Dachsparren, Pfetten, Fußbrett und Ortgangbrett.
		/// </summary>
		/// <param name="currSurface"></param>
		/// <param name="roofProps"></param>
		/// <param name="roofSide"></param>
		/// <param name="creaseIndex"></param>
        /// <returns></returns>
		internal static bool ShowBattensDialog(BaseRoofSurface currSurface, RoofShapeProperties roofProps, int roofSide, int creaseIndex)
		{
			
			try
			{
				// Runs the dialog modally and disposes it before reading ChangedProfil. On OK the
				// target is DefaultSection for a negative roofSide, otherwise
				// RoofSections[roofSide]. Crease-level values set on the clone, such as Overhang
				// or EavesHeight, are not copied here. Returns false on cancel or on any
				// exception.
				RoofBattensForm frmRoofBattensDlg = new RoofBattensForm(currSurface, roofProps, roofSide, creaseIndex);
				DialogResult result = frmRoofBattensDlg.ShowDialog();
				frmRoofBattensDlg.Dispose();
				if (result == DialogResult.OK)
				{
					Section sectionChanged = frmRoofBattensDlg.ChangedProfil;
					Section sectionToChange = null;
					if(roofSide < 0)
					{
						sectionToChange = roofProps.DefaultSection;
					}
					else
					{
						sectionToChange = roofProps.RoofSections[roofSide] as Section;
					}

					// The loop bound comes from the clone. A target with fewer creases throws
					// after the earlier creases were already copied, and the method then returns
					// false.
					for (int i=0; i<sectionChanged.RoofCreases.Count; i++)
					{
						Crease creaseChanged = sectionChanged.RoofCreases[i] as Crease; 
						Crease creaseToChange = sectionToChange.RoofCreases[i] as Crease;
						// Only Battens and EavesBoard go through CopyValues, index by index, from
						// the clone crease into the target crease.
						creaseToChange.Battens.CopyValues(creaseChanged.Battens);
						creaseToChange.EavesBoard.CopyValues(creaseChanged.EavesBoard);
					}

					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
			
		}

		/// <summary>
		/// Zeigt die Eigenschaften der Dachsparren, Pfetten, Fußbrett und Ortgangbrett.
		/// </summary>
		/// <param name="currSurface"></param>
		/// <param name="dormerProps"></param>
		/// <param name="roofSide"></param>
		/// <param name="creaseIndex"></param>
        /// <returns></returns>
		internal static bool ShowBattensDialog(BaseRoofSurface currSurface, DormerShapeProperties dormerProps, int roofSide, int creaseIndex)
		{
			try
			{
				// Same flow as the roof version, with the target section taken from dormerProps.
				RoofBattensForm frmRoofBattensDlg = new RoofBattensForm(currSurface, dormerProps, roofSide, creaseIndex);
				DialogResult result = frmRoofBattensDlg.ShowDialog();
				frmRoofBattensDlg.Dispose();
				if (result == DialogResult.OK)
				{
					Section sectionChanged = frmRoofBattensDlg.ChangedProfil;
					Section sectionToChange = null;
					if(roofSide < 0)
					{
						sectionToChange = dormerProps.DefaultSection as Section;
					}
					else
					{
						sectionToChange = dormerProps.RoofSections[roofSide] as Section;
					}

					for (int i=0; i<sectionChanged.RoofCreases.Count; i++)
					{
						Crease creaseChanged = sectionChanged.RoofCreases[i] as Crease; 
						Crease creaseToChange = sectionToChange.RoofCreases[i] as Crease;
						creaseToChange.Battens.CopyValues(creaseChanged.Battens);
						creaseToChange.EavesBoard.CopyValues(creaseChanged.EavesBoard);
					}
					return true;
				}
				return false;
			}
			catch
			{
				return false;
			}
		}

		#endregion

		#region Layout
		private void SetupLayout()
		{
			// Builds the control tree in designer style. All controls are created, then layout is
			// suspended and BeginInit is called, then properties are taken from the form's
			// resources and set. Event handlers are wired, and finally EndInit and ResumeLayout
			// run. The constructors call it only after the model fields are set.
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RoofBattensForm));

			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			UltraTab tab1 = new UltraTab();
			UltraTab tab2 = new UltraTab();
			UltraTab tab3 = new UltraTab();
			UltraTab tab4 = new UltraTab();
			UltraTab tab5 = new UltraTab();
			ultraTabPageControl1 = new UltraTabPageControl();
			numRoofDistance = new NumericEditor();
			lbOffsetZ = new Infragistics.Win.Misc.UltraLabel();
			chkWithBattens = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			ultraTabPageControl7 = new UltraTabPageControl();
			ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			numRidgeLathDistance = new NumericEditor();
			numOffset = new NumericEditor();
			ultraTabPageControl5 = new UltraTabPageControl();
			chkIsProjectionAbout = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			lbConnectionDist = new Infragistics.Win.Misc.UltraLabel();
			lbCoupleLeng = new Infragistics.Win.Misc.UltraLabel();
			numEavesHeight = new NumericEditor();
			numProjection = new NumericEditor();
			numLastLathDistance = new NumericEditor();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			numNumBricks = new NumericEditor();
            numFirstLathDistance = new NumericEditor();
            numLathDistance = new NumericEditor();
			ultraTabPageControl6 = new UltraTabPageControl();
			groupBox2 = new GroupBox();
			optFirstLathLocation = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			cboEavesType = new ImageComboBox();
			chkBoxEavesType = new Infragistics.Win.Misc.UltraLabel();
			ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			numEavesboardRoofDistance = new NumericEditor();
			ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			numEavesBoardTopMeasure = new NumericEditor();
			ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			numEavesbordHeight = new NumericEditor();
			ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			numEavesboardWidth = new NumericEditor();
			chkEavesBoardWith = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			ultraTabPageControl4 = new UltraTabPageControl();
			grpDimensions = new GroupBox();
			numLathHeight = new NumericEditor();
			numLathWidth = new NumericEditor();
			lblHeight = new System.Windows.Forms.Label();
			lblWidth = new System.Windows.Forms.Label();
			tabCommon = new UltraTabControl();
			ultraTabSharedControlsPage1 = new UltraTabSharedControlsPage();
			ultraTabPageControl2 = new UltraTabPageControl();
			ultraTabPageControl3 = new UltraTabPageControl();
			ultraPanel1 = new Panel();
            profilePreviewCrtl1 = new ProfilePreviewCrtl();
			numericEditor3 = new NumericEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			ultraTabControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			ultraTabSharedControlsPage2 = new UltraTabSharedControlsPage();
			ultraTabPageControl8 = new UltraTabPageControl();
			ultraTabPageControl9 = new UltraTabPageControl();
			ultraTabPageControl10 = new UltraTabPageControl();
			groupBox1 = new GroupBox();
			numericEditor4 = new NumericEditor();
			numericEditor5 = new NumericEditor();
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			ultraTabPageControl11 = new UltraTabPageControl();
			ultraCheckEditor3 = new UltraCheckEditor();
			ultraLabel10 = new UltraLabel();
			ultraLabel11 = new UltraLabel();
			numericEditor6 = new NumericEditor();
			numericEditor7 = new NumericEditor();
			ultraLabel12 = new UltraLabel();
			numericEditor8 = new NumericEditor();
			numericEditor9 = new NumericEditor();
			numericEditor10 = new NumericEditor();
			ultraTabPageControl12 = new UltraTabPageControl();
			ultraCheckEditor4 = new UltraCheckEditor();
			imageComboBox2 = new ImageComboBox();
			ultraLabel13 = new UltraLabel();
			// Suspends layout on each container and starts initialisation on each Infragistics
			// editor, so the property assignments below apply as one batch.
			ultraTabPageControl1.SuspendLayout();
			((ISupportInitialize)(numRoofDistance)).BeginInit();
			((ISupportInitialize)(chkWithBattens)).BeginInit();
			ultraTabPageControl7.SuspendLayout();
			((ISupportInitialize)(numRidgeLathDistance)).BeginInit();
			((ISupportInitialize)(numOffset)).BeginInit();
			ultraTabPageControl5.SuspendLayout();
			((ISupportInitialize)(chkIsProjectionAbout)).BeginInit();
			((ISupportInitialize)(numEavesHeight)).BeginInit();
			((ISupportInitialize)(numProjection)).BeginInit();
			((ISupportInitialize)(numLastLathDistance)).BeginInit();
			((ISupportInitialize)(numNumBricks)).BeginInit();
			((ISupportInitialize)(numFirstLathDistance)).BeginInit();
			((ISupportInitialize)(numLathDistance)).BeginInit();
			ultraTabPageControl6.SuspendLayout();
			groupBox2.SuspendLayout();
			((ISupportInitialize)(optFirstLathLocation)).BeginInit();
			((ISupportInitialize)(numEavesboardRoofDistance)).BeginInit();
			((ISupportInitialize)(numEavesBoardTopMeasure)).BeginInit();
			((ISupportInitialize)(numEavesbordHeight)).BeginInit();
			((ISupportInitialize)(numEavesboardWidth)).BeginInit();
			((ISupportInitialize)(chkEavesBoardWith)).BeginInit();
			ultraTabPageControl4.SuspendLayout();
			grpDimensions.SuspendLayout();
			((ISupportInitialize)(numLathHeight)).BeginInit();
			((ISupportInitialize)(numLathWidth)).BeginInit();
			((ISupportInitialize)(tabCommon)).BeginInit();
			tabCommon.SuspendLayout();
			ultraPanel1.SuspendLayout();
			((ISupportInitialize)(numericEditor3)).BeginInit();
			((ISupportInitialize)(ultraTabControl1)).BeginInit();
			ultraTabControl1.SuspendLayout();
			ultraTabPageControl10.SuspendLayout();
			groupBox1.SuspendLayout();
			((ISupportInitialize)(numericEditor4)).BeginInit();
			((ISupportInitialize)(numericEditor5)).BeginInit();
			ultraTabPageControl11.SuspendLayout();
			((ISupportInitialize)(ultraCheckEditor3)).BeginInit();
			((ISupportInitialize)(numericEditor6)).BeginInit();
			((ISupportInitialize)(numericEditor7)).BeginInit();
			((ISupportInitialize)(numericEditor8)).BeginInit();
			((ISupportInitialize)(numericEditor9)).BeginInit();
			((ISupportInitialize)(numericEditor10)).BeginInit();
			ultraTabPageControl12.SuspendLayout();
			((ISupportInitialize)(ultraCheckEditor4)).BeginInit();
			SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.numRoofDistance);
			this.ultraTabPageControl1.Controls.Add(this.lbOffsetZ);
			this.ultraTabPageControl1.Controls.Add(this.chkWithBattens);
			resources.ApplyResources(this.ultraTabPageControl1, "ultraTabPageControl1");
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			// 
			// numRoofDistance
			// 
            this.numRoofDistance.BackColor = Color.Transparent;
            this.numRoofDistance.LabelWidth = 24;
			resources.ApplyResources(this.numRoofDistance, "numRoofDistance");
            // The length editors here accept values from -1000 to 1000. Their handlers compare
            // against the model with a 0.0001 tolerance.
            this.numRoofDistance.MaxValue = 1000;
            this.numRoofDistance.MinValue = -1000;
			this.numRoofDistance.Name = "numRoofDistance";
            this.numRoofDistance.ValueType = NumericValueType.Length;
            // Roof distance commits on every value change. Its Enter handler draws its measure,
            // and its Leave handler is empty.
            this.numRoofDistance.ValueChanged += new System.EventHandler(this.numRoofDistance_ValueChanged);
            this.numRoofDistance.Enter += new System.EventHandler(this.numRoofDistance_Enter);
            this.numRoofDistance.Leave += new System.EventHandler(this.numRoofDistance_Leave);
			// 
			// lbOffsetZ
			// 
			resources.ApplyResources(this.lbOffsetZ, "lbOffsetZ");
			this.lbOffsetZ.Name = "lbOffsetZ";
			// 
			// chkWithBattens
			// 
			this.chkWithBattens.BackColor = Color.Transparent;
			this.chkWithBattens.BackColorInternal = Color.Transparent;
			resources.ApplyResources(this.chkWithBattens, "chkWithBattens");
			this.chkWithBattens.Name = "chkWithBattens";
			this.chkWithBattens.CheckedChanged += new System.EventHandler(this.chkWithBattens_CheckedChanged);
			// 
			// ultraTabPageControl7
			// 
			this.ultraTabPageControl7.Controls.Add(this.ultraLabel6);
			this.ultraTabPageControl7.Controls.Add(this.ultraLabel7);
			this.ultraTabPageControl7.Controls.Add(this.numRidgeLathDistance);
			this.ultraTabPageControl7.Controls.Add(this.numOffset);
			resources.ApplyResources(this.ultraTabPageControl7, "ultraTabPageControl7");
			this.ultraTabPageControl7.Name = "ultraTabPageControl7";
			// 
			// ultraLabel6
			// 
			resources.ApplyResources(this.ultraLabel6, "ultraLabel6");
			this.ultraLabel6.Name = "ultraLabel6";
			// 
			// ultraLabel7
			// 
			resources.ApplyResources(this.ultraLabel7, "ultraLabel7");
			this.ultraLabel7.Name = "ultraLabel7";
			// 
			// numRidgeLathDistance
			// 
            this.numRidgeLathDistance.BackColor = Color.Transparent;
            this.numRidgeLathDistance.LabelWidth = 24;
			resources.ApplyResources(this.numRidgeLathDistance, "numRidgeLathDistance");
            this.numRidgeLathDistance.MaxValue = 1000;
            this.numRidgeLathDistance.MinValue = -1000;
			this.numRidgeLathDistance.Name = "numRidgeLathDistance";
            this.numRidgeLathDistance.ValueType = NumericValueType.Length;
            this.numRidgeLathDistance.ValueChanged += new System.EventHandler(this.numRidgeLathDistance_ValueChanged);
            this.numRidgeLathDistance.Enter += new System.EventHandler(this.numRidgeLathDistance_Enter);
            this.numRidgeLathDistance.Leave += new System.EventHandler(this.numRidgeLathDistance_Leave);
			// 
			// numOffset
			// 
            this.numOffset.BackColor = Color.Transparent;
            this.numOffset.LabelWidth = 24;
			resources.ApplyResources(this.numOffset, "numOffset");
            this.numOffset.MaxValue = 1000;
            this.numOffset.MinValue = -1000;
			this.numOffset.Name = "numOffset";
            this.numOffset.ValueType = NumericValueType.Length;
            this.numOffset.ValueChanged += new System.EventHandler(this.numOffset_ValueChanged);
            this.numOffset.Enter += new System.EventHandler(this.numOffset_Enter);
            this.numOffset.Leave += new System.EventHandler(this.numOffset_Leave);
			// 
			// ultraTabPageControl5
			// 
			this.ultraTabPageControl5.Controls.Add(this.chkIsProjectionAbout);
			this.ultraTabPageControl5.Controls.Add(this.lbConnectionDist);
			this.ultraTabPageControl5.Controls.Add(this.lbCoupleLeng);
			this.ultraTabPageControl5.Controls.Add(this.numEavesHeight);
			this.ultraTabPageControl5.Controls.Add(this.numProjection);
			this.ultraTabPageControl5.Controls.Add(this.numLastLathDistance);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel3);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel5);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel2);
			this.ultraTabPageControl5.Controls.Add(this.ultraLabel1);
			this.ultraTabPageControl5.Controls.Add(this.numNumBricks);
			this.ultraTabPageControl5.Controls.Add(this.numFirstLathDistance);
			this.ultraTabPageControl5.Controls.Add(this.numLathDistance);
			resources.ApplyResources(this.ultraTabPageControl5, "ultraTabPageControl5");
			this.ultraTabPageControl5.Name = "ultraTabPageControl5";
            this.ultraTabPageControl5.Paint += new PaintEventHandler(ultraTabPageControl5_Paint);
			// 
			// chkIsProjectionAbout
			// 
			this.chkIsProjectionAbout.BackColor = Color.Transparent;
			this.chkIsProjectionAbout.BackColorInternal = Color.Transparent;
			resources.ApplyResources(this.chkIsProjectionAbout, "chkIsProjectionAbout");
			this.chkIsProjectionAbout.Name = "chkIsProjectionAbout";
			this.chkIsProjectionAbout.CheckedChanged += new System.EventHandler(this.chkIsProjectionAbout_CheckedChanged);
			// 
			// lbConnectionDist
			// 
			resources.ApplyResources(this.lbConnectionDist, "lbConnectionDist");
			this.lbConnectionDist.Name = "lbConnectionDist";
			// 
			// lbCoupleLeng
			// 
			resources.ApplyResources(this.lbCoupleLeng, "lbCoupleLeng");
			this.lbCoupleLeng.Name = "lbCoupleLeng";
			// 
			// numEavesHeight
			// 
            this.numEavesHeight.BackColor = Color.Transparent;
            // Eaves height and projection are display-only, with no handlers. UpdateDialogData
            // fills them from the crease.
            this.numEavesHeight.Editable = false;
            this.numEavesHeight.LabelWidth = 24;
			resources.ApplyResources(this.numEavesHeight, "numEavesHeight");
            this.numEavesHeight.MaxValue = 1000;
            this.numEavesHeight.MinValue = -1000;
			this.numEavesHeight.Name = "numEavesHeight";
            this.numEavesHeight.ValueType = NumericValueType.Length;
			// 
			// numProjection
			// 
            this.numProjection.BackColor = Color.Transparent;
            this.numProjection.Editable = false;
            this.numProjection.LabelWidth = 24;
			resources.ApplyResources(this.numProjection, "numProjection");
            this.numProjection.MaxValue = 1000;
            this.numProjection.MinValue = -1000;
			this.numProjection.Name = "numProjection";
            this.numProjection.ValueType = NumericValueType.Length;
            // 
            // numLastLathDistance
            // 
            this.numLastLathDistance.BackColor = Color.Transparent;
            this.numLastLathDistance.LabelWidth = 24;
            resources.ApplyResources(this.numLastLathDistance, "numLastLathDistance");
            this.numLastLathDistance.MaxValue = 1000;
            // No MinValue is set here for the last lath distance, the row count, the first lath
            // distance and the lath distance, unlike the fields with -1000 to 1000.
            this.numLastLathDistance.Name = "numLastLathDistance";
            this.numLastLathDistance.ValueType = NumericValueType.Length;
            this.numLastLathDistance.ValueChanged += new System.EventHandler(this.numLastLathDistance_ValueChanged);
            this.numLastLathDistance.Enter += new System.EventHandler(this.numLastLathDistance_Enter);
            this.numLastLathDistance.Leave += new System.EventHandler(this.numLastLathDistance_Leave);
			// 
			// ultraLabel3
			// 
			resources.ApplyResources(this.ultraLabel3, "ultraLabel3");
			this.ultraLabel3.Name = "ultraLabel3";
			// 
			// ultraLabel5
			// 
			resources.ApplyResources(this.ultraLabel5, "ultraLabel5");
			this.ultraLabel5.Name = "ultraLabel5";
			// 
			// ultraLabel2
			// 
			resources.ApplyResources(this.ultraLabel2, "ultraLabel2");
			this.ultraLabel2.Name = "ultraLabel2";
			// 
			// ultraLabel1
			// 
			resources.ApplyResources(this.ultraLabel1, "ultraLabel1");
			this.ultraLabel1.Name = "ultraLabel1";
			// 
			// numNumBricks
			// 
            this.numNumBricks.BackColor = Color.Transparent;
            // The row count is shown without decimals and has no ValueType. Its value is the
            // stored NumBricks plus 2.
            this.numNumBricks.DecimalPlaces = 0;
            this.numNumBricks.LabelWidth = 24;
			resources.ApplyResources(this.numNumBricks, "numNumBricks");
            this.numNumBricks.MaxValue = 1000;
			this.numNumBricks.Name = "numNumBricks";
            this.numNumBricks.Enter += new System.EventHandler(this.numNumBricks_Enter);
            this.numNumBricks.Leave += new System.EventHandler(this.numNumBricks_Leave);
			// 
			// numFirstLathDistance
			// 
            this.numFirstLathDistance.BackColor = Color.Transparent;
            this.numFirstLathDistance.LabelWidth = 24;
			resources.ApplyResources(this.numFirstLathDistance, "numFirstLathDistance");
            this.numFirstLathDistance.MaxValue = 1000;
            this.numFirstLathDistance.Name = "numFirstLathDistance";
            this.numFirstLathDistance.ValueType = NumericValueType.Length;
            this.numFirstLathDistance.ValueChanged += new System.EventHandler(this.numFirstLathDistance_ValueChanged);
            this.numFirstLathDistance.Enter += new System.EventHandler(this.numFirstLathDistance_Enter);
            this.numFirstLathDistance.Leave += new System.EventHandler(this.numFirstLathDistance_Leave);
			// 
			// numLathDistance
			// 
			this.numLathDistance.BackColor = Color.Transparent;
            this.numLathDistance.LabelWidth = 24;
			resources.ApplyResources(this.numLathDistance, "numLathDistance");
            this.numLathDistance.MaxValue = 1000;
            this.numLathDistance.Name = "numLathDistance";
            this.numLathDistance.ValueType = NumericValueType.Length;
            this.numLathDistance.ValueChanged += new System.EventHandler(this.numLathDistance_ValueChanged);
            this.numLathDistance.Enter += new System.EventHandler(this.numLathDistance_Enter);
            this.numLathDistance.Leave += new System.EventHandler(this.numLathDistance_Leave);
			// 
			// ultraTabPageControl6
			// 
			this.ultraTabPageControl6.Controls.Add(this.groupBox2);
			this.ultraTabPageControl6.Controls.Add(this.ultraLabel17);
			this.ultraTabPageControl6.Controls.Add(this.numEavesboardRoofDistance);
			this.ultraTabPageControl6.Controls.Add(this.ultraLabel16);
			this.ultraTabPageControl6.Controls.Add(this.numEavesBoardTopMeasure);
			this.ultraTabPageControl6.Controls.Add(this.ultraLabel15);
			this.ultraTabPageControl6.Controls.Add(this.numEavesbordHeight);
			this.ultraTabPageControl6.Controls.Add(this.ultraLabel14);
			this.ultraTabPageControl6.Controls.Add(this.numEavesboardWidth);
			this.ultraTabPageControl6.Controls.Add(this.chkEavesBoardWith);
			resources.ApplyResources(this.ultraTabPageControl6, "ultraTabPageControl6");
			this.ultraTabPageControl6.Name = "ultraTabPageControl6";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.optFirstLathLocation);
			this.groupBox2.Controls.Add(this.cboEavesType);
			this.groupBox2.Controls.Add(this.chkBoxEavesType);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// optFirstLathLocation
			// 
			this.optFirstLathLocation.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			valueListItem1.DataValue = "Default Item";
			resources.ApplyResources(valueListItem1, "valueListItem1");
			valueListItem1.ForceApplyResources = "";
			valueListItem2.DataValue = "ValueListItem1";
			resources.ApplyResources(valueListItem2, "valueListItem2");
			valueListItem2.ForceApplyResources = "";
			// Two items. UpdateDialogData maps index 0 to LOC_INTERNAL and index 1 to LOC_EXTERNAL
			// by position, not by DataValue.
			this.optFirstLathLocation.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
			this.optFirstLathLocation.ItemSpacingHorizontal = 60;
			resources.ApplyResources(this.optFirstLathLocation, "optFirstLathLocation");
			this.optFirstLathLocation.Name = "optFirstLathLocation";
			this.optFirstLathLocation.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
			// 
			// cboEavesType
			// 
			this.cboEavesType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.cboEavesType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboEavesType, "cboEavesType");
			this.cboEavesType.Name = "cboEavesType";
			this.cboEavesType.SelectedIndexChanged += new System.EventHandler(this.cboEavesType_SelectedIndexChanged);
			// 
			// chkBoxEavesType
			// 
			resources.ApplyResources(this.chkBoxEavesType, "chkBoxEavesType");
			this.chkBoxEavesType.Name = "chkBoxEavesType";
			// 
			// ultraLabel17
			// 
			resources.ApplyResources(this.ultraLabel17, "ultraLabel17");
			this.ultraLabel17.Name = "ultraLabel17";
			// 
			// numEavesboardRoofDistance
			// 
			this.numEavesboardRoofDistance.BackColor = Color.Transparent;
            this.numEavesboardRoofDistance.LabelWidth = 24;
			resources.ApplyResources(this.numEavesboardRoofDistance, "numEavesboardRoofDistance");
			this.numEavesboardRoofDistance.Name = "numEavesboardRoofDistance";
            this.numEavesboardRoofDistance.ValueType = NumericValueType.Length;
            // All four eaves-board measures share numEavesboardWidth_ValueChanged, and each has
            // its own Enter handler for its measure.
            this.numEavesboardRoofDistance.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numEavesboardRoofDistance.Enter += new System.EventHandler(this.numEavesboardRoofDistance_Enter);
            this.numEavesboardRoofDistance.Leave += new System.EventHandler(this.numEavesboardRoofDistance_Leave);
			// 
			// ultraLabel16
			// 
			resources.ApplyResources(this.ultraLabel16, "ultraLabel16");
			this.ultraLabel16.Name = "ultraLabel16";
			// 
			// numEavesBoardTopMeasure
			// 
			this.numEavesBoardTopMeasure.BackColor = Color.Transparent;
            this.numEavesBoardTopMeasure.LabelWidth = 24;
			resources.ApplyResources(this.numEavesBoardTopMeasure, "numEavesBoardTopMeasure");
			this.numEavesBoardTopMeasure.Name = "numEavesBoardTopMeasure";
            this.numEavesBoardTopMeasure.ValueType = NumericValueType.Length;
            this.numEavesBoardTopMeasure.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numEavesBoardTopMeasure.Enter += new System.EventHandler(this.numEavesBoardTopMeasure_Enter);
            this.numEavesBoardTopMeasure.Leave += new System.EventHandler(this.numEavesBoardTopMeasure_Leave);
			// 
			// ultraLabel15
			// 
			resources.ApplyResources(this.ultraLabel15, "ultraLabel15");
			this.ultraLabel15.Name = "ultraLabel15";
			// 
			// numEavesbordHeight
			// 
			this.numEavesbordHeight.BackColor = Color.Transparent;
            this.numEavesbordHeight.LabelWidth = 24;
			resources.ApplyResources(this.numEavesbordHeight, "numEavesbordHeight");
			this.numEavesbordHeight.Name = "numEavesbordHeight";
            this.numEavesbordHeight.ValueType = NumericValueType.Length;
            this.numEavesbordHeight.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numEavesbordHeight.Enter += new System.EventHandler(this.numEavesbordHeight_Enter);
            this.numEavesbordHeight.Leave += new System.EventHandler(this.numEavesbordHeight_Leave);
			// 
			// ultraLabel14
			// 
			resources.ApplyResources(this.ultraLabel14, "ultraLabel14");
			this.ultraLabel14.Name = "ultraLabel14";
			// 
			// numEavesboardWidth
			// 
			this.numEavesboardWidth.BackColor = Color.Transparent;
            this.numEavesboardWidth.LabelWidth = 24;
			resources.ApplyResources(this.numEavesboardWidth, "numEavesboardWidth");
			this.numEavesboardWidth.Name = "numEavesboardWidth";
            this.numEavesboardWidth.ValueType = NumericValueType.Length;
            this.numEavesboardWidth.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numEavesboardWidth.Enter += new System.EventHandler(this.numEavesboardWidth_Enter);
            this.numEavesboardWidth.Leave += new System.EventHandler(this.numEavesboardWidth_Leave);
			// 
			// chkEavesBoardWith
			// 
			this.chkEavesBoardWith.BackColor = Color.Transparent;
			this.chkEavesBoardWith.BackColorInternal = Color.Transparent;
			resources.ApplyResources(this.chkEavesBoardWith, "chkEavesBoardWith");
			this.chkEavesBoardWith.Name = "chkEavesBoardWith";
			// Toggling the board goes through the eaves-type handler, so the refill updates which
			// board fields can be edited.
			this.chkEavesBoardWith.CheckedChanged += new System.EventHandler(this.cboEavesType_SelectedIndexChanged);
			// 
			// ultraTabPageControl4
			// 
			this.ultraTabPageControl4.Controls.Add(this.grpDimensions);
			resources.ApplyResources(this.ultraTabPageControl4, "ultraTabPageControl4");
			this.ultraTabPageControl4.Name = "ultraTabPageControl4";
			// 
			// grpDimensions
			// 
			this.grpDimensions.Controls.Add(this.numLathHeight);
			this.grpDimensions.Controls.Add(this.numLathWidth);
			this.grpDimensions.Controls.Add(this.lblHeight);
			this.grpDimensions.Controls.Add(this.lblWidth);
			resources.ApplyResources(this.grpDimensions, "grpDimensions");
			this.grpDimensions.Name = "grpDimensions";
			this.grpDimensions.TabStop = false;
			// 
			// numLathHeight
			// 
			this.numLathHeight.BackColor = Color.Transparent;
            this.numLathHeight.LabelWidth = 24;
			resources.ApplyResources(this.numLathHeight, "numLathHeight");
			this.numLathHeight.Name = "numLathHeight";
            this.numLathHeight.ValueType = NumericValueType.Length;
            this.numLathHeight.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numLathHeight.Enter += new System.EventHandler(this.m_numLathHeight_Enter);
            this.numLathHeight.Leave += new System.EventHandler(this.m_numLathHeight_Leave);
			// 
			// numLathWidth
			// 
			this.numLathWidth.BackColor = Color.Transparent;
            this.numLathWidth.LabelWidth = 24;
			resources.ApplyResources(this.numLathWidth, "numLathWidth");
			this.numLathWidth.Name = "numLathWidth";
            this.numLathWidth.ValueType = NumericValueType.Length;
            this.numLathWidth.ValueChanged += new System.EventHandler(this.numEavesboardWidth_ValueChanged);
            this.numLathWidth.Enter += new System.EventHandler(this.m_numLathWitdh_Enter);
            this.numLathWidth.Leave += new System.EventHandler(this.m_numLathWitdh_Leave);
			// 
			// lblHeight
			// 
			resources.ApplyResources(this.lblHeight, "lblHeight");
			this.lblHeight.Name = "lblHeight";
			// 
			// lblWidth
			// 
			resources.ApplyResources(this.lblWidth, "lblWidth");
			this.lblWidth.Name = "lblWidth";
			// 
			// tabCommon
			// 
			resources.ApplyResources(this.tabCommon, "tabCommon");
			this.tabCommon.Controls.Add(this.ultraTabSharedControlsPage1);
			this.tabCommon.Controls.Add(this.ultraTabPageControl2);
			this.tabCommon.Controls.Add(this.ultraTabPageControl3);
			this.tabCommon.Controls.Add(this.ultraTabPageControl4);
			this.tabCommon.Controls.Add(this.ultraTabPageControl5);
			this.tabCommon.Controls.Add(this.ultraTabPageControl6);
			this.tabCommon.Controls.Add(this.ultraTabPageControl1);
			this.tabCommon.Controls.Add(this.ultraTabPageControl7);
			this.tabCommon.Name = "tabCommon";
			this.tabCommon.SharedControlsPage = this.ultraTabSharedControlsPage1;
			tab1.TabPage = this.ultraTabPageControl1;
			resources.ApplyResources(tab1, "ultraTab1");
			tab1.ForceApplyResources = "";
			tab2.TabPage = this.ultraTabPageControl7;
			resources.ApplyResources(tab2, "ultraTab2");
			tab2.ForceApplyResources = "";
			tab3.TabPage = this.ultraTabPageControl5;
			resources.ApplyResources(tab3, "ultraTab3");
			tab3.ForceApplyResources = "";
			tab4.TabPage = this.ultraTabPageControl6;
			resources.ApplyResources(tab4, "ultraTab4");
			tab4.ForceApplyResources = "";
			tab5.TabPage = this.ultraTabPageControl4;
			resources.ApplyResources(tab5, "ultraTab5");
			tab5.ForceApplyResources = "";
			this.tabCommon.Tabs.AddRange(new UltraTab[] {
            tab1,
            tab2,
            tab3,
            tab4,
            tab5});
			this.tabCommon.ViewStyle = ViewStyle.Office2007;
			// 
			// ultraTabSharedControlsPage1
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage1, "ultraTabSharedControlsPage1");
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			// 
			// ultraTabPageControl2
			// 
			resources.ApplyResources(this.ultraTabPageControl2, "ultraTabPageControl2");
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			// 
			// ultraTabPageControl3
			// 
			resources.ApplyResources(this.ultraTabPageControl3, "ultraTabPageControl3");
			this.ultraTabPageControl3.Name = "ultraTabPageControl3";
			// 
			// ultraPanel1
			// 
			this.ultraPanel1.Controls.Add(this.profilePreviewCrtl1);
			this.ultraPanel1.Controls.Add(this.tabCommon);
			resources.ApplyResources(this.ultraPanel1, "ultraPanel1");
			this.ultraPanel1.Name = "ultraPanel1";
			// 
			// profilePreviewCrtl1
			// 
			resources.ApplyResources(this.profilePreviewCrtl1, "profilePreviewCrtl1");
			this.profilePreviewCrtl1.BackColor = Color.White;
			this.profilePreviewCrtl1.ForeColor = Color.Black;
			this.profilePreviewCrtl1.Name = "profilePreviewCrtl1";
			// 
			// numericEditor3
			// 
			this.numericEditor3.BackColor = Color.Transparent;
			this.numericEditor3.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor3, "numericEditor3");
			this.numericEditor3.Name = "numericEditor3";
			this.numericEditor3.ValueType = NumericValueType.Length;
			// 
			// ultraLabel4
			// 
			resources.ApplyResources(this.ultraLabel4, "ultraLabel4");
			this.ultraLabel4.Name = "ultraLabel4";
			// 
			// ultraLabel8
			// 
			resources.ApplyResources(this.ultraLabel8, "ultraLabel8");
			this.ultraLabel8.Name = "ultraLabel8";
			// 
			// ultraLabel9
			// 
			resources.ApplyResources(this.ultraLabel9, "ultraLabel9");
			this.ultraLabel9.Name = "ultraLabel9";
			// 
			// ultraTabControl1
			// 
			resources.ApplyResources(this.ultraTabControl1, "ultraTabControl1");
			this.ultraTabControl1.Controls.Add(this.ultraTabSharedControlsPage2);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl8);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl9);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl10);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl11);
			this.ultraTabControl1.Controls.Add(this.ultraTabPageControl12);
			this.ultraTabControl1.Name = "ultraTabControl1";
			this.ultraTabControl1.SharedControlsPage = this.ultraTabSharedControlsPage2;
			// 
			// ultraTabSharedControlsPage2
			// 
			resources.ApplyResources(this.ultraTabSharedControlsPage2, "ultraTabSharedControlsPage2");
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			// 
			// ultraTabPageControl8
			// 
			resources.ApplyResources(this.ultraTabPageControl8, "ultraTabPageControl8");
			this.ultraTabPageControl8.Name = "ultraTabPageControl8";
			// 
			// ultraTabPageControl9
			// 
			resources.ApplyResources(this.ultraTabPageControl9, "ultraTabPageControl9");
			this.ultraTabPageControl9.Name = "ultraTabPageControl9";
			// 
			// ultraTabPageControl10
			// 
			this.ultraTabPageControl10.Controls.Add(this.groupBox1);
			resources.ApplyResources(this.ultraTabPageControl10, "ultraTabPageControl10");
			this.ultraTabPageControl10.Name = "ultraTabPageControl10";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.numericEditor4);
			this.groupBox1.Controls.Add(this.numericEditor5);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// numericEditor4
			// 
			this.numericEditor4.BackColor = Color.Transparent;
			this.numericEditor4.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor4, "numericEditor4");
			this.numericEditor4.Name = "numericEditor4";
			this.numericEditor4.ValueType = NumericValueType.Length;
			// 
			// numericEditor5
			// 
			this.numericEditor5.BackColor = Color.Transparent;
			this.numericEditor5.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor5, "numericEditor5");
			this.numericEditor5.Name = "numericEditor5";
			this.numericEditor5.ValueType = NumericValueType.Length;
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// ultraTabPageControl11
			// 
			this.ultraTabPageControl11.Controls.Add(this.ultraCheckEditor3);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel10);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel11);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor6);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor7);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor3);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel4);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel8);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel12);
			this.ultraTabPageControl11.Controls.Add(this.ultraLabel9);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor8);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor9);
			this.ultraTabPageControl11.Controls.Add(this.numericEditor10);
			resources.ApplyResources(this.ultraTabPageControl11, "ultraTabPageControl11");
			this.ultraTabPageControl11.Name = "ultraTabPageControl11";
			// 
			// ultraCheckEditor3
			// 
			this.ultraCheckEditor3.BackColor = Color.Transparent;
			this.ultraCheckEditor3.BackColorInternal = Color.Transparent;
			resources.ApplyResources(this.ultraCheckEditor3, "ultraCheckEditor3");
			this.ultraCheckEditor3.Name = "ultraCheckEditor3";
			// 
			// ultraLabel10
			// 
			resources.ApplyResources(this.ultraLabel10, "ultraLabel10");
			this.ultraLabel10.Name = "ultraLabel10";
			// 
			// ultraLabel11
			// 
			resources.ApplyResources(this.ultraLabel11, "ultraLabel11");
			this.ultraLabel11.Name = "ultraLabel11";
			// 
			// numericEditor6
			// 
			this.numericEditor6.BackColor = Color.Transparent;
			this.numericEditor6.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor6, "numericEditor6");
			this.numericEditor6.Name = "numericEditor6";
			this.numericEditor6.ValueType = NumericValueType.Length;
			// 
			// numericEditor7
			// 
			this.numericEditor7.BackColor = Color.Transparent;
			this.numericEditor7.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor7, "numericEditor7");
			this.numericEditor7.Name = "numericEditor7";
			this.numericEditor7.ValueType = NumericValueType.Length;
			// 
			// ultraLabel12
			// 
			resources.ApplyResources(this.ultraLabel12, "ultraLabel12");
			this.ultraLabel12.Name = "ultraLabel12";
			// 
			// numericEditor8
			// 
			this.numericEditor8.BackColor = Color.Transparent;
			this.numericEditor8.DecimalPlaces = 0;
			this.numericEditor8.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor8, "numericEditor8");
			this.numericEditor8.Name = "numericEditor8";
			// 
			// numericEditor9
			// 
			this.numericEditor9.BackColor = Color.Transparent;
			this.numericEditor9.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor9, "numericEditor9");
			this.numericEditor9.Name = "numericEditor9";
			this.numericEditor9.ValueType = NumericValueType.Length;
			// 
			// numericEditor10
			// 
			this.numericEditor10.BackColor = Color.Transparent;
			this.numericEditor10.LabelWidth = 24;
			resources.ApplyResources(this.numericEditor10, "numericEditor10");
			this.numericEditor10.Name = "numericEditor10";
			this.numericEditor10.ValueType = NumericValueType.Length;
			// 
			// ultraTabPageControl12
			// 
			this.ultraTabPageControl12.Controls.Add(this.ultraCheckEditor4);
			this.ultraTabPageControl12.Controls.Add(this.imageComboBox2);
			this.ultraTabPageControl12.Controls.Add(this.ultraLabel13);
			resources.ApplyResources(this.ultraTabPageControl12, "ultraTabPageControl12");
			this.ultraTabPageControl12.Name = "ultraTabPageControl12";
			// 
			// ultraCheckEditor4
			// 
			this.ultraCheckEditor4.BackColor = Color.Transparent;
			this.ultraCheckEditor4.BackColorInternal = Color.Transparent;
			resources.ApplyResources(this.ultraCheckEditor4, "ultraCheckEditor4");
			this.ultraCheckEditor4.Name = "ultraCheckEditor4";
			// 
			// imageComboBox2
			// 
			this.imageComboBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.imageComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.imageComboBox2, "imageComboBox2");
			this.imageComboBox2.Name = "imageComboBox2";
			// 
			// ultraLabel13
			// 
			resources.ApplyResources(this.ultraLabel13, "ultraLabel13");
			this.ultraLabel13.Name = "ultraLabel13";
			// 
			// RoofBattensForm
			// 
			this.AllowDrop = true;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.ultraPanel1);
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = true;
			this.MinimizeBox = true;
			this.Name = "RoofBattensForm";
			this.ShowIcon = false;
			this.Load += new System.EventHandler(this.RoofBattensForm_Load);
			this.ResizeEnd += new System.EventHandler(this.RoofBattensForm_ResizeEnd);
			this.ClientSizeChanged += new System.EventHandler(this.RoofBattensForm_ClientSizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.RoofBattensForm_Paint);
			// Index 0 puts ultraPanel1 at the front of the form's z-order, ahead of its other
			// children.
			this.Controls.SetChildIndex(this.ultraPanel1, 0);
			// Initialisation ends and layout resumes for each container, grouped as they were
			// started. ResumeLayout(false) skips an immediate layout, and PerformLayout then lays
			// out that page once.
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ultraTabPageControl1.PerformLayout();
			((ISupportInitialize)(this.numRoofDistance)).EndInit();
			((ISupportInitialize)(this.chkWithBattens)).EndInit();
			this.ultraTabPageControl7.ResumeLayout(false);
			this.ultraTabPageControl7.PerformLayout();
			((ISupportInitialize)(this.numRidgeLathDistance)).EndInit();
			((ISupportInitialize)(this.numOffset)).EndInit();
			this.ultraTabPageControl5.ResumeLayout(false);
			this.ultraTabPageControl5.PerformLayout();
			((ISupportInitialize)(this.chkIsProjectionAbout)).EndInit();
			((ISupportInitialize)(this.numEavesHeight)).EndInit();
			((ISupportInitialize)(this.numProjection)).EndInit();
			((ISupportInitialize)(this.numLastLathDistance)).EndInit();
			((ISupportInitialize)(this.numNumBricks)).EndInit();
			((ISupportInitialize)(this.numFirstLathDistance)).EndInit();
			((ISupportInitialize)(this.numLathDistance)).EndInit();
			this.ultraTabPageControl6.ResumeLayout(false);
			this.ultraTabPageControl6.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((ISupportInitialize)(this.optFirstLathLocation)).EndInit();
			((ISupportInitialize)(this.numEavesboardRoofDistance)).EndInit();
			((ISupportInitialize)(this.numEavesBoardTopMeasure)).EndInit();
			((ISupportInitialize)(this.numEavesbordHeight)).EndInit();
			((ISupportInitialize)(this.numEavesboardWidth)).EndInit();
			((ISupportInitialize)(this.chkEavesBoardWith)).EndInit();
			this.ultraTabPageControl4.ResumeLayout(false);
			this.grpDimensions.ResumeLayout(false);
			this.grpDimensions.PerformLayout();
			((ISupportInitialize)(this.numLathHeight)).EndInit();
			((ISupportInitialize)(this.numLathWidth)).EndInit();
			((ISupportInitialize)(this.tabCommon)).EndInit();
			this.tabCommon.ResumeLayout(false);
			this.ultraPanel1.ResumeLayout(false);
			((ISupportInitialize)(this.numericEditor3)).EndInit();
			((ISupportInitialize)(this.ultraTabControl1)).EndInit();
			this.ultraTabControl1.ResumeLayout(false);
			this.ultraTabPageControl10.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this.numericEditor4)).EndInit();
			((ISupportInitialize)(this.numericEditor5)).EndInit();
			this.ultraTabPageControl11.ResumeLayout(false);
			this.ultraTabPageControl11.PerformLayout();
			((ISupportInitialize)(this.ultraCheckEditor3)).EndInit();
			((ISupportInitialize)(this.numericEditor6)).EndInit();
			((ISupportInitialize)(this.numericEditor7)).EndInit();
			((ISupportInitialize)(this.numericEditor8)).EndInit();
			((ISupportInitialize)(this.numericEditor9)).EndInit();
			((ISupportInitialize)(this.numericEditor10)).EndInit();
			this.ultraTabPageControl12.ResumeLayout(false);
			this.ultraTabPageControl12.PerformLayout();
			((ISupportInitialize)(this.ultraCheckEditor4)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Disposes the components container when it is set, then the base form. The cloned section
		/// stays reachable through ChangedProfil.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

        #region AutogeneratedLayout
        
		// Required designer variable.
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Preview host. Its PreviewCrtl receives the measures and dotted guides, and CreateDrawing
        /// rebuilds the drawing after each committed edit.
        /// </summary>
        private ProfilePreviewCrtl profilePreviewCrtl1;
        private UltraTabControl tabCommon;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl2;
        private UltraTabPageControl ultraTabPageControl3;
        private UltraTabPageControl ultraTabPageControl5;
        private UltraTabPageControl ultraTabPageControl6;
        private GroupBox grpDimensions;
        private NumericEditor numLathHeight;
        private NumericEditor numLathWidth;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.Label lblWidth;
		private UltraTabPageControl ultraTabPageControl4;
        private NumericEditor numEavesboardRoofDistance;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private NumericEditor numEavesBoardTopMeasure;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private NumericEditor numEavesbordHeight;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private NumericEditor numEavesboardWidth;
        private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkEavesBoardWith;
		private UltraTabPageControl ultraTabPageControl1;
		private NumericEditor numRoofDistance;
		private Infragistics.Win.Misc.UltraLabel lbOffsetZ;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkWithBattens;
		private GroupBox groupBox2;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet optFirstLathLocation;
		private ImageComboBox cboEavesType;
		private Infragistics.Win.Misc.UltraLabel chkBoxEavesType;
		private UltraTabPageControl ultraTabPageControl7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private NumericEditor numRidgeLathDistance;
		private NumericEditor numOffset;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl ultraTabControl1;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private UltraTabPageControl ultraTabPageControl8;
		private UltraTabPageControl ultraTabPageControl9;
		private UltraTabPageControl ultraTabPageControl10;
		private GroupBox groupBox1;
		private NumericEditor numericEditor4;
		private NumericEditor numericEditor5;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private UltraTabPageControl ultraTabPageControl11;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private NumericEditor numericEditor6;
		private NumericEditor numericEditor7;
		private NumericEditor numericEditor3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private NumericEditor numericEditor8;
		private NumericEditor numericEditor9;
		private NumericEditor numericEditor10;
		private UltraTabPageControl ultraTabPageControl12;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor4;
		private ImageComboBox imageComboBox2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Panel ultraPanel1;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkIsProjectionAbout;
		private Infragistics.Win.Misc.UltraLabel lbConnectionDist;
		private Infragistics.Win.Misc.UltraLabel lbCoupleLeng;
		private NumericEditor numEavesHeight;
		private NumericEditor numProjection;
		private NumericEditor numLastLathDistance;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private NumericEditor numNumBricks;
		private NumericEditor numFirstLathDistance;
        private NumericEditor numLathDistance;
        #endregion
        #endregion
    }
}
