using System.Collections.Generic;
using Brivelin.CyAEC.Elements; 
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.UndoRedo;

namespace FenviVan.MelvaTix.Elements.Common
{
	/// <summary>
	/// A treeundo
	/// </summary>
	public class TreeUndoEntry
	{
		#region members

		private Document m_doc;
		private List<BaseObject> m_Eles;
		bool m_bUndoClosed = false;

		#endregion

		#region constructor/destructor

		/// <summary>
		/// The constructor opens an undo entry at once. Every instance should be closed with
		/// CloseEntry; otherwise only the finalizer closes it, at a time chosen by garbage
		/// collection.
		/// </summary>
		public TreeUndoEntry(Document doc, UndoManager.UndoType undoType, string undoText)
		{
			m_doc = doc;
			m_Eles = new List<BaseObject>();
			m_doc.DocUndoManager.OpenEntry(undoType, undoText);
		}

		~TreeUndoEntry()
		{
			if (!m_bUndoClosed)
			{
				CloseEntry();
			}
		}

		#endregion

		#region undo related functions

		/// <summary>
		/// Adds an undo element to the undo entry.
		/// </summary>
		/// <param name="ele"></param>
		public void AddUndoElement(BaseObject ele)
		{
			// AEC elements are recorded by their root, with no duplicates. An element without a
			// root, and any non-AEC object, is added without a duplicate check.
			AECElement aecEle = ele as AECElement;
			if (aecEle != null)
			{
				AECElement aecRoot = aecEle.GetRoot();
				if (aecRoot != null)
				{
					if (!m_Eles.Contains(aecRoot))
					{
						m_Eles.Add(aecRoot);
					}
				}
				else
				{
					m_Eles.Add(aecEle);
				}
			}
			else
			{
				m_Eles.Add(ele);
			}
		}

		/// <summary>
		/// Adds an undo elementlist to the undo entry.
		/// </summary>
		/// <param name="objList"></param>
		public void AddUndoElementList(BaseObjectCollList objList)
		{
			BaseObject obj;
			foreach (IBaseObject iObj in objList)
			{
				// Throws InvalidCastException if an item is not a BaseObject.
				obj = (BaseObject)iObj;
				AddUndoElement(obj);
			}
		}

		/// <summary>
		/// Closes the undo entry.
		/// </summary>
		public void CloseEntry()
		{
			// Repeated calls do nothing. Elements reach the undo manager only here, in the order
			// they were added.
			if (!m_bUndoClosed)
			{
				foreach (BaseObject ele in m_Eles)
				{
					m_doc.DocUndoManager.AddElement(ele);
				}

				m_doc.DocUndoManager.CloseEntry();
			}

			m_bUndoClosed = true;
		}

		/// <summary>
		/// Gets the element list.
		/// </summary>
		/// <value>
		/// The element list.
		/// </value>
		public List<AECElement> AECElementList
		{
			get
			{
				// Builds a new list on every call; non-AEC entries are left out.
				List<AECElement> list = new List<AECElement>();
				foreach (BaseObject obj in m_Eles)
				{
					AECElement unknownEle = obj as AECElement;
					if (unknownEle != null)
					{
						list.Add(unknownEle);
					}
				}
				return list;
			}
		}
		#endregion
	}
}
