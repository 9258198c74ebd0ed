/*
 * Carries a document and an exception stack in a cancelable event, so handlers can inspect both
 * and set Cancel to stop the action.
 */
using System.ComponentModel;
using Brivelin.PrilaZo.IO;

namespace Brivelin.CyCore
{
	public class DocumentCancelEventArgs : CancelEventArgs
	{
		private readonly Document document;
		private readonly ExceptionStack bugStack;

		public DocumentCancelEventArgs(Document document, ExceptionStack bugStack)
		{
			this.document = document;
			this.bugStack = bugStack;
		}

		public Document Document
		{
			get
			{
				return this.document;
			}
		}

		public ExceptionStack BugStack
		{
			get
			{
				return this.bugStack;
			}
		}
	}
}
