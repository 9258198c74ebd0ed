/*
 * Exception for an expired license that logs itself as an error when it is created. Each public
 * constructor passes the assembly that called it, and log set to true, to the internal
 * constructor, which calls Initialize with that assembly before logging Message.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Licensing {
	[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
	public class LicenseExpiredException : BaseException {
		public LicenseExpiredException() : this("License expired.", null, Assembly.GetCallingAssembly(), true) {}

		public LicenseExpiredException(string message) : this(message, null, Assembly.GetCallingAssembly(), true) {}

		public LicenseExpiredException(string message, Exception inner) : this(message, inner, Assembly.GetCallingAssembly(), true) {}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		internal LicenseExpiredException(string message, Exception inner, Assembly sender, bool log) : base(message, inner) {
			Initialize(sender);
			if (log) {
				Logging.Log(null, Message, LoggingType.Error);
			}
		}
	}
}
