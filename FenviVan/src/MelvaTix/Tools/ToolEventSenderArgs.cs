namespace FenviVan.MelvaTix.Tools
{
	/// <summary>
	/// Daten, die ein Werkzeug mit einem Ereignis weitergibt
	/// </summary>
	public class ToolEventSenderArgs
	{
		/// <summary>
		/// The payload is untyped; receivers cast it to whatever the sending tool passes.
		/// </summary>
		public object data;

		public ToolEventSenderArgs(object data)
		{
			this.data = data;
		}
	}
}
