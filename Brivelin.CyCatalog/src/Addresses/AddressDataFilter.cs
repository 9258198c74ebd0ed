using System.Collections.Generic;

namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Filters to be applied to the <see cref="AddressDataHandler"/> to read only AddressData matching the filtercriterias
    /// </summary>
    public class AddressDataFilter
    {
        /// <summary>
        /// List of Federal States
        /// </summary>
        public List<string> FederaleStates
        {
            get { return m_FederaleStates; }
            set { m_FederaleStates = value; }
        }
        /// <summary>
        /// The minimum postal code
        /// </summary>
        public string PostalCodeMin
        {
            // Always five characters or more, because the setter pads on the left.
            get { return m_PostalCodeMinMax[0]; }
            set
            {
                m_PostalCodeMinMax[0] = value;
                //fill the post codes with 0;
                while (m_PostalCodeMinMax[0].Length < 5)
                {
                    m_PostalCodeMinMax[0] = m_PostalCodeMinMax[0].Insert(0, "0");
                }
            }

        }
        /// <summary>
        /// The maximum postal code
        /// </summary>
        public string PostalCodeMax
        {
            get { return m_PostalCodeMinMax[1]; }
            set
            {
                m_PostalCodeMinMax[1] = value;
                //fill the post codes with 0;
                while (m_PostalCodeMinMax[1].Length < 5)
                {
                    m_PostalCodeMinMax[1] = m_PostalCodeMinMax[1].Insert(0, "0");
                }
            }
        }
        /// <summary>
        /// The BusinessFilter containing all categories to the searched entry belongs to.
        /// </summary>
        public BusinessSegmentInfo BusinessFilter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }
        /// <summary>
        /// The name to search in all Names
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// The default range "00000" to "99999" covers every five-digit code.
        /// </summary>
        private string[] m_PostalCodeMinMax = new string[] { "00000", "99999" };
        /// <summary>
        /// Specifys how the PostalCodeRange should be interpreted
        /// </summary>
        public PostalCodeSearchOption PostalCodeSearchOptions
        {
            get { return m_CodeSearch; }
            set { m_CodeSearch = value; }
        }

        /// <summary>
        /// Holds the enum's zero value until set; CheckPostalCode skips the range check only for
        /// None.
        /// </summary>
        private PostalCodeSearchOption m_CodeSearch;
        private List<string> m_FederaleStates = new List<string>();
        private BusinessSegmentInfo m_Filter = new BusinessSegmentInfo();
        /// <summary>
        /// Starts as null, and the search calls ToLower on it, so it must be set before filtering;
        /// an empty string matches every entry.
        /// </summary>
        private string m_Name;


    }
}
