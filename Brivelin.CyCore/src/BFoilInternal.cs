using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;

namespace Brivelin.CyCore
{
	/// <summary>
	/// This class is intended for use by CyDesigner plugin developers.  It represents an internal foil 
	/// that has no foil properities.
	/// </summary>
	[Serializable()]
	public class BFoilInternal : BFoil
	{
		#region Constructors

		/// <summary>
		/// See comments for over-ridden constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="name"></param>
		/// <param name="workingPlane"></param>
		public BFoilInternal(Document doc, string name, WorkingPlane workingPlane) 
			: base(doc, name, workingPlane, false)
		{
		}

		/// <summary>
		/// Copy constructor.  This object must be located inside a document to emit a 
		/// "BaseObjectEventDescription.ObjectApplyData" event.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		public BFoilInternal(BFoilInternal source)
			: base(source)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected BFoilInternal(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new version of object that can be written to the Undo/Redo stack.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			return new BFoilInternal(this);
		}

		/// <summary>
		/// Create a copy of object.  Note that the Guid with be re-created.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			BFoilInternal clonedObject = new BFoilInternal(this);
			clonedObject.objectGuid = System.Guid.NewGuid();
			return clonedObject;
		}

		#endregion
	}
}
