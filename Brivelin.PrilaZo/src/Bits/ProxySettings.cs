/*
 * Reads a job's proxy usage, proxy list and bypass list once at construction and lets callers edit
 * these local copies. All three are written back to the job only when Update is called.
 */
namespace Brivelin.PrilaZo.Bits
{
	public class ProxySettings
	{
		internal ProxySettings(IBackgroundCopyJob e)
		{
			this.backgroundCopyJob = e;
			e.GetProxySettings(out this.proxyUsage,
							   out this.proxyList,
							   out this.proxyBypassList);
		}

		/// <summary>
		/// ProxyUsage and BG_JOB_PROXY_USAGE are converted by plain casts, so their numeric values
		/// must line up.
		/// </summary>
		public ProxyUsage ProxyUsage
		{
			get
			{
				return (ProxyUsage)proxyUsage;
			}

			set
			{
				proxyUsage = (BG_JOB_PROXY_USAGE)value;
			}
		}

		public string ProxyList
		{
			get
			{
				return this.proxyList;
			}

			set
			{
				this.proxyList = value;
			}
		}

		public string ProxyBypassList
		{
			get
			{
				return proxyBypassList;
			}

			set
			{
				proxyBypassList = value;
			}
		}

		/// <summary>
		/// Sends the current local values, whether edited or not, in one SetProxySettings call.
		/// </summary>
		public void Update()
		{
			this.backgroundCopyJob.SetProxySettings(this.proxyUsage,
													this.proxyList,
													this.proxyBypassList);
		}

		private readonly IBackgroundCopyJob backgroundCopyJob;
		private string proxyBypassList;
		private string proxyList;
		private BG_JOB_PROXY_USAGE proxyUsage;
	}
}
