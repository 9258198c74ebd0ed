using System;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.PlugIn
{
    /// <summary>
    /// Special exception indicating PlugIn load problems.
    /// </summary>
    public class PlugInLoadException : BaseException
    {
        #region Fields

        /// <summary>
        /// The name of the concerned plug-in.
        /// </summary>
        private string plugInName = "";

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plugInName">The name of the concerned plug-in.</param>
        /// <param name="inner">Inner exception.</param>
        public PlugInLoadException(string plugInName, Exception inner) : base(plugInName, inner) 
        {
            // A null name leaves the field as "", so PlugInName is never null. The base class
            // still receives the raw argument as its message.
            if (plugInName != null)
            {
                this.plugInName = plugInName;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The name of the concerned plug-in.
        /// </summary>
        /// <returns>The name of the concerned plug-in.</returns>
        public string PlugInName
        {
            get
            {
                return this.plugInName;
            }
        }
        #endregion
    }
}
