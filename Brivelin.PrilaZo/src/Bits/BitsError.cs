/*
 * Holds the details of a failed transfer, read once from an IBackgroundCopyError when the object
 * is built. The descriptions come back in the current UI language, and each property afterwards
 * returns the stored value.
 */
namespace Brivelin.PrilaZo.Bits
{
	using System.Globalization;

	/// <summary>
	/// The error a job stopped on: what failed, where, and over which protocol.
	/// </summary>
	public class BitsError
	{
		private readonly string description;
		private readonly string contextDescription;
		private readonly string protocol;
		private readonly int errorCode;

		internal BitsError(IBackgroundCopyError error)
		{
			// The LCID of the current UI culture selects the language of both descriptions.
			uint languageId = (uint)CultureInfo.CurrentUICulture.LCID;
			BG_ERROR_CONTEXT context;
			// The error code is the HRESULT that GetError reports.
			error.GetError(out context, out errorCode);
			error.GetErrorDescription(languageId, out description);
			error.GetErrorContextDescription(languageId, out contextDescription);
			error.GetProtocol(out protocol);
		}

		public string Description
		{
			get { return description; }
		}

		public string ContextDescription
		{
			get { return contextDescription; }
		}

		public string Protocol
		{
			get { return protocol; }
		}

		public int ErrorCode
		{
			get { return errorCode; }
		}
	}
}
