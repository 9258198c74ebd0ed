/*
 * Shows a drop-down list of countries as RegionInfo objects, built either from a given list of
 * region codes or from every specific culture the runtime knows, with one entry per GeoId. Both
 * Initialize overloads only collect regions and then hand them to FillAndSelectCurrent, which
 * sorts them by display name, binds them as the data source and preselects the country of the
 * application's current culture. SelectCountry can later change the selection by two-letter code,
 * but only after one of the Initialize calls has bound items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using CyUtil = Brivelin.PrilaZo;

namespace Brivelin.CyGUI.Controls
{
    public class CountriesCombo : ComboBox
    {
        /// <summary>
        /// DropDownList lets the user pick only bound entries and never type free text.
        /// </summary>
        public CountriesCombo()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// A code that RegionInfo rejects, or a null entry whose ToLower call throws, is logged and
        /// skipped, so one bad entry never stops the rest.
        /// </summary>
        public void Initialize(List<string> countryIdentifier)
        {
            var countries = new List<RegionInfo>();
            RegionInfo regionInfo;

            foreach (var identifier in countryIdentifier)
            {
                try
                {
                    // Entries equal to "cy" in any letter case are skipped before a RegionInfo is
                    // built.
                    if (identifier.ToLower() == "cy")
                    {
                        continue;
                    }

                    regionInfo = new RegionInfo(identifier);

                    countries.Add(regionInfo);
                }
                catch
                {
                    CyUtil.Logging.Log(this, "Wrong ISO 3166 Code");
                }
            }
            FillAndSelectCurrent(countries);
        }

        public void Initialize()
        {
            var countries = new List<RegionInfo>();

            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            for (int i = 0; i < cultures.Length; i++)
            {
                RegionInfo region;

                // Neutral is per definition not applicable to a country
                // Also, the 127 id does not seem to be a valid culture
                if (cultures[i].IsNeutralCulture || cultures[i].Name == string.Empty) continue;

                region = new RegionInfo(cultures[i].Name);

                // Check if we already know this country
                // The ISO-3166 defines countrycodes that are used to uniqely identify countries
                var country = countries.Find(country1 => country1.GeoId == region.GeoId);
                if (country == null)
                {
                    countries.Add(region);
                }
            }
            FillAndSelectCurrent(countries);
        }

        /// <summary>
        /// The match uses ==, so case matters; the first match wins, and with no match the current
        /// selection stays unchanged.
        /// </summary>
        public void SelectCountry(string twoLetterIsoRegionName)
        {
            RegionInfo region;
            foreach (object item in Items)
            {
                region = (item as RegionInfo);
                if (region != null)
                {
                    if (region.TwoLetterISORegionName == twoLetterIsoRegionName)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }

        private void FillAndSelectCurrent(List<RegionInfo> countries)
        {
            // Sorting happens before binding because the combo shows the list in its bound order.
            countries.Sort((p1, p2) => p1.DisplayName.CompareTo(p2.DisplayName));

            RegionInfo current = null;
            try
            {
                // A neutral or invariant culture name makes RegionInfo throw ArgumentException,
                // which leaves current null and skips preselection.
                current = new RegionInfo(System.Windows.Forms.Application.CurrentCulture.Name);
            }
            catch (ArgumentException)
            {
            }

            DataSource = countries;
            DisplayMember = "DisplayName";
            // SelectCountry walks Items, so it has to run after DataSource is set.
            if (current != null)
            {
                SelectCountry(current.TwoLetterISORegionName);
            }
        }
    }
}
