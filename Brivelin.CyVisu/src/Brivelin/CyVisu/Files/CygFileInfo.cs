using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Globalization;
using System.Collections.Generic;
using System.Drawing;

namespace Brivelin.CyVisu.Files
{
    /// <summary>
    /// This class holds serializable information attached to a 3D object file.
    /// </summary>
    [Serializable]
    public class CygFileInfo : ISerializable, IDisposable
    {
        #region Constants
        /// <summary>
        /// Version written by GetObjectData; the deserializing constructor branches on 1, 2 and
        /// below 3, so a new layout needs a new number and a new branch there.
        /// </summary>
        private const int SERIALIZATION_INFO_VERSION = 3;
        #endregion

        #region Private Fields
        private CygObjectType _objectType = new CygObjectType();
        private Dictionary<int, string> _product = new Dictionary<int, string>();
        private Dictionary<int, string> _productLink = new Dictionary<int, string>();
        private Dictionary<int, string> _productLinkText = new Dictionary<int, string>();
        private Dictionary<int, string> _company = new Dictionary<int, string>();
        private Dictionary<int, string> _companyLink = new Dictionary<int, string>();
        private Dictionary<int, string> _companyLinkText = new Dictionary<int, string>();
        private Dictionary<int, string> _additionalInfo = new Dictionary<int, string>();
        private Dictionary<int, string> _comment = new Dictionary<int, string>();
        private int _infoVersion = SERIALIZATION_INFO_VERSION;
        private Dictionary<int, string> _toolTipTitle = new Dictionary<int, string>();
        private Dictionary<int, string> _toolTipText = new Dictionary<int, string>();
        private Image _toolTipImage = null;
        private int _cultureLCID;
        private bool _isDisposed = false;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        public CygFileInfo() : this(CygObjectType.NotSpecified)
        {
            _cultureLCID = CultureInfo.CurrentCulture.LCID;
        }

        /// <summary>
        /// Constructs a new instance of this class.
        /// </summary>
        /// <param name="objectType">the type of the 3D object</param>
        public CygFileInfo(CygObjectType objectType)
        {
            _objectType = objectType;
            _infoVersion = SERIALIZATION_INFO_VERSION;
            _toolTipImage = null;
        }

        /// <summary>
        /// Constructs an instance of this class from the serialization stream.
        /// </summary>
        /// <param name="info">a SerializationInfo object containing the information required to serialize the new instance</param>
        /// <param name="context">a StreamingContext object containing the source and destination of the serialized stream associated with the new instance</param>
        protected CygFileInfo(SerializationInfo info, StreamingContext context)
        {
            _objectType = (CygObjectType)info.GetValue("objectType", typeof(CygObjectType));

            _infoVersion = 0;
            // Only streams with more than nine members can carry "infoVersion"; smaller ones are
            // read as version 0, with no tooltip data and single strings per field.
            bool deserializeOldInfo = info.MemberCount > 9;
            if (deserializeOldInfo)
            {
                try
                {
                    _infoVersion = info.GetInt32("infoVersion");
                }
                catch
                {
                    // A stream that has many members but no readable "infoVersion" is treated like
                    // version 0 rather than failing.
                    deserializeOldInfo = false;
                }
            }
            if (deserializeOldInfo && _infoVersion == 2)
            {
                // Only version 2 stored a culture; versions 0, 1 and 3 fall back to LCID 1031. The
                // value is not written by GetObjectData, so after a round trip it is always 1031.
                _cultureLCID = info.GetInt32("CultureLCID");
            }
            else
            {
                _cultureLCID = 1031;
            }
            if (deserializeOldInfo && _infoVersion >= 1)
            {
                _toolTipImage = (Image)info.GetValue("toolTipImage", typeof(Image));
                // Versions 1 and 2 held one tooltip title and text, filed under
                // Dictionary.CurrentCultureLCID as the other single strings below. Version 3 reads
                // them from the dictionaries below.
                if (_infoVersion < 3)
                {
                    _toolTipTitle.Add(Dictionary.CurrentCultureLCID, info.GetString("toolTipTitle"));
                    _toolTipText.Add(Dictionary.CurrentCultureLCID, info.GetString("toolTipText"));
                }
            }
            else
            {
                _toolTipImage = null;
            }
            if (_infoVersion < 3)
            {
                // Before version 3 each field was a single string. All fields go under
                // Dictionary.CurrentCultureLCID, the key the getters read. Empty strings are left
                // out so the getter returns String.Empty for them.
                string text = info.GetString("product");
                if (!String.IsNullOrEmpty(text))
                    _product.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("productLink");
                if (!String.IsNullOrEmpty(text))
                    _productLink.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("productLinkText");
                if (!String.IsNullOrEmpty(text))
                    _productLinkText.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("company");
                if (!String.IsNullOrEmpty(text))
                    _company.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("companyLink");
                if (!String.IsNullOrEmpty(text))
                    _companyLink.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("companyLinkText");
                if (!String.IsNullOrEmpty(text))
                    _companyLinkText.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("additionalInfo");
                if (!String.IsNullOrEmpty(text))
                    _additionalInfo.Add(Dictionary.CurrentCultureLCID, text);
                text = info.GetString("comment");
                if (!String.IsNullOrEmpty(text))
                    _comment.Add(Dictionary.CurrentCultureLCID, text);
            }
            else
            {
                // Version 3 reads whole per-culture dictionaries, keyed by LCID, as GetObjectData
                // writes them.
                _product = (Dictionary<int, string>)info.GetValue("productDict", typeof(Dictionary<int, string>));
                _productLink = (Dictionary<int, string>)info.GetValue("productLinkDict", typeof(Dictionary<int, string>));
                _productLinkText = (Dictionary<int, string>)info.GetValue("productLinkTextDict", typeof(Dictionary<int, string>));
                _company = (Dictionary<int, string>)info.GetValue("companyDict", typeof(Dictionary<int, string>));
                _companyLink = (Dictionary<int, string>)info.GetValue("companyLinkDict", typeof(Dictionary<int, string>));
                _companyLinkText = (Dictionary<int, string>)info.GetValue("companyLinkTextDict", typeof(Dictionary<int, string>));
                _additionalInfo = (Dictionary<int, string>)info.GetValue("additionalInfoDict", typeof(Dictionary<int, string>));
                _comment = (Dictionary<int, string>)info.GetValue("commentDict", typeof(Dictionary<int, string>));
                _toolTipTitle = (Dictionary<int, string>)info.GetValue("toolTipTitleDict", typeof(Dictionary<int, string>));
                _toolTipText = (Dictionary<int, string>)info.GetValue("toolTipTextDict", typeof(Dictionary<int, string>));
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reads only the entry for the current culture. A missing entry gives String.Empty, never
        /// null; other cultures are not used as a fallback.
        /// </summary>
        private static string getValue(Dictionary<int, string> dictionary)
        {
            string result;
            dictionary.TryGetValue(Dictionary.CurrentCultureLCID, out result);
            return result ?? String.Empty;
        }

        /// <summary>
        /// Replaces any entry for the current culture, so setting the same culture twice does not
        /// throw on a duplicate key. A null value is stored as given.
        /// </summary>
        private static void setValue(Dictionary<int, string> dictionary, string value)
        {
            dictionary.Remove(Dictionary.CurrentCultureLCID);
            dictionary.Add(Dictionary.CurrentCultureLCID, value);
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the type of the 3D object
        /// </summary>
        public CygObjectType ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        /// <summary>
        /// Gets or sets the name of the product
        /// </summary>
        public string Product
        {
            get { return getValue(_product); }
            set { setValue(_product, value); }
        }

        /// <summary>
        /// Gets or sets the URL related to the product
        /// </summary>
        public string ProductLink
        {
            get { return getValue(_productLink); }
            set { setValue(_productLink, value); }
        }

        /// <summary>
        /// Gets or sets the text of the URL related to the product
        /// </summary>
        public string ProductLinkText
        {
            get { return getValue(_productLinkText); }
            set { setValue(_productLinkText, value); }
        }

        /// <summary>
        /// Gets or sets the name of the company
        /// </summary>
        public string Company
        {
            get { return getValue(_company); }
            set { setValue(_company, value); }
        }

        /// <summary>
        /// Gets or sets the URL of the company
        /// </summary>
        public string CompanyLink
        {
            get { return getValue(_companyLink); }
            set { setValue(_companyLink, value); }
        }

        /// <summary>
        /// Gets or sets the text of the URL of the company
        /// </summary>
        public string CompanyLinkText
        {
            get { return getValue(_companyLinkText); }
            set { setValue(_companyLinkText, value); }
        }

        /// <summary>
        /// Gets or sets additional information
        /// </summary>
        public string AdditionalInfo
        {
            get { return getValue(_additionalInfo); }
            set { setValue(_additionalInfo, value); }
        }

        /// <summary>
        /// Gets or sets a comment about the 3D file
        /// </summary>
        public string Comment
        {
            get { return getValue(_comment); }
            set { setValue(_comment, value); }
        }

        /// <summary>
        /// Gets or sets the title of a tooltip for this 3D object
        /// </summary>
        public string ToolTipTitle
        {
            get { return getValue(_toolTipTitle); }
            set { setValue(_toolTipTitle, value); }
        }

        /// <summary>
        /// Gets or sets the text of a tooltip for this 3D object
        /// </summary>
        public string ToolTipText
        {
            get { return getValue(_toolTipText); }
            set { setValue(_toolTipText, value); }
        }

        /// <summary>
        /// Gets or sets a tooltip image for this 3D object
        /// </summary>
        public Image ToolTipImage
        {
            get { return _toolTipImage; }
            set
            {
                // This object owns the image: the old one is disposed unless the same instance is
                // assigned again.
                if (_toolTipImage != null && _toolTipImage != value)
                    _toolTipImage.Dispose();
                _toolTipImage = value;
            }
        }
        #endregion

        #region Public Properties - attributes not saved
        
        /// <summary>
        /// Gets or sets the culture used in the information above
        /// </summary>
        public int CultureLCID
        {
            // Not serialized; after deserialization it holds the value chosen in the constructor.
            get { return _cultureLCID; }
            set { _cultureLCID = value; }
        }
        #endregion

        #region Protected Destructor

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources
        /// </summary>
        /// <param name="disposing">set to true to release both managed and unmanaged resources; false to releases only unmanaged resources</param>
        protected virtual void Dispose(bool disposing)
        {
            // The image is released only once and only on explicit disposal. There is no
            // finalizer, so disposing is always true here.
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (_toolTipImage != null)
                        _toolTipImage.Dispose();
                    _toolTipImage = null;
                }
            }
            _isDisposed = true;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Releases all resources owned by this image file information
        /// </summary>
        public void Dispose()
        {
            // GC.SuppressFinalize is not called because the class defines no finalizer.
            Dispose(true);
        }

        #endregion

        #region ISerializable Members

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">a SerializationInfo object containing the information needed to serialize the target object</param>
        /// <param name="context">a StreamingContext object containing the source and destination of the serialized stream associated with the target object</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes the current layout, version 3, whatever version was read, so older
            // data is upgraded on save.
            _infoVersion = SERIALIZATION_INFO_VERSION;
            info.AddValue("objectType", _objectType);
            info.AddValue("productDict", _product);
            info.AddValue("productLinkDict", _productLink);
            info.AddValue("productLinkTextDict", _productLinkText);
            info.AddValue("companyDict", _company);
            info.AddValue("companyLinkDict", _companyLink);
            info.AddValue("companyLinkTextDict", _companyLinkText);
            info.AddValue("additionalInfoDict", _additionalInfo);
            info.AddValue("commentDict", _comment);
            info.AddValue("infoVersion", _infoVersion);
            info.AddValue("toolTipTitleDict", _toolTipTitle);
            info.AddValue("toolTipTextDict", _toolTipText);
            // The image is stored directly and may be null.
            info.AddValue("toolTipImage", _toolTipImage);
        }
        #endregion
    }
}
