/*
 * Event data holding a pen width before and after a change, both set only in the constructor.
 */
namespace Brivelin.CyGUI.Controls
{
	using System;

	public class PenWidthChangedEventArgs : System.EventArgs
	{
		public PenWidthChangedEventArgs( float oldPenWidth, float newPenWidth )
		{
			_oldPenWidth=oldPenWidth;
			_newPenWidth=newPenWidth;
		}

		private float _oldPenWidth, _newPenWidth;

		public float OldPenWidth{ get { return _oldPenWidth; }}
		public float NewPenWidth{ get { return _newPenWidth; }}
	}
}
