/*
 * Connects the sun-and-moon page's controls to a SunAndMoonData object in both directions. The
 * constructor routes every editor's change event to OnDialogPageChanged. UpdateDialogData(true)
 * copies the controls into the data, joining degree, minute and second fields into radians, and
 * UpdateDialogData(false) copies the data back, splitting radians into whole degrees, minutes and
 * seconds. The updatingDialogData flag brackets each batch of control writes, here and in the Now
 * and get-coordinates handlers, so any UpdateDialogData call made meanwhile returns None and the
 * real update runs once at the end. After either direction, UpdateControlStates enables the
 * editors only when the second option is chosen.
 */
using System;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Graphics3D
{
    public partial class SunAndMoonPropertyPage : CyUserDialogPage
    {
        public SunAndMoonPropertyPage()
        {
            // Has to come before the subscriptions below, since it creates every control they
            // reference.
            InitializeComponent();

            // Each field hands its edit to the sun and moon data (and the option switches the
            // fields on or off), so the dialog's OK applies what was changed on the page.
            EventHandler changed = new EventHandler(OnDialogPageChanged);
            m_optUseSunAndMoon.ValueChanged += changed;
            m_txtCountry.TextChanged += changed;
            m_txtCity.TextChanged += changed;
            // All twelve numeric editors share the one handler; a new numeric field left out of
            // this array raises no page-change notification.
            foreach (Brivelin.CyGUI.Controls.NumericEditor number in new Brivelin.CyGUI.Controls.NumericEditor[] {
                numLatitudeAngle, numLatitudeMinutes, numLatitudeSeconds, m_numLongitudeAngle, m_numLongitudeMinutes,
                m_numLongitudeSeconds, m_numAmbientIntensity, m_numSunIntensity, m_numMoonIntensity, m_numTimeHour,
                m_numTimeMinute, m_numTimeSecond })
            {
                number.ValueChanged += changed;
            }
            m_colAmbientColor.ColorChanged += changed;
            m_colSunColor.ColorChanged += changed;
            m_colMoonColor.ColorChanged += changed;
            m_chkSunAutoOff.CheckedChanged += changed;
            m_chkMoonAutoOff.CheckedChanged += changed;
            m_chkMoonCastsShadows.CheckedChanged += changed;
            timePicker.ValueChanged += changed;
            m_timezoneEdit.SelectedIndexChanged += changed;
            // The Now button has its own handler, which writes the time fields itself and then
            // pushes them in one update.
            m_btnTimeNow.Click += new EventHandler(OnTimeNow);
        }

        /// <summary>
        /// Sets the date picker and the hour, minute and second editors to the local clock; at
        /// 14:05:09 the editors read 14, 5 and 9.
        /// </summary>
        private void OnTimeNow(object sender, EventArgs e)
        {
            // Each assignment below raises ValueChanged; with the flag set those updates return
            // None, and the single call at the end writes all four values together.
            updatingDialogData = true;
            DateTime now = DateTime.Now;
            timePicker.Value = now;
            m_numTimeHour.Value = now.Hour;
            m_numTimeMinute.Value = now.Minute;
            m_numTimeSecond.Value = now.Second;
            updatingDialogData = false;
            this.UpdateDialogData(true);
        }

        /// <summary>
        /// Opens the position dialog and, only on OK, copies its country, city, latitude, longitude
        /// and time zone into the editors, then writes them into the data once.
        /// </summary>
        private void OnGetCoords(object sender, EventArgs e)
        {
            WorldPositionData positionDialog = new WorldPositionData();
            if (positionDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            updatingDialogData = true;
            m_txtCountry.Text = positionDialog.Country;
            m_txtCity.Text = positionDialog.City;

            double degrees, minutes, seconds;
            // The dialog's angles are in radians and are split the same way as when loading from
            // the data.
            RadiansToDms(positionDialog.Latitude, out degrees, out minutes, out seconds);
            numLatitudeAngle.Value = degrees;
            numLatitudeMinutes.Value = minutes;
            numLatitudeSeconds.Value = seconds;
            RadiansToDms(positionDialog.Longitude, out degrees, out minutes, out seconds);
            m_numLongitudeAngle.Value = degrees;
            m_numLongitudeMinutes.Value = minutes;
            m_numLongitudeSeconds.Value = seconds;

            // Selects the first zone whose offset hour part equals the dialog's TimeZone; if none
            // matches, the previous selection stays.
            int index = 0;
            foreach (Infragistics.Win.ValueListItem item in m_timezoneEdit.Items)
            {
                Infragistics.Win.TimeZoneInfo zone = item.DataValue as Infragistics.Win.TimeZoneInfo;
                if (zone != null && positionDialog.TimeZone == zone.UtcOffset.Hours)
                {
                    m_timezoneEdit.SelectedIndex = index;
                    break;
                }
                index++;
            }

            updatingDialogData = false;
            this.UpdateDialogData(true);
        }

        /// <summary>
        /// Returns None at once while a batch of control writes is under way, Failed when Data is
        /// not a SunAndMoonData, otherwise DataUpdated for controls-to-data or DialogUpdated for
        /// data-to-controls.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            if (updatingDialogData)
                return UpdateDialogDataResult.None;

            SunAndMoonData data = Data as SunAndMoonData;
            if (data == null)
                return UpdateDialogDataResult.Failed;

            // Held for the rest of the method so the change events raised while loading controls
            // do not start a nested update.
            updatingDialogData = true;
            UpdateDialogDataResult result;

            if (updateDialogData)
            {
                // Only index 1 stores true; index 0 or any other index stores false.
                data.UseSunAndMoon = m_optUseSunAndMoon.CheckedIndex == 1;
                data.Country = m_txtCountry.Text;
                data.City = m_txtCity.Text;
                // For 12°30'36" this sums 12 + 0.5 + 0.01 = 12.51 degrees before the radian
                // conversion.
                data.Latitude = DmsToRadians(numLatitudeAngle.Value, numLatitudeMinutes.Value, numLatitudeSeconds.Value);
                data.Longitude = DmsToRadians(m_numLongitudeAngle.Value, m_numLongitudeMinutes.Value, m_numLongitudeSeconds.Value);
                data.AmbientColor = m_colAmbientColor.Color;
                data.AmbientIntensity = m_numAmbientIntensity.Value;
                data.SunColor = m_colSunColor.Color;
                data.SunIntensity = m_numSunIntensity.Value;
                data.MoonColor = m_colMoonColor.Color;
                data.MoonIntensity = m_numMoonIntensity.Value;
                data.SunAutoOff = m_chkSunAutoOff.Checked;
                data.MoonAutoOff = m_chkMoonAutoOff.Checked;
                data.MoonCastsShadow = m_chkMoonCastsShadows.Checked;
                DateTime date = timePicker.Value;
                // The picker supplies only the year, month and day; the editors' values are cast
                // to int, so any fractional part is dropped.
                data.Time = new DateTime(date.Year, date.Month, date.Day,
                    (int)m_numTimeHour.Value, (int)m_numTimeMinute.Value, (int)m_numTimeSecond.Value);

                // With no selection, or an item that is not a zone, the stored TimeZone is left
                // unchanged.
                if (m_timezoneEdit.SelectedIndex >= 0)
                {
                    Infragistics.Win.TimeZoneInfo zone = m_timezoneEdit.Items[m_timezoneEdit.SelectedIndex].DataValue as Infragistics.Win.TimeZoneInfo;
                    if (zone != null)
                        data.TimeZone = zone.UtcOffset.Hours;
                }
                result = UpdateDialogDataResult.DataUpdated;
            }
            else
            {
                m_optUseSunAndMoon.CheckedIndex = data.UseSunAndMoon ? 1 : 0;
                m_txtCountry.Text = data.Country;
                m_txtCity.Text = data.City;

                double degrees, minutes, seconds;
                RadiansToDms(data.Latitude, out degrees, out minutes, out seconds);
                numLatitudeAngle.Value = degrees;
                numLatitudeMinutes.Value = minutes;
                numLatitudeSeconds.Value = seconds;
                RadiansToDms(data.Longitude, out degrees, out minutes, out seconds);
                m_numLongitudeAngle.Value = degrees;
                m_numLongitudeMinutes.Value = minutes;
                m_numLongitudeSeconds.Value = seconds;

                m_colAmbientColor.Color = data.AmbientColor;
                m_numAmbientIntensity.Value = data.AmbientIntensity;
                m_colSunColor.Color = data.SunColor;
                m_numSunIntensity.Value = data.SunIntensity;
                m_colMoonColor.Color = data.MoonColor;
                m_numMoonIntensity.Value = data.MoonIntensity;
                m_chkSunAutoOff.Checked = data.SunAutoOff;
                m_chkMoonAutoOff.Checked = data.MoonAutoOff;
                m_chkMoonCastsShadows.Checked = data.MoonCastsShadow;
                // The picker receives the full time, but the write path above reads the time of
                // day back from the editors.
                timePicker.Value = data.Time;
                m_numTimeHour.Value = CyMath.Util.Round(data.Time.Hour);
                m_numTimeMinute.Value = CyMath.Util.Round(data.Time.Minute);
                m_numTimeSecond.Value = CyMath.Util.Round(data.Time.Second);

                // Same matching as after the position dialog: the first zone whose offset hour
                // part equals the stored TimeZone is selected, otherwise the selection stays.
                int index = 0;
                foreach (Infragistics.Win.ValueListItem item in m_timezoneEdit.Items)
                {
                    Infragistics.Win.TimeZoneInfo zone = item.DataValue as Infragistics.Win.TimeZoneInfo;
                    if (zone != null && data.TimeZone == zone.UtcOffset.Hours)
                    {
                        m_timezoneEdit.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
                result = UpdateDialogDataResult.DialogUpdated;
            }

            // Runs in both directions, so the enabled state follows the option after a load and
            // after each edit.
            UpdateControlStates();
            updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Enables the position, light and time editors and both buttons only while option index 1
        /// is checked; labels and group boxes are not touched.
        /// </summary>
        private void UpdateControlStates()
        {
            bool enabled = m_optUseSunAndMoon.CheckedIndex == 1;
            m_txtCountry.Enabled = enabled;
            m_txtCity.Enabled = enabled;
            numLatitudeAngle.Enabled = enabled;
            numLatitudeMinutes.Enabled = enabled;
            numLatitudeSeconds.Enabled = enabled;
            m_numLongitudeAngle.Enabled = enabled;
            m_numLongitudeMinutes.Enabled = enabled;
            m_numLongitudeSeconds.Enabled = enabled;
            m_btnGetCoords.Enabled = enabled;
            m_colAmbientColor.Enabled = enabled;
            m_numAmbientIntensity.Enabled = enabled;
            m_colSunColor.Enabled = enabled;
            m_numSunIntensity.Enabled = enabled;
            m_colMoonColor.Enabled = enabled;
            m_numMoonIntensity.Enabled = enabled;
            m_chkSunAutoOff.Enabled = enabled;
            m_chkMoonAutoOff.Enabled = enabled;
            m_chkMoonCastsShadows.Enabled = enabled;
            timePicker.Enabled = enabled;
            m_numTimeHour.Enabled = enabled;
            m_numTimeMinute.Enabled = enabled;
            m_numTimeSecond.Enabled = enabled;
            m_btnTimeNow.Enabled = enabled;
            m_timezoneEdit.Enabled = enabled;
        }

        /// <summary>
        /// Minutes and seconds are added as fractions of a degree, so with negative degrees they
        /// move the angle toward zero: -13, 30, 0 gives -12.5 degrees.
        /// </summary>
        private static double DmsToRadians(double degrees, double minutes, double seconds)
        {
            return CyMath.Util.DegreesToRadians(degrees + minutes / 60d + seconds / 3600d);
        }

        /// <summary>
        /// Each part is floored, so degrees is the whole number at or below the angle and minutes
        /// and seconds count upward from it: -12.5 degrees gives -13, 30 and 0, which DmsToRadians
        /// turns back into -12.5.
        /// </summary>
        private static void RadiansToDms(double radians, out double degrees, out double minutes, out double seconds)
        {
            double angle = CyMath.Util.RadiansToDegrees(radians);
            degrees = Math.Floor(angle);
            minutes = Math.Floor((angle - degrees) * 60d);
            seconds = Math.Floor((angle - degrees - minutes / 60d) * 3600d);
        }
    }
}
