/*
 * Builds the sun-and-moon page's controls: a two-item option set and five group boxes for ambient
 * light, sun, moon, world position and date/time, whose text and layout come from the class's
 * resources. InitializeComponent suspends layout and begins initialization on each group and
 * editor, sets properties and adds the children, then ends initialization and resumes layout in
 * the same order. Dispose releases the designer container along with the control.
 */
namespace Brivelin.CyCore.Graphics3D
{
    partial class SunAndMoonPropertyPage
    {
        ///<summary>
        ///Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        ///Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit dispose, not from a finalizer; the
            // base call runs either way so the control itself is still released.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SunAndMoonPropertyPage));
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            this.grpAmbient = new Infragistics.Win.Misc.UltraGroupBox();
            this.m_numAmbientIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_colAmbientColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.m_lblAmbientIntensity = new System.Windows.Forms.Label();
            this.m_lblAmbientColor = new System.Windows.Forms.Label();
            this.grpMoon = new Infragistics.Win.Misc.UltraGroupBox();
            this.m_chkMoonCastsShadows = new System.Windows.Forms.CheckBox();
            this.m_chkMoonAutoOff = new System.Windows.Forms.CheckBox();
            this.m_numMoonIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_colMoonColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.m_lblMoonIntensity = new System.Windows.Forms.Label();
            this.m_lblMoonColor = new System.Windows.Forms.Label();
            this.grpSun = new Infragistics.Win.Misc.UltraGroupBox();
            this.m_chkSunAutoOff = new System.Windows.Forms.CheckBox();
            this.m_numSunIntensity = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_colSunColor = new Brivelin.CyGUI.Controls.ColorSelection.ColorSelector();
            this.m_lblSunIntensity = new System.Windows.Forms.Label();
            this.m_lblSunColor = new System.Windows.Forms.Label();
            this.m_optUseSunAndMoon = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.grpPosition = new Infragistics.Win.Misc.UltraGroupBox();
            this.m_btnGetCoords = new System.Windows.Forms.Button();
            this.m_timezoneEdit = new Infragistics.Win.UltraWinEditors.UltraTimeZoneEditor();
            this.m_txtCity = new System.Windows.Forms.TextBox();
            this.m_txtCountry = new System.Windows.Forms.TextBox();
            this.m_lblLongitudeSeconds = new System.Windows.Forms.Label();
            this.m_lblLongitudeMinutes = new System.Windows.Forms.Label();
            this.m_lblLongitudeAngle = new System.Windows.Forms.Label();
            this.m_numLongitudeSeconds = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_numLongitudeMinutes = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_numLongitudeAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblLatitudeSeconds = new System.Windows.Forms.Label();
            this.lblLatitudeMinutes = new System.Windows.Forms.Label();
            this.lblLatitudeAngle = new System.Windows.Forms.Label();
            this.numLatitudeSeconds = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numLatitudeMinutes = new Brivelin.CyGUI.Controls.NumericEditor();
            this.numLatitudeAngle = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblTimeZone = new System.Windows.Forms.Label();
            this.lblLongitude = new System.Windows.Forms.Label();
            this.lblLatitude = new System.Windows.Forms.Label();
            this.lblCity = new System.Windows.Forms.Label();
            this.lblCountry = new System.Windows.Forms.Label();
            this.grpDateTime = new Infragistics.Win.Misc.UltraGroupBox();
            this.m_btnTimeNow = new System.Windows.Forms.Button();
            this.m_lblTime = new System.Windows.Forms.Label();
            this.m_lblTimeHour = new System.Windows.Forms.Label();
            this.m_lblTimeSecond = new System.Windows.Forms.Label();
            this.m_lblTimeMinute = new System.Windows.Forms.Label();
            this.m_numTimeSecond = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_lblDate = new System.Windows.Forms.Label();
            this.m_numTimeMinute = new Brivelin.CyGUI.Controls.NumericEditor();
            this.timePicker = new System.Windows.Forms.DateTimePicker();
            this.m_numTimeHour = new Brivelin.CyGUI.Controls.NumericEditor();
            ((System.ComponentModel.ISupportInitialize)(this.grpAmbient)).BeginInit();
            this.grpAmbient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numAmbientIntensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMoon)).BeginInit();
            this.grpMoon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numMoonIntensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSun)).BeginInit();
            this.grpSun.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSunIntensity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_optUseSunAndMoon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPosition)).BeginInit();
            this.grpPosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_timezoneEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeSeconds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeAngle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateTime)).BeginInit();
            this.grpDateTime.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeSecond)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeMinute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeHour)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            //
            //grpAmbient
            //
            this.grpAmbient.Controls.Add(this.m_numAmbientIntensity);
            this.grpAmbient.Controls.Add(this.m_colAmbientColor);
            this.grpAmbient.Controls.Add(this.m_lblAmbientIntensity);
            this.grpAmbient.Controls.Add(this.m_lblAmbientColor);
            resources.ApplyResources(this.grpAmbient, "grpAmbient");
            this.grpAmbient.Name = "grpAmbient";
            //
            //m_numAmbientIntensity
            //
            this.m_numAmbientIntensity.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_numAmbientIntensity, "numAmbientIntensity");
            this.m_numAmbientIntensity.MaxValue = 1;
            this.m_numAmbientIntensity.Name = "numAmbientIntensity";
            this.m_numAmbientIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Float;
            //
            //m_colAmbientColor
            //
            this.m_colAmbientColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.m_colAmbientColor, "colAmbientColor");
            this.m_colAmbientColor.Name = "colAmbientColor";
            //
            //m_lblAmbientIntensity
            //
            resources.ApplyResources(this.m_lblAmbientIntensity, "lblAmbientIntensity");
            this.m_lblAmbientIntensity.Name = "lblAmbientIntensity";
            //
            //m_lblAmbientColor
            //
            resources.ApplyResources(this.m_lblAmbientColor, "lblAmbientColor");
            this.m_lblAmbientColor.Name = "lblAmbientColor";
            //
            //grpMoon
            //
            this.grpMoon.Controls.Add(this.m_chkMoonCastsShadows);
            this.grpMoon.Controls.Add(this.m_chkMoonAutoOff);
            this.grpMoon.Controls.Add(this.m_numMoonIntensity);
            this.grpMoon.Controls.Add(this.m_colMoonColor);
            this.grpMoon.Controls.Add(this.m_lblMoonIntensity);
            this.grpMoon.Controls.Add(this.m_lblMoonColor);
            resources.ApplyResources(this.grpMoon, "grpMoon");
            this.grpMoon.Name = "grpMoon";
            //
            //m_chkMoonCastsShadows
            //
            resources.ApplyResources(this.m_chkMoonCastsShadows, "chkMoonCastsShadows");
            this.m_chkMoonCastsShadows.Name = "chkMoonCastsShadows";
            this.m_chkMoonCastsShadows.UseVisualStyleBackColor = true;
            //
            //m_chkMoonAutoOff
            //
            resources.ApplyResources(this.m_chkMoonAutoOff, "chkMoonAutoOff");
            this.m_chkMoonAutoOff.Name = "chkMoonAutoOff";
            this.m_chkMoonAutoOff.UseVisualStyleBackColor = true;
            //
            //m_numMoonIntensity
            //
            this.m_numMoonIntensity.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_numMoonIntensity, "numMoonIntensity");
            this.m_numMoonIntensity.MaxValue = 1;
            this.m_numMoonIntensity.Name = "numMoonIntensity";
            this.m_numMoonIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Float;
            //
            //m_colMoonColor
            //
            this.m_colMoonColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.m_colMoonColor, "colMoonColor");
            this.m_colMoonColor.Name = "colMoonColor";
            //
            //m_lblMoonIntensity
            //
            resources.ApplyResources(this.m_lblMoonIntensity, "lblMoonIntensity");
            this.m_lblMoonIntensity.Name = "lblMoonIntensity";
            //
            //m_lblMoonColor
            //
            resources.ApplyResources(this.m_lblMoonColor, "lblMoonColor");
            this.m_lblMoonColor.Name = "lblMoonColor";
            //
            //grpSun
            //
            this.grpSun.Controls.Add(this.m_chkSunAutoOff);
            this.grpSun.Controls.Add(this.m_numSunIntensity);
            this.grpSun.Controls.Add(this.m_colSunColor);
            this.grpSun.Controls.Add(this.m_lblSunIntensity);
            this.grpSun.Controls.Add(this.m_lblSunColor);
            resources.ApplyResources(this.grpSun, "grpSun");
            this.grpSun.Name = "grpSun";
            //
            //m_chkSunAutoOff
            //
            resources.ApplyResources(this.m_chkSunAutoOff, "chkSunAutoOff");
            this.m_chkSunAutoOff.Name = "chkSunAutoOff";
            this.m_chkSunAutoOff.UseVisualStyleBackColor = true;
            //
            //m_numSunIntensity
            //
            this.m_numSunIntensity.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_numSunIntensity, "numSunIntensity");
            this.m_numSunIntensity.MaxValue = 1;
            this.m_numSunIntensity.Name = "numSunIntensity";
            this.m_numSunIntensity.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Float;
            //
            //m_colSunColor
            //
            this.m_colSunColor.Color = System.Drawing.Color.White;
            resources.ApplyResources(this.m_colSunColor, "colSunColor");
            this.m_colSunColor.Name = "colSunColor";
            //
            //m_lblSunIntensity
            //
            resources.ApplyResources(this.m_lblSunIntensity, "lblSunIntensity");
            this.m_lblSunIntensity.Name = "lblSunIntensity";
            //
            //m_lblSunColor
            //
            resources.ApplyResources(this.m_lblSunColor, "lblSunColor");
            this.m_lblSunColor.Name = "lblSunColor";
            //
            //m_optUseSunAndMoon
            //
            this.m_optUseSunAndMoon.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem1.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem1, "valueListItem1");
            valueListItem2.DataValue = "ValueListItem2";
            resources.ApplyResources(valueListItem2, "valueListItem2");
            this.m_optUseSunAndMoon.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.m_optUseSunAndMoon.ItemSpacingVertical = 8;
            resources.ApplyResources(this.m_optUseSunAndMoon, "optUseSunAndMoon");
            this.m_optUseSunAndMoon.Name = "optUseSunAndMoon";
            //
            //grpPosition
            //
            this.grpPosition.Controls.Add(this.m_btnGetCoords);
            this.grpPosition.Controls.Add(this.m_timezoneEdit);
            this.grpPosition.Controls.Add(this.m_txtCity);
            this.grpPosition.Controls.Add(this.m_txtCountry);
            this.grpPosition.Controls.Add(this.m_lblLongitudeSeconds);
            this.grpPosition.Controls.Add(this.m_lblLongitudeMinutes);
            this.grpPosition.Controls.Add(this.m_lblLongitudeAngle);
            this.grpPosition.Controls.Add(this.m_numLongitudeSeconds);
            this.grpPosition.Controls.Add(this.m_numLongitudeMinutes);
            this.grpPosition.Controls.Add(this.m_numLongitudeAngle);
            this.grpPosition.Controls.Add(this.lblLatitudeSeconds);
            this.grpPosition.Controls.Add(this.lblLatitudeMinutes);
            this.grpPosition.Controls.Add(this.lblLatitudeAngle);
            this.grpPosition.Controls.Add(this.numLatitudeSeconds);
            this.grpPosition.Controls.Add(this.numLatitudeMinutes);
            this.grpPosition.Controls.Add(this.numLatitudeAngle);
            this.grpPosition.Controls.Add(this.lblTimeZone);
            this.grpPosition.Controls.Add(this.lblLongitude);
            this.grpPosition.Controls.Add(this.lblLatitude);
            this.grpPosition.Controls.Add(this.lblCity);
            this.grpPosition.Controls.Add(this.lblCountry);
            resources.ApplyResources(this.grpPosition, "grpPosition");
            this.grpPosition.Name = "grpPosition";
            //
            //m_btnGetCoords
            //
            resources.ApplyResources(this.m_btnGetCoords, "btnGetCoords");
            this.m_btnGetCoords.Name = "btnGetCoords";
            this.m_btnGetCoords.UseVisualStyleBackColor = true;
            this.m_btnGetCoords.Click += new System.EventHandler(this.OnGetCoords);
            //
            //m_timezoneEdit
            //
            resources.ApplyResources(this.m_timezoneEdit, "timeZoneEdit");
            this.m_timezoneEdit.Name = "timeZoneEdit";
            //
            //m_txtCity
            //
            resources.ApplyResources(this.m_txtCity, "txtCity");
            this.m_txtCity.Name = "txtCity";
            //
            //m_txtCountry
            //
            resources.ApplyResources(this.m_txtCountry, "txtCountry");
            this.m_txtCountry.Name = "txtCountry";
            //
            //m_lblLongitudeSeconds
            //
            resources.ApplyResources(this.m_lblLongitudeSeconds, "lblLongitudeSeconds");
            this.m_lblLongitudeSeconds.Name = "lblLongitudeSeconds";
            //
            //m_lblLongitudeMinutes
            //
            resources.ApplyResources(this.m_lblLongitudeMinutes, "lblLongitudeMinutes");
            this.m_lblLongitudeMinutes.Name = "lblLongitudeMinutes";
            //
            //m_lblLongitudeAngle
            //
            resources.ApplyResources(this.m_lblLongitudeAngle, "lblLongitudeAngle");
            this.m_lblLongitudeAngle.Name = "lblLongitudeAngle";
            //
            //m_numLongitudeSeconds
            //
            this.m_numLongitudeSeconds.BackColor = System.Drawing.Color.Transparent;
            this.m_numLongitudeSeconds.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numLongitudeSeconds, "numLongitudeSeconds");
            this.m_numLongitudeSeconds.MaxValue = 59;
            this.m_numLongitudeSeconds.Name = "numLongitudeSeconds";
            //
            //m_numLongitudeMinutes
            //
            this.m_numLongitudeMinutes.BackColor = System.Drawing.Color.Transparent;
            this.m_numLongitudeMinutes.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numLongitudeMinutes, "numLongitudeMinutes");
            this.m_numLongitudeMinutes.MaxValue = 59;
            this.m_numLongitudeMinutes.Name = "numLongitudeMinutes";
            //
            //m_numLongitudeAngle
            //
            this.m_numLongitudeAngle.BackColor = System.Drawing.Color.Transparent;
            this.m_numLongitudeAngle.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numLongitudeAngle, "numLongitudeAngle");
            this.m_numLongitudeAngle.MaxValue = 180;
            this.m_numLongitudeAngle.MinValue = -180;
            this.m_numLongitudeAngle.Name = "numLongitudeAngle";
            //
            //lblLatitudeSeconds
            //
            resources.ApplyResources(this.lblLatitudeSeconds, "lblLatitudeSeconds");
            this.lblLatitudeSeconds.Name = "lblLatitudeSeconds";
            //
            //lblLatitudeMinutes
            //
            resources.ApplyResources(this.lblLatitudeMinutes, "lblLatitudeMinutes");
            this.lblLatitudeMinutes.Name = "lblLatitudeMinutes";
            //
            //lblLatitudeAngle
            //
            resources.ApplyResources(this.lblLatitudeAngle, "lblLatitudeAngle");
            this.lblLatitudeAngle.Name = "lblLatitudeAngle";
            //
            //numLatitudeSeconds
            //
            this.numLatitudeSeconds.BackColor = System.Drawing.Color.Transparent;
            this.numLatitudeSeconds.DecimalPlaces = 0;
            resources.ApplyResources(this.numLatitudeSeconds, "numLatitudeSeconds");
            this.numLatitudeSeconds.MaxValue = 59;
            this.numLatitudeSeconds.Name = "numLatitudeSeconds";
            //
            //numLatitudeMinutes
            //
            this.numLatitudeMinutes.BackColor = System.Drawing.Color.Transparent;
            this.numLatitudeMinutes.DecimalPlaces = 0;
            resources.ApplyResources(this.numLatitudeMinutes, "numLatitudeMinutes");
            this.numLatitudeMinutes.MaxValue = 59;
            this.numLatitudeMinutes.Name = "numLatitudeMinutes";
            //
            //numLatitudeAngle
            //
            this.numLatitudeAngle.BackColor = System.Drawing.Color.Transparent;
            this.numLatitudeAngle.DecimalPlaces = 0;
            resources.ApplyResources(this.numLatitudeAngle, "numLatitudeAngle");
            this.numLatitudeAngle.MaxValue = 90;
            this.numLatitudeAngle.MinValue = -90;
            this.numLatitudeAngle.Name = "numLatitudeAngle";
            //
            //lblTimeZone
            //
            resources.ApplyResources(this.lblTimeZone, "lblTimeZone");
            this.lblTimeZone.Name = "lblTimeZone";
            //
            //lblLongitude
            //
            resources.ApplyResources(this.lblLongitude, "lblLongitude");
            this.lblLongitude.Name = "lblLongitude";
            //
            //lblLatitude
            //
            resources.ApplyResources(this.lblLatitude, "lblLatitude");
            this.lblLatitude.Name = "lblLatitude";
            //
            //lblCity
            //
            resources.ApplyResources(this.lblCity, "lblCity");
            this.lblCity.Name = "lblCity";
            //
            //lblCountry
            //
            resources.ApplyResources(this.lblCountry, "lblCountry");
            this.lblCountry.Name = "lblCountry";
            //
            //grpDateTime
            //
            this.grpDateTime.Controls.Add(this.m_btnTimeNow);
            this.grpDateTime.Controls.Add(this.m_lblTime);
            this.grpDateTime.Controls.Add(this.m_lblTimeHour);
            this.grpDateTime.Controls.Add(this.m_lblTimeSecond);
            this.grpDateTime.Controls.Add(this.m_lblTimeMinute);
            this.grpDateTime.Controls.Add(this.m_numTimeSecond);
            this.grpDateTime.Controls.Add(this.m_lblDate);
            this.grpDateTime.Controls.Add(this.m_numTimeMinute);
            this.grpDateTime.Controls.Add(this.timePicker);
            this.grpDateTime.Controls.Add(this.m_numTimeHour);
            resources.ApplyResources(this.grpDateTime, "grpDateTime");
            this.grpDateTime.Name = "grpDateTime";
            //
            //m_btnTimeNow
            //
            resources.ApplyResources(this.m_btnTimeNow, "btnTimeNow");
            this.m_btnTimeNow.Name = "btnTimeNow";
            this.m_btnTimeNow.UseVisualStyleBackColor = true;
            //
            //m_lblTime
            //
            resources.ApplyResources(this.m_lblTime, "lblTime");
            this.m_lblTime.Name = "lblTime";
            //
            //m_lblTimeHour
            //
            resources.ApplyResources(this.m_lblTimeHour, "lblTimeHour");
            this.m_lblTimeHour.Name = "lblTimeHour";
            //
            //m_lblTimeSecond
            //
            resources.ApplyResources(this.m_lblTimeSecond, "lblTimeSecond");
            this.m_lblTimeSecond.Name = "lblTimeSecond";
            //
            //m_lblTimeMinute
            //
            resources.ApplyResources(this.m_lblTimeMinute, "lblTimeMinute");
            this.m_lblTimeMinute.Name = "lblTimeMinute";
            //
            //m_numTimeSecond
            //
            this.m_numTimeSecond.BackColor = System.Drawing.Color.Transparent;
            this.m_numTimeSecond.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numTimeSecond, "numTimeSecond");
            this.m_numTimeSecond.MaxValue = 59;
            this.m_numTimeSecond.Name = "numTimeSecond";
            //
            //m_lblDate
            //
            resources.ApplyResources(this.m_lblDate, "lblDate");
            this.m_lblDate.Name = "lblDate";
            //
            //m_numTimeMinute
            //
            this.m_numTimeMinute.BackColor = System.Drawing.Color.Transparent;
            this.m_numTimeMinute.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numTimeMinute, "numTimeMinute");
            this.m_numTimeMinute.MaxValue = 59;
            this.m_numTimeMinute.Name = "numTimeMinute";
            //
            //timePicker
            //
            this.timePicker.CalendarTitleBackColor = System.Drawing.SystemColors.Control;
            this.timePicker.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.timePicker, "dateTimePicker");
            this.timePicker.Name = "dateTimePicker";
            //
            //m_numTimeHour
            //
            this.m_numTimeHour.BackColor = System.Drawing.Color.Transparent;
            this.m_numTimeHour.DecimalPlaces = 0;
            resources.ApplyResources(this.m_numTimeHour, "numTimeHour");
            this.m_numTimeHour.MaxValue = 23;
            this.m_numTimeHour.Name = "numTimeHour";
            this.m_numTimeHour.Value = 12;
            //
            //SunAndMoonPropertyPage
            //
            this.Controls.Add(this.grpDateTime);
            this.Controls.Add(this.m_optUseSunAndMoon);
            this.Controls.Add(this.grpMoon);
            this.Controls.Add(this.grpAmbient);
            this.Controls.Add(this.grpPosition);
            this.Controls.Add(this.grpSun);
            this.Name = "SunAndMoonPropertyPage";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.grpAmbient)).EndInit();
            this.grpAmbient.ResumeLayout(false);
            this.grpAmbient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numAmbientIntensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpMoon)).EndInit();
            this.grpMoon.ResumeLayout(false);
            this.grpMoon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numMoonIntensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSun)).EndInit();
            this.grpSun.ResumeLayout(false);
            this.grpSun.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numSunIntensity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_optUseSunAndMoon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpPosition)).EndInit();
            this.grpPosition.ResumeLayout(false);
            this.grpPosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_timezoneEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numLongitudeAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeSeconds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLatitudeAngle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpDateTime)).EndInit();
            this.grpDateTime.ResumeLayout(false);
            this.grpDateTime.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeSecond)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeMinute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_numTimeHour)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Infragistics.Win.Misc.UltraGroupBox grpAmbient;
        /// <summary>
        /// Index 1 of this option set turns the sun and moon on; the code-behind reads and writes
        /// only that index and enables the editors from it.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet m_optUseSunAndMoon;
        private Infragistics.Win.Misc.UltraGroupBox grpSun;
        private System.Windows.Forms.Label m_lblSunIntensity;
        private System.Windows.Forms.Label m_lblSunColor;
        private Infragistics.Win.Misc.UltraGroupBox grpMoon;
        /// <summary>
        /// The moon, sun and ambient intensity editors are float-valued with a maximum of 1.
        /// </summary>
        private CyGUI.Controls.NumericEditor m_numMoonIntensity;
        private CyGUI.Controls.ColorSelection.ColorSelector m_colMoonColor;
        private System.Windows.Forms.Label m_lblMoonIntensity;
        private System.Windows.Forms.Label m_lblMoonColor;
        private CyGUI.Controls.NumericEditor m_numSunIntensity;
        private CyGUI.Controls.ColorSelection.ColorSelector m_colSunColor;
        private Infragistics.Win.Misc.UltraGroupBox grpPosition;
        private CyGUI.Controls.NumericEditor m_numLongitudeSeconds;
        private CyGUI.Controls.NumericEditor m_numLongitudeMinutes;
        /// <summary>
        /// Whole degrees from -180 to 180; the minute and second editors beside it stop at 59.
        /// </summary>
        private CyGUI.Controls.NumericEditor m_numLongitudeAngle;
        private System.Windows.Forms.Label m_lblLongitudeSeconds;
        private System.Windows.Forms.Label m_lblLongitudeMinutes;
        private System.Windows.Forms.Label m_lblLongitudeAngle;
        private CyGUI.Controls.NumericEditor numLatitudeSeconds;
        private CyGUI.Controls.NumericEditor numLatitudeMinutes;
        /// <summary>
        /// Whole degrees from -90 to 90, with minutes and seconds up to 59.
        /// </summary>
        private CyGUI.Controls.NumericEditor numLatitudeAngle;
        private System.Windows.Forms.Label lblLatitudeSeconds;
        private System.Windows.Forms.Label lblLatitudeMinutes;
        private System.Windows.Forms.Label lblLatitudeAngle;
        private System.Windows.Forms.Label lblTimeZone;
        private System.Windows.Forms.Label lblLongitude;
        private System.Windows.Forms.Label lblLatitude;
        private System.Windows.Forms.Label lblCity;
        private System.Windows.Forms.Label lblCountry;
        private Infragistics.Win.Misc.UltraGroupBox grpDateTime;
        private System.Windows.Forms.Button m_btnTimeNow;
        private System.Windows.Forms.Label m_lblTime;
        private System.Windows.Forms.Label m_lblTimeHour;
        private System.Windows.Forms.Label m_lblTimeSecond;
        private System.Windows.Forms.Label m_lblTimeMinute;
        private CyGUI.Controls.NumericEditor m_numTimeSecond;
        private System.Windows.Forms.Label m_lblDate;
        private CyGUI.Controls.NumericEditor m_numTimeMinute;
        /// <summary>
        /// Only the date part of this picker is written back; the hour, minute and second come from
        /// the three numeric editors.
        /// </summary>
        private System.Windows.Forms.DateTimePicker timePicker;
        /// <summary>
        /// Runs up to 23 and starts at 12.
        /// </summary>
        private CyGUI.Controls.NumericEditor m_numTimeHour;
        private CyGUI.Controls.NumericEditor m_numAmbientIntensity;
        private CyGUI.Controls.ColorSelection.ColorSelector m_colAmbientColor;
        private System.Windows.Forms.Label m_lblAmbientIntensity;
        private System.Windows.Forms.Label m_lblAmbientColor;
        private System.Windows.Forms.CheckBox m_chkMoonCastsShadows;
        private System.Windows.Forms.CheckBox m_chkMoonAutoOff;
        private System.Windows.Forms.CheckBox m_chkSunAutoOff;
        /// <summary>
        /// Its Click, going to OnGetCoords, is the only event wired in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button m_btnGetCoords;
        private System.Windows.Forms.TextBox m_txtCity;
        private System.Windows.Forms.TextBox m_txtCountry;
        private Infragistics.Win.UltraWinEditors.UltraTimeZoneEditor m_timezoneEdit;
    }
}
