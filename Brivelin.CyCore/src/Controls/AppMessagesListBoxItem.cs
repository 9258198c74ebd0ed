using System;

using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore.Controls {
    public class AppMessagesListBoxItem {
        #region Fields
        private readonly string identifier;
        private bool state;
        #endregion Fields
        
        #region Constructors
        public AppMessagesListBoxItem(string identifier, bool state) {
            this.identifier = identifier;
            this.state      = state;
        }
        #endregion Constructors
        
        #region Properties
        public string Identifier {
            get {
                return identifier;
            }
        }
        public bool State {
            get {
                return state;
            }
            set {
                state = value;
            }
        }
        #endregion Properties
        
        #region Overrides
        /// 
        /// Called when it is necessary to convert an Object<BR>
        /// to a <see cref="String"/> about to be displayed<BR>
        /// in a list.<BR>
        /// 
        /// Returns the application message registered for the identifier, otherwise the identifier itself.<BR>
        /// 
        /// 
        /// The list item instance as string.
        /// 
        public override string ToString() {
            string additional;
            
            if (Application.AppMessages.TryGetValue(identifier, out additional)) {
                return additional;
            }
            return identifier;
        }
        #endregion Overrides
    }
}
