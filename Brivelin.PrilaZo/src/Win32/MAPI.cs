namespace Brivelin.PrilaZo.Win32
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Sends mail through the Simple MAPI of the system's mail client (mapi32.dll).
	/// </summary>
	public class MAPI
	{
		private const int MAPI_LOGON_UI = 0x1, MAPI_DIALOG = 0x8, MAPI_TO = 1;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private class MapiMessage
		{
			public int reserved;
			public string subject, noteText, messageType, dateReceived, conversationID;
			public int flags;
			public IntPtr originator;
			public int recipCount;
			public IntPtr recips;
			public int fileCount;
			public IntPtr files;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiRecipDesc
		{
			public int reserved, recipClass;
			public string name, address;
			public int eIDSize;
			public IntPtr entryID;
		}

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		private struct MapiFileDesc
		{
			public int reserved, flags, position;
			public string path, name;
			public IntPtr type;
		}

		[DllImport("mapi32.dll", CharSet = CharSet.Ansi)]
		private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

		private readonly List<string> attachments = new List<string>();
		private readonly List<string> recipientsTo = new List<string>();

		/// <summary>Adds a file to send with the mail.</summary>
		public bool AddAttachment(string path) { attachments.Add(path); return true; }

		/// <summary>Adds a recipient address of the mail.</summary>
		public bool AddRecipientTo(string address) { recipientsTo.Add(address); return true; }

		/// <summary>
		/// Opens the mail client's send dialog with the recipients, attachments, subject and body.
		/// Returns false when no mail client answers or the mail was not sent.
		/// </summary>
		public bool SendMailPopup(string subject, string body)
		{
			MapiMessage msg = new MapiMessage { subject = subject, noteText = body };
			List<Action> frees = new List<Action>();
			try
			{
				msg.recips = ToNative(recipientsTo.ConvertAll(a => new MapiRecipDesc { recipClass = MAPI_TO, name = a, address = "SMTP:" + a }), frees);
				msg.recipCount = recipientsTo.Count;
				msg.files = ToNative(attachments.ConvertAll(p => new MapiFileDesc { position = -1, path = p, name = Path.GetFileName(p) }), frees);
				msg.fileCount = attachments.Count;
				return MAPISendMail(IntPtr.Zero, IntPtr.Zero, msg, MAPI_LOGON_UI | MAPI_DIALOG, 0) == 0;
			}
			catch (DllNotFoundException ex)
			{
				Logging.Log(this, "SendMailPopup", ex);
				return false;
			}
			finally
			{
				frees.ForEach(free => free());
			}
		}

		/// <summary>
		/// The items as one native array; frees gets what releases it and the strings in it.
		/// </summary>
		private static IntPtr ToNative<T>(List<T> items, List<Action> frees) where T : struct
		{
			if (items.Count == 0) return IntPtr.Zero;
			int size = Marshal.SizeOf(typeof(T));
			IntPtr block = Marshal.AllocHGlobal(size * items.Count);
			for (int i = 0; i < items.Count; i++)
				Marshal.StructureToPtr(items[i], block + i * size, false);
			frees.Add(() =>
			{
				for (int i = 0; i < items.Count; i++)
					Marshal.DestroyStructure(block + i * size, typeof(T));
				Marshal.FreeHGlobal(block);
			});
			return block;
		}
	}
}
