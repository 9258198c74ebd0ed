#region Using Directives

using Brivelin.CyMath;
using Brivelin.PrilaZo;

#endregion 

namespace Brivelin.PlugIns.QuantitySurvey
{
	///<summary>
    /// This class holds the information of an element
    ///</summary>
    public class ElementInfo
    {
        #region Fields

        /// <summary>
        /// Content is kept as text; numeric input is rounded and converted once, in the
        /// constructor.
        /// </summary>
        private readonly string _Text;
        private readonly string _Content;
        private readonly UnitType _UnitType;

        #endregion

        #region Constructor

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="text">The element text</param>
        ///<param name="content">The element value</param>
        ///<param name="unitType">The element unit type</param>
        public ElementInfo(string text, double content, UnitType unitType)
            : this(text, 
                        Util.Round(content, GlobalConfig.Units[(int)unitType].PresentationDescription.MaxDecimalPlaces).ToString(), 
                        unitType)
        {
            
        }

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="text">The element text</param>
        ///<param name="content">The element value</param>
        ///<param name="unitType">The element unit type</param>
        public ElementInfo(string text, string content, UnitType unitType)
        {
            this._Text = text;
            this._Content = content;
            this._UnitType = unitType;
        }

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="text">The element text</param>
        ///<param name="content">The element value</param>
        public ElementInfo(string text, string content)
        {
            this._Text = text;
            this._Content = content;
            this._UnitType = global::Brivelin.PrilaZo.UnitType.None;
        }

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="text">The element text</param>
        public ElementInfo(string text)
            : this(text, null)
        {
            // Here content stays null and the unit is UnitType.None.
        }

        #endregion
       
        #region Properties

        ///<summary>
        /// The element text
        ///</summary>
        public string Text
        {
            get { return this._Text; }
        }

        ///<summary>
        ///The element content
        ///</summary>
        public string Content
        {
            get { return this._Content; }
        }

        ///<summary>
        ///The element unit type
        ///</summary>
        public string UnitType
        {
            get 
            {
                // No unit gives an empty token, so callers can append it without a null check.
                if (this._UnitType == global::Brivelin.PrilaZo.UnitType.None)
                {
                    return string.Empty;
                }
                // The unit type's integer value is used as an index into GlobalConfig.Units, so it
                // must be a valid position there.
                return GlobalConfig.Units[(int)this._UnitType].PresentationDescription.Token;
            }
        }

        #endregion
    }
}
