using System;
using System.Collections.Generic;

namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Business class for an Address including contact information and national classification (Business Segment).
    /// </summary>
    public class AddressData
    {
        /// <summary>
        /// Name of the company.
        /// </summary>
        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }
        /// <summary>
        /// Name of the contact person.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        /// <summary>
        /// First name of the contact person.
        /// </summary>
        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }
        /// <summary>
        /// List of Federal States the company is working with.
        /// </summary>
        public List<string> WorkingRadius
        {
            get { return m_WorkingRadius; }
            set { m_WorkingRadius = value; }
        }
        /// <summary>
        /// Postal code of the company.
        /// </summary>
        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }
        /// <summary>
        /// Town of the company.
        /// </summary>
        public string Town
        {
            get { return m_Town; }
            set { m_Town = value; }
        }
        /// <summary>
        /// Address of the company.
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
        /// <summary>
        /// Phone number of the company.
        /// </summary>
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }
        /// <summary>
        /// Fax number of the company.
        /// </summary>
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }
        /// <summary>
        /// E-Mail-Address of the company.
        /// </summary>
        public string EMail
        {
            get { return m_EMail; }
            set { m_EMail = value; }
        }
        /// <summary>
        /// Logo opf the company.
        /// </summary>
        public System.Drawing.Image Logo
        {
            get { return m_Logo; }
            set { m_Logo = value; }
        }
        /// <summary>
        /// BusinessSegmentInfo for the company
        /// </summary>
        public BusinessSegmentInfo BusinessesInfo
        {
            get { return m_BusinessInfo; }
            set { m_BusinessInfo = value; }
        }
        /// <summary>
        /// Url of the company.
        /// </summary>
        public string Url
        {
            get { return m_Url; }
            set { m_Url = value; }
        }

        /// <summary>
        /// Comment 
        /// </summary>
        public string Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        /// <summary>
        /// Business title
        /// </summary>
        public string JobTitle
        {
            get { return m_JobTitle; }
            set { m_JobTitle = value; }
        }


        /// <summary>
        /// Working Status
        /// </summary>
        public WorkingStatus WorkingStatus
        {
            get { return m_WorkingStatus; }
            set { m_WorkingStatus = value; }
        }

        /// <summary>
        /// Determines if the passed object equals to this adress.
        /// </summary>
        /// <param name="obj">The object to test.</param>
        /// <returns>true if the objects are equal, false if not.</returns>
        public override bool Equals(object obj)
        {
            // Only AddressData and its subclasses can compare equal; any other type yields false.
            AddressData ad = obj as AddressData;
            if (ad == null)
                return false;
            return this.m_Company == ad.m_Company &&
                   this.m_Name == ad.m_Name &&
                   this.m_FirstName == ad.m_FirstName &&
                   this.m_PostalCode == ad.m_PostalCode &&
                   this.m_Town == ad.m_Town &&
                   this.m_Address == ad.m_Address &&
                   this.m_Phone == ad.m_Phone &&
                   this.m_Fax == ad.m_Fax &&
                   this.m_EMail == ad.m_EMail &&
                   SameStates(this.m_WorkingRadius, ad.m_WorkingRadius) &&
                   this.m_Logo == ad.m_Logo &&
                   this.m_BusinessInfo.Equals(ad.m_BusinessInfo) &&
                   this.m_Url == ad.m_Url &&
                   this.m_WorkingStatus == ad.m_WorkingStatus &&
                   this.m_JobTitle == ad.m_JobTitle &&
                   this.m_Comment == ad.m_Comment;
        }

        /// <summary>
        /// Returns a hashcode containing the hashcodes of all properties.
        /// </summary>
        /// <returns>A hashcode of all properties.</returns>
        public override int GetHashCode()
        {
            // The fields start as empty strings but the setters accept null, so a null string
            // field is hashed as an empty string.
            return (this.m_Company ?? string.Empty).GetHashCode() ^
                   (this.m_FirstName ?? string.Empty).GetHashCode() ^
                   (this.m_Town ?? string.Empty).GetHashCode() ^
                   (this.m_Address ?? string.Empty).GetHashCode() ^
                   (this.m_Phone ?? string.Empty).GetHashCode() ^
                   (this.m_Fax ?? string.Empty).GetHashCode() ^
                   (this.m_EMail ?? string.Empty).GetHashCode() ^
                   BusinessSegmentInfo.ListHashCode(this.m_WorkingRadius) ^
                   (this.m_Logo != null ? this.m_Logo.GetHashCode() : 0) ^
                   this.m_BusinessInfo.GetHashCode() ^
                   (this.m_Url ?? string.Empty).GetHashCode() ^
                   this.m_WorkingStatus.GetHashCode() ^
                   (this.m_JobTitle ?? string.Empty).GetHashCode() ^
                   (this.m_Comment ?? string.Empty).GetHashCode();
        }
        /// <summary>
        /// Overrides the == operator and compares an object to this adress
        /// </summary>
        /// <param name="left">A reference to an object.</param>
        /// <param name="right">A reference to another object.</param>
        /// <returns>True if all properties of both objects are equal, False if not.</returns>
        public static bool operator ==(AddressData left, AddressData right)
        {
            // Same instance, or both null, counts as equal before Equals is called.
            if (Object.ReferenceEquals(left, right))
            {
                return true;
            }

            // Exactly one side null means not equal; checking this first keeps Equals from being
            // called on null.
            if (Object.ReferenceEquals(left, null) ||
                Object.ReferenceEquals(right, null))
            {
                return false;
            }
            return left.Equals(right);
        }

        /// <summary>
        /// Overrides the != operator and compares an object to this adress
        /// </summary>
        /// <param name="left">A reference to an object.</param>
        /// <param name="right">A reference to another object.</param>
        /// <returns>True if any properties of both objects are differen, False if they are all equal.</returns>
        public static bool operator !=(AddressData left, AddressData right)
        {
            // Defined through == so the two operators cannot disagree.
            return !(left == right);
        }

        /// <summary>
        /// Initializes a new instance of the AddressData class.
        /// </summary>
        public AddressData()
        {
        }

        private static bool SameStates(List<string> left, List<string> right)
        {
            if (Object.ReferenceEquals(left, right))
                return true;
            if (left == null || right == null || left.Count != right.Count)
                return false;
            for (int i = 0; i < left.Count; i++)
                if (left[i] != right[i])
                    return false;
            return true;
        }

        /// <summary>
        /// The comapny name.
        /// </summary>
        private string m_Company = string.Empty;
        /// <summary>
        /// The first name.
        /// </summary>
        private string m_FirstName = string.Empty;
        /// <summary>
        /// The name.
        /// </summary>
        private string m_Name = string.Empty;
        /// <summary>
        /// The postal code.
        /// </summary>
        private string m_PostalCode = string.Empty;
        /// <summary>
        /// The town.
        /// </summary>
        private string m_Town = string.Empty;
        /// <summary>
        /// The address.
        /// </summary>
        private string m_Address = string.Empty;
        /// <summary>
        /// The phone number.
        /// </summary>
        private string m_Phone = string.Empty;
        /// <summary>
        /// The fax number.
        /// </summary>
        private string m_Fax = string.Empty;
        /// <summary>
        /// The E-Mail address.
        /// </summary>
        private string m_EMail = string.Empty;
        /// <summary>
        /// Federal States in woich the company works.
        /// </summary>
        private List<string> m_WorkingRadius = new List<string>();
        /// <summary>
        /// The logo.
        /// </summary>
        private System.Drawing.Image m_Logo;
        /// <summary>
        /// The BusinessInfo.
        /// </summary>
        private BusinessSegmentInfo m_BusinessInfo = new BusinessSegmentInfo();



        private string m_Url = string.Empty;
        /// <summary>
        /// Holds the enum's zero value until set, and ReadEntry stores 0 when the attribute is
        /// missing or does not parse.
        /// </summary>
        private WorkingStatus m_WorkingStatus;


        private string m_JobTitle = string.Empty;


        private string m_Comment = string.Empty;

    }
}
