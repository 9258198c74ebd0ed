using Brivelin.CyCore.Export;

namespace Brivelin.CyAEC
{
	/// <summary>
	/// Base of the reports of the building model (item list, room book, timber and roof lists):
	/// the derived writers fill the export table and variables, the report writer prints or
	/// exports them.
	/// </summary>
	public class AECReportWriter : ReportWriter
	{
		public AECReportWriter(ReportData reportData)
			: base(reportData)
		{
		}
	}
}
