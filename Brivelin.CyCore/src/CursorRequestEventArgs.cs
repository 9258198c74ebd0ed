/*
 * Carries the tool that needs a cursor to event handlers. A handler may assign Cursor, which
 * starts as null.
 */
using System;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Cursors;

namespace Brivelin.CyCore
{
	public class CursorRequestEventArgs : EventArgs
	{
		private Tool _tool;
		private Cursor _cursor;

		public CursorRequestEventArgs(Tool tool)
		{
			this._tool = tool;
			this._cursor = null;
		}

		public Tool Tool
		{
			get
			{
				return this._tool;
			}
		}
		
		public Cursor Cursor
		{
			get
			{
				return this._cursor;
			}
			set
			{
				this._cursor = value;
			}
		}
	}
}
