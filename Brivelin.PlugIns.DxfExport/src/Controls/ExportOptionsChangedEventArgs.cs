/*
 * Event data carrying the ExportOptions object that changed; the reference is fixed at
 * construction and is read-only.
 */
using System;

namespace Brivelin.PlugIns.DxfExport.Controls
{
	public class ExportOptionsChangedEventArgs : EventArgs
	{
		private readonly ExportOptions exportOptions;

		internal ExportOptionsChangedEventArgs(ExportOptions exportOptions)
		{
			this.exportOptions = exportOptions;
		}

		public ExportOptions ExportOptions
		{
			get { return this.exportOptions; }
		}
	}
}
