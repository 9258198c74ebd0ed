/*
 * A dialog page for the wind-zone data of a roof: the height h, the widths b for the 0° and 90°
 * directions, and the effective widths e derived from them. UpdateDialogData works in two
 * directions. With false it copies the property object into the controls. With true it writes the
 * controls back, recomputes the effective widths and redraws the preview. The updatingDialogData
 * flag makes any call that arrives while an update is running return None instead of touching the
 * same fields again. The Load handler builds the preview, wires the control events and binds the
 * preview to the owning element.
 */
namespace Brivelin.PlugIns.RoofConsEx.Pages
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;


    using Brivelin.CyGUI;
    using Brivelin.CyGUI.Base;
    using Brivelin.CyCore;
    using Brivelin.CyAEC;
    using Brivelin.CyAEC.Elements;
    using Brivelin.CyAEC.Elements.Roof;

    using FenviVan.MelvaTix.Elements.Roof;
    using FenviVan.MelvaTix.DortaRo.RoofWindZone;

    public partial class RoofWindZonePage : CyUserDialogPage
    {
        public RoofWindZonePage()
        {
            InitializeComponent();
        }

        #region CyUserDialogBase Member

        /// <summary>
        /// On every activation the controls are reloaded from the current data object after the
        /// base handling.
        /// </summary>
        public override void OnPageActivated(CyDialogPageContainer sender, CyPageSelectionEventArgs psea)
        {
            base.OnPageActivated(sender, psea);
            this.UpdateDialogData(false);
        }

        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            try
            {
                // Data is tested here as RoofStyleBaseProperties, not the wind-zone type used
                // elsewhere, and the guarded block runs only when materials exist.
                RoofStyleBaseProperties pBaseProp = this.Data as RoofStyleBaseProperties;
                if (pBaseProp != null && pBaseProp.Materials.Count > 0)
                {
                    updatingDialogData = true;

                    updatingDialogData = false;
                }

            }
            catch
            {
            }

            // The base initialization runs even if the block above threw, since the exception is
            // swallowed.
            base.OnInitDialogPage(sender, e);
        }

        /// <summary>
        /// Returns RefreshDialogData after loading controls and RefreshVisu after writing back. It
        /// returns None when Data is not RoofWindZoneProperties, when an update is already in
        /// progress, or after an exception.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            UpdateDialogDataResult retValue;
            CyMath.Vector2 baseAE;
            CyMath.Vector2 baseDE;

            //
            // befindet sich die Formularkomponente im Initmodus, werden die aktuellen Stildaten in das Formular eingetragen 
            // andernfalls werden die im Formular geänderten Daten im aktuellen Stil gesetzt!!!
            //

            try
            {
                //
                // ausgewähltenen Stil ermitteln
                //
                RoofWindZoneProperties pBaseProp = this.Data as RoofWindZoneProperties;
                if ( pBaseProp == null)
                {
                    return UpdateDialogDataResult.None;
                }
                if (updatingDialogData == true)
                {
                    return UpdateDialogDataResult.None;
                }
                updatingDialogData = true;

                if (updateDialogData == false)
                {
                    cbAutomatic.Checked = pBaseProp.Automatic;
                    numH.Value = pBaseProp.MaxH;
                    // The doubled height is display only, for example h = 3.5 shows 7.
                    num2xH.Value = pBaseProp.MaxH * 2.0;

                    //
                    //  Winzonen-Daten im Formular aktualisieren
                    //
                    numB0.Value = pBaseProp.Width_0;
                    numE0.Value = pBaseProp.EffectWidth_0;
                    numB9O.Value = pBaseProp.Width_90;
                    numE9O.Value = pBaseProp.EffectWidth_90;
                    retValue = UpdateDialogDataResult.RefreshDialogData;
                }
                else
                {
                    pBaseProp.Automatic = cbAutomatic.Checked;
                    pBaseProp.MaxH = numH.Value;
                    num2xH.Value = pBaseProp.MaxH * 2.0;

                    // In automatic mode the widths come from the local coordinate system. b0 is
                    // the distance from Points[0] to Points[1], and b90 is the distance from
                    // Points[1] to Points[2]. For example, points (0,0), (12,0) and (12,8) give b0
                    // = 12 and b90 = 8. If reading the points throws, the widths keep the values
                    // typed in the controls.
                    if (pBaseProp.Automatic == true)
                    {
                        try
                        {
                            baseAE = pBaseProp.LocalCoordSys.Points[1] - pBaseProp.LocalCoordSys.Points[0];
                            baseDE = pBaseProp.LocalCoordSys.Points[2] - pBaseProp.LocalCoordSys.Points[1];
                            pBaseProp.Width_0 = baseAE.Length;
                            pBaseProp.Width_90 = baseDE.Length;
                            numB0.Value = pBaseProp.Width_0;
                            numB9O.Value = pBaseProp.Width_90;
                        }
                        catch
                        {
                        }
                    }
                    //
                    // Winzonen-Daten in der Klasse aktualisieren
                    pBaseProp.Width_0 = numB0.Value;
                    pBaseProp.Width_90 = numB9O.Value;
                    
                    // Effective widths are never typed. They are always recomputed from h and b,
                    // which is why their controls stay disabled below.
                    pBaseProp.EffectWidth_0 = RoofWindZoneElement.CalcEffectWidth(pBaseProp.MaxH, pBaseProp.Width_0);
                    pBaseProp.EffectWidth_90 = RoofWindZoneElement.CalcEffectWidth(pBaseProp.MaxH, pBaseProp.Width_90);
                    
                    numE0.Value = pBaseProp.EffectWidth_0;
                    numE9O.Value = pBaseProp.EffectWidth_90;

                    // The preview is redrawn with false here, while the Load handler draws it with
                    // true.
                    this.previewCrtl.CreateDrawing(false);
                    retValue = UpdateDialogDataResult.RefreshVisu;
                }

                // The label compares b with 2h, with a tolerance of 1e-4 so that rounding cannot
                // pick the wrong branch. For example, with h = 3, b0 = 10 gives the third text and
                // b0 = 5 gives the second.
                if (Math.Abs(pBaseProp.MaxH * 2.0 - pBaseProp.Width_0) < 1e-4)
                {
                    lbCrit0.Text = "b gleich 2*h";
                }
                else if (pBaseProp.Width_0 < 2.0 * pBaseProp.MaxH)
                {
                    lbCrit0.Text = "b < 2*h  =>  e = b";
                }
                else
                {
                    lbCrit0.Text = "2*h < b  =>  e = 2*h";
                }

                // The same three-way comparison is applied to the 90° width.
                if (Math.Abs(pBaseProp.MaxH * 2.0 - pBaseProp.Width_90) < 1e-4)
                {
                    lbCrit9O.Text = "b gleich 2*h";
                }
                else if (pBaseProp.Width_90 < 2.0 * pBaseProp.MaxH)
                {
                    lbCrit9O.Text = "b < 2*h  =>  e = b";
                }
                else
                {
                    lbCrit9O.Text = "2*h < b  =>  e = 2*h";
                }

                // Height and widths are editable only when Automatic is off; the doubled height
                // and the effective widths are never editable.
                numH.Enabled = !pBaseProp.Automatic;
                num2xH.Enabled = false;
                numB0.Enabled = !pBaseProp.Automatic;
                numE0.Enabled = false;
                numB9O.Enabled = !pBaseProp.Automatic;
                numE9O.Enabled = false;

                // The guard is released before the normal return so that the next change is
                // processed.
                updatingDialogData = false;
                return retValue;
            }
            catch
            {
                // After an exception the guard is cleared, so later calls run again.
                updatingDialogData = false;
                return UpdateDialogDataResult.None;
            }
        }
        #endregion

        void RoofWindZonePage_Load(object sender, EventArgs e)
        {

            try
            {
                //
                // Vorschau aufbauen
                //
                previewCrtl = new WindZonePreviewCrtl();
                previewCrtl.Dock = DockStyle.Fill;
                previewCrtl.BackColor = Color.White;
                previewCrtl.BorderStyle = BorderStyle.FixedSingle;
                previewCrtl.Name = "windZonePreviewCrtl1";
                this.previewPanel.Controls.Add(this.previewCrtl);
                // Typed values are handed on only now, when the preview they redraw exists.
                numH.ValueChanging += OnDialogPageChanging;
                numB0.ValueChanging += OnDialogPageChanging;
                numB9O.ValueChanging += OnDialogPageChanging;
                numH.ValueChanged += OnDialogPageChanged;
                numB0.ValueChanged += OnDialogPageChanged;
                numB9O.ValueChanged += OnDialogPageChanged;
                // The checkbox gets only a Changed handler, with no Changing one like the numeric
                // fields.
                cbAutomatic.CheckedChanged += OnDialogPageChanged;


                // If Data is not wind-zone data, or its parent is not a RoofWindZoneElement, the
                // preview stays empty but the event handlers are already wired.
                RoofWindZoneProperties winZone = this.Data as RoofWindZoneProperties;
                if (winZone == null)
                {
                    return;
                }

                RoofWindZoneElement owner = this.Data.Parent as RoofWindZoneElement;

                if (owner == null)
                {
                    return;
                }
                // The preview is bound to both the element and its properties before the first
                // drawing.
                previewCrtl.SetDrawManager(owner, winZone);
                previewCrtl.CreateDrawing(true);
            }
            catch
            {

            }

        }
    }
}
