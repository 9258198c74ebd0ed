/*
 * Holds a task's caption, click handler and keyboard shortcut as read-only values; the button
 * descriptor is set to null at construction and nothing in this class assigns it afterwards.
 */
using System;
using Brivelin.CyGUI;
using System.Windows.Forms;

namespace Brivelin.CyCore
{
	public class CustomTask
	{
		#region Fields

		private string m_TaskName;
		private EventHandler m_OnClick;
		private Shortcut m_Shortcut;
		private ButtonDescriptor m_Button;

		#endregion

		#region Constructors

		public CustomTask(string text, EventHandler onClick, Shortcut shortcut)
		{
			m_TaskName = text;
			m_OnClick = onClick;
			m_Shortcut = shortcut;
			m_Button = null;
		}

		#endregion


		#region Properties

		public string Text { get { return m_TaskName; } }
		public EventHandler OnClick { get { return m_OnClick; } }
		public Shortcut Shortcut { get { return m_Shortcut; } }
		public ButtonDescriptor ButtonDescription { get { return m_Button; } }

		#endregion
	}
}
