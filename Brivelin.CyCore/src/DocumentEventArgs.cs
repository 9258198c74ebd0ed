/*
 * Event data carrying the single document that an event concerns.
 */
using System;

namespace Brivelin.CyCore
{
	public class DocumentEventArgs : EventArgs
	{
		Document document;
		public DocumentEventArgs(Document document)
		{
			this.document = document;
		}

		public Document Document
		{
			get
			{
				return document;
			}
		}
	}
}
