/*
 * Passes edit requests for elements through one static event, which carries a description, a
 * sender and a data object in DortaRoEventArgs.
 */
using Brivelin.CyCore;

namespace DortaRo
{
    public class DortaRoEventArgs
    {
        public DortaRoEventDescription description;
        public object sender;
        public object data;

        public DortaRoEventArgs(DortaRoEventDescription description, object sender, object data)
        {
            this.description = description;
            this.sender = sender;
            this.data = data;
        }
    }


    public class DortaRo
    {
		public delegate void OnEditNcElements( DortaRoEventArgs args);
		public static event OnEditNcElements onEditNcElements;
		
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// With no subscribers the event is null and nothing happens; otherwise each handler runs
		/// synchronously in subscription order.
		/// </summary>
		static internal void RaiseEditNcElements( DortaRoEventArgs args )
		{
			if (onEditNcElements != null) onEditNcElements(args);
		}
    }
}
