using System;
using System.Runtime.Serialization;
using Brivelin.CyMath;
using Brivelin.CyCore.UndoRedo;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore
{
	/// <summary>
	/// This class is intended for use by CyDesigner plugin developers.  It represents a 
	/// shell foil.
	/// </summary>
	[Serializable()]
	public class BFoilShell : BFoil
	{
		#region Constructors

		/// <summary>
		/// See comments for over-ridden constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="workingPlane"></param>
		public BFoilShell(Document doc, WorkingPlane workingPlane)
			: base(doc, ResourceHelper.GetString("strFoilShellName"), workingPlane, true, true)
		{
		}

		/// <summary>
		/// Copy constructor.  This object must be located inside a document to emit a 
		/// "BaseObjectEventDescription.ObjectApplyData" event.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		public BFoilShell(BFoilShell source)
			: base(source)
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected BFoilShell(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region Methods

		// Called when data is applied to dialog sheets.  In this case hier to move the underlying objects.
		protected override void OnAppliedData(AppliedDataEventArgs eventArgs)
		{
			// Get movement prior to applying data
			double prevOriginZ = workingPlane.PlanePoint.z;
			
			// Save settings
			base.OnAppliedData(eventArgs);

			// Now move the underlying objects...
			FoilProperties foilProps = this.objectProps.GetTypedObject(typeof(FoilProperties)) as FoilProperties;
			if (foilProps != null)
			{
				// The objects are moved by the change in level. For example, going from level 2.0
				// to 3.5 moves each object by 0 0 1.5. Changes near zero move nothing.
				double dZ = foilProps.Level - prevOriginZ;
				if (!Util.NearZero(dZ))
				{
					Vector3 v = new Vector3(0, 0, dZ);
					foreach (IBaseObject obj in baseObjectList)
					{
						// The Move flag is passed as false for every object.
						obj.Move(v, false);
					}
				}
			}
		}
		#endregion

		#region ICloneable Members

		/// <summary>
		/// Creates a new version of object that can be written to the Undo/Redo stack.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			return new BFoilShell(this);
		}

		/// <summary>
		/// Create a copy of object.  Note that the Guid with be re-created.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			BFoilShell clonedObject = new BFoilShell(this);
			clonedObject.objectGuid = System.Guid.NewGuid();
			return clonedObject;
		}

		#endregion

		#region IFoilUpdate Members

		public override void FinalizeMutationUpdate(BaseObjectCollList objects, FoilUpdateResult initializeResult)
		{
			// Compute intersections for ALL mutation targets.  
			foreach (IBaseObject obj in objects)
			{
				BaseObject batchObj = (BaseObject) obj;
				if (object.ReferenceEquals(batchObj.Foil, this))
				{
					IMutatorTarget foilObjTarget = batchObj as IMutatorTarget;
					if (foilObjTarget != null)
					{
						// When the update comes from a removal, only objects that were already
						// mutated are mutated again. Otherwise the mutated state is reset and
						// recomputed from the current intersections.
						if (initializeResult != null && initializeResult.UpdateReason == BaseObjectEventDescription.ObjectDocRemoved)
						{
							if (foilObjTarget.HasBeenMutated)
								foilObjTarget.DoMutation();
						}
						else
						{
							// Assume before state unmutated.
							foilObjTarget.HasBeenMutated = false;
							if (foilObjTarget.IsIntersectedByMutator())
								foilObjTarget.DoMutation();
						}
					}
				}
			}

			// Allow ViewMans to re-assemble mutated objects.
			if (initializeResult != null && initializeResult.EnableAllViewMans)
			{
				// Re-enabling is suppressed in the base call and restored afterwards, so views are
				// enabled exactly once, at the end of this method.
				initializeResult.EnableAllViewMans = false;
				base.FinalizeMutationUpdate (objects, initializeResult);
				initializeResult.EnableAllViewMans = true;
			}
			else
			{
				base.FinalizeMutationUpdate (objects, initializeResult);
			}

			// Done updating view mans.
			if (initializeResult != null && initializeResult.EnableAllViewMans)
				this.objectDocument.EnableAllViewMans(true);
		}
		#endregion
	}
}
