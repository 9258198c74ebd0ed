using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.CyCore;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore {
	/// <summary>
	/// This class inherits from ViewMan providing
	/// view geometry specific functionality.
	/// </summary>
	[Serializable]
	public abstract class ViewManGeo : ViewMan {
		//
		//  MEMBERS
		//
		/// <summary>
		/// MEMBER: Defines whether the view manager is enabled.
		/// </summary>
		protected bool viewManagerEnabled = true;

		/// <summary>
		/// Initializes a new instance of <b>ViewManGeo</b>.
		/// </summary>
		/// <param name="doc">The document this view man belongs to.</param>
		public ViewManGeo(Document doc):base(doc)
		{
		}

		/// <summary>
		/// Initializes a new instance of <b>ViewManGeo</b>.
		/// </summary>
		/// <param name="source">The source to construct this instance from.</param>
		public ViewManGeo(ViewManGeo source):base(source)
		{	
		}//end Copy Constructor

		/// <summary>
		/// Constructor that is called when de-serializing object
		/// </summary>
		/// <param name="info">Serialization Info Structure</param>
		/// <param name="context">Streaming Context</param>
		protected ViewManGeo(SerializationInfo info, StreamingContext context):base(info, context) {
		}
		//end constructor

        /// <summary>
        /// Gets whether the viewman is enabled.
        /// </summary>
        public bool ViewManagerEnabled {
            // Set only by derived classes; ReInsertAllObjects reads it to decide whether to switch
            // updates off.
            get {
                return viewManagerEnabled;
            }
        }

        //
        //  VIEWMAN METHODS
        //
        public virtual void ReInsertAllObjects() {
            bool prevEnabled = false;
            // Updates are switched off only if they were on, so Enable is called only when this
            // method turned them off.
            if (viewManagerEnabled) {
                Disable(false);
                prevEnabled = true;
            }

            // A full removal (updateOnly false), unlike AdjustVisibility, which passes true.
            RemoveAllObjects(false);
            InsertAllObjects();

            if (prevEnabled) {
                Enable(true);
            }
        }
		//end ReInsertAllObjects

	}//end class ViewManGeo
}//end namespace Brivelin.CyCore
