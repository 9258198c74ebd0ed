/*
 * Carries the result of a pick: the picked node, its root node, the hit position and whether the
 * position was snapped. The constructor also saves the mouse button and modifier-key state into a
 * bit field. The position is exposed as separate X, Y and Z values, which read 0 when it is null.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.PrilaZo;

namespace Brivelin.Preview
{
	/// <summary>
	/// Raised when an object is picked.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class ObjectPickedEventArgs : EventArgs, IObjectPickedEventArgs
	{
		/// <summary>
		/// Bit values combined into m_flags.
		/// </summary>
		private const int FlagLeftButton = 1;
		private const int FlagRightButton = 2;
		private const int FlagAlt = 4;
		private const int FlagShift = 8;
		private const int FlagControl = 16;

		private ISceneNode m_topNode;
		private ISceneNode m_subNode;
		private Vector3 m_position;
		private bool m_snapped;
		private int m_flags;
		
		public ObjectPickedEventArgs(ISceneNode node, Vector3 pos, 
			bool Snap, bool withFlags)
		{
			m_subNode = node;
			// TopNode is the root of the picked node, and null when nothing was picked.
			m_topNode = node != null ? node.Root : null;
			m_position = pos;
			m_snapped = Snap;
			m_flags = 0;

			// Information
			if(Control.MouseButtons == System.Windows.Forms.MouseButtons.Left)
			{
				m_flags |= FlagLeftButton;
			}

			if(Control.MouseButtons == System.Windows.Forms.MouseButtons.Right)
			{
				m_flags |= FlagRightButton;
			}

			// Modifiers are tested by mask, so a combination sets several bits. For example, a
			// left click with Ctrl+Shift gives 1 | 16 | 8 = 25.
			if((Control.ModifierKeys & Keys.Alt) == Keys.Alt)
			{
				m_flags |= FlagAlt;
			}

			if((Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				m_flags |= FlagControl;
			}

			if((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
			{
				m_flags |= FlagShift;
			}
		}

		public ISceneNode TopNode
		{
			get
			{
				return m_topNode;
			}
		}

		public ISceneNode SubNode
		{
			get
			{
				return m_subNode;
			}
		}

		public Vector3 Position
		{
			get
			{
				return m_position;
			}
		}

		public bool Snapped
		{
			get
			{
				return m_snapped;
			}
		}

		public double PositionX
		{
			get
			{
				if(m_position != null) 
				{
					return m_position.x;
				}

				return 0;
			}
		}

		public double PositionY
		{
			get
			{
				if(m_position != null) 
				{
					return m_position.y;
				}

				return 0;
			}
		}

		public double PositionZ
		{
			get
			{
				if(m_position != null) 
				{
					return m_position.z;
				}

				return 0;
			}
		}

		/// <summary>
		/// Gives Flags a fixed COM dispatch ID.
		/// </summary>
		[DispId(8)]
		public int Flags
		{
			get
			{
				return m_flags;
			}
		}
	}
}
