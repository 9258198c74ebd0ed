/*
 * Defines the enums that describe a background transfer job: its state, priority, type,
 * notification flags, owner, proxy use, RPC authentication and impersonation levels, and peer
 * caching, plus an internal copy of the peer caching flags.
 */
using System;

namespace Brivelin.PrilaZo.Bits
{
	#region BITS data services

	/// <summary>
	/// Members take 0 to 8 in declaration order; Completed shares 7 with Acknowledged, and
	/// Undefined is set to 100, outside that run.
	/// </summary>
	public enum JobState
	{
		Queued,
		Connecting,
		Transferring,
		Suspended,
		Error,
		TransientError,
		Transferred,
		Acknowledged,
		Cancelled,

		/// <summary>
		/// A job ended by Complete, as Acknowledged.
		/// </summary>
		Completed = Acknowledged,

		/// <summary>
		/// No state known.
		/// </summary>
		Undefined = 100
	}

	public enum JobPriority
	{
		ForeGround,
		High,
		Normal,
		Low
	}

	public enum JobType
	{
		Download,
		Upload,
		UploadReply,
		Unknown
	}

	[Flags]
	public enum NotificationFlags
	{
		JobTransferred = 0x0001,
		JobErrorOccured = 0x0002,
		NotificationDisabled = 0x0004,
		JobModified = 0x0008
	}

	public enum JobOwner
	{
		CurrentUser,
		AllUsers
	}

	public enum ProxyUsage
	{
		Preconfig,
		NoProxy,
		Override,
		AutoDetect
	}

	[Flags]
	public enum RpcAuthnLevel
	{
		Default = 0,
		None = 1,
		Connect = 2,
		Call = 3,
		Pkt = 4,
		PktIntegrity = 5,
		PktPrivacy = 6
	}

	public enum RpcImpLevel
	{
		Default = 0,
		Anonymous = 1,
		Identify = 2,
		Impersonate = 3,
		Delegate = 4
	}

	[Flags]
	internal enum PEER_CACHING_FLAGS : uint
	{
		BG_JOB_ENABLE_PEERCACHING_CLIENT = 0x00000001,
		BG_JOB_ENABLE_PEERCACHING_SERVER = 0x00000002
	}

	/// <summary>
	/// Bit values match PEER_CACHING_FLAGS, so a value converts between the public and internal
	/// types by a plain cast.
	/// </summary>
	[Flags]
	public enum PeerCachingFlags
	{
		ClientPeerCaching = 0x00000001,
		ServerPeerCaching = 0x00000002
	}

	#endregion
}
