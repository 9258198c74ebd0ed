using System;

namespace Brivelin.CyCatalog.Addresses
{
    /// <summary>
    /// Event arguments for a search event
    /// </summary>
    public class AddressCatalogSearchEventArgs : EventArgs
    {

        /// <summary>
        /// The filter is held by reference, so a handler that changes its fields changes what the
        /// raiser sees after the event returns.
        /// </summary>
        private AddressDataFilter m_Filter;

        /// <summary>
        /// Initializes a new instance of the AddressCatalogSearchEventArgs class
        /// </summary>
        /// <param name="filter">The filter for the search</param>
        public AddressCatalogSearchEventArgs(AddressDataFilter filter)
        {
            // A null filter is stored as given; nothing here rejects it.
            m_Filter = filter;
        }

        /// <summary>
        /// Gets/Sets the AddressDataFilter to use
        /// </summary>
        public AddressDataFilter Filter
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }
    }
}
