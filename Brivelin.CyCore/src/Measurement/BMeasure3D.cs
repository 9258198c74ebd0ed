/*
 * Keeps two endpoints as a document object that can be serialized, cloned, moved and deleted, and
 * shows them as one measurement in the 3D view. The scene node is built lazily on the first
 * Insert3DRep and stays dispose-locked until Dispose unlocks and releases it. Move and the
 * IsSelected setter keep the node's measurements in step with the stored points and selection. The
 * rotate, mirror, transform and 2D overrides have empty bodies, so those calls leave the object as
 * it is.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyVisu.Public;
using Brivelin.CyVisu.Collections;
using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Measurement
{
	/// <summary>
	/// Represents a measurement between two 3D points. 
	/// </summary>
	[Serializable]
	public class BMeasure3D : BaseObject
	{
		/// <summary>
		/// Null until Insert3DRep first runs; after that it holds the single measurement built from
		/// p1 and p2.
		/// </summary>
		private ISceneNode visNode;
		private Vector3 p1;
		private Vector3 p2;
		private bool disposed = false;

		#region construction/destruction
		public BMeasure3D(Document doc, ViewMap3D viewMap, Vector3 pt1, Vector3 pt2) : base(doc)
		{
			this.p1 = (Vector3)pt1.Clone();
			this.p2 = (Vector3)pt2.Clone();
		}
		// Copy constructor
		public BMeasure3D(BMeasure3D source) : base(source)
		{
			this.p1 = (Vector3)source.p1.Clone();
			this.p2 = (Vector3)source.p2.Clone();
		}
		// deserialization constructor.
		protected BMeasure3D(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// The keys "P1" and "P2" must match the names written in GetObjectData.
			this.p1 = (Vector3)info.GetValue("P1", typeof(Vector3));
			this.p2 = (Vector3)info.GetValue("P2", typeof(Vector3));
		}
		protected override void Dispose(bool disposing)
		{
			try
			{
				// The flag turns repeated Dispose calls into no-ops for the scene node.
				if (!disposed)
				{
					if (disposing)
					{
						if (this.visNode != null)
						{
							// The node was locked in Insert3DRep, so it must be unlocked before
							// DisposeSceneNode.
							this.visNode.LockDispose = false;
							SceneManager.DisposeSceneNode(this.visNode);
							this.visNode = null;
						}
					}

					disposed = true;
				}
			}
			finally
			{
				// The finally block makes base.Dispose run even if releasing the scene node
				// throws.
				base.Dispose(disposing);
			}
		}
		#endregion construction/destruction
		#region BaseObject overrides
		public override object Clone()
		{
			BMeasure3D newObj = new BMeasure3D(this);
			// A clone is a distinct object, so it gets its own GUID; CloneUndo does not reassign
			// it.
			newObj.objectGuid = System.Guid.NewGuid();
			return newObj;
		}
		/// <summary>
		/// Store the data of this object.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			info.AddValue("P1", this.p1);
			info.AddValue("P2", this.p2);
		}
		
		public override bool IsMutableBy(Modifications modification)
		{
			// Any modification flags containing the Delete bit return true; every other
			// modification is refused.
			return ((modification & Modifications.Delete) != 0);
		}
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}
		/// <summary>
		/// Adds the undo entry before the points change, so anything it captures from this object
		/// shows the position before the move.
		/// </summary>
		public override void Move(Vector3 translation, bool createUndoEntry)
		{
			// transform the object and create an undo entry.
			if (createUndoEntry)
				this.Document.DocUndoManager.AddElement(this);
			p1.Translate(translation);
			p2.Translate(translation);

			// The displayed measurement positions are translated directly rather than rebuilt, so
			// view and data stay in step without recreating the node.
			if (visNode != null)
				foreach (Measurement3D measure in visNode.Measures)
				{
					measure.Position1.Translate(translation);
					measure.Position2.Translate(translation);
				}
		}
		public override void Rotate(Vector3 center, Vector3 axis, double angle, bool createUndoEntry)
		{
		}
		public override void Mirror(Vector3 center, Vector3 axis, bool createUndoEntry)
		{
		}
		public override void Mirror(Plane plane, bool createUndoEntry)
		{
		}
		public override void Transform(Matrix4 matrix, bool createUndoEntry)
		{
		}
		public override void Insert2DRep(ViewMan2D viewMan)
		{
		}
		public override void Insert3DRep(ViewMan3D viewMan)
		{
			if (this.visNode == null)
			{
				// The group node carries this object's GUID and is dispose-locked so only this
				// object's Dispose releases it.
				this.visNode = SceneManager.CreateGroupNode();
				this.visNode.GUID = ObjectGuid;
				this.visNode.LockDispose = true;

				Measurement3D newMeasure = new Measurement3D();
				newMeasure.Node1 = this.visNode;
				newMeasure.Node2 = this.visNode;
				newMeasure.Position1.CopyValuesFrom(this.p1);
				newMeasure.Position2.CopyValuesFrom(this.p2);
				newMeasure.Label = "";
				// Scales displayed distances by the presentation value of one length unit under
				// the current unit configuration.
				newMeasure.Factor = GlobalConfig.Units[(int)UnitType.Length].GetPresentationValue(1.0);
				newMeasure.Selected = IsSelected;
				this.visNode.Measures.Add(newMeasure);
			}

			// Runs on every call, so later insertions reuse the one node created the first time.
			viewMan.InsertVisualizationObject(this, visNode);
		}

		public override bool IsSelected
		{
			get
			{
				return base.IsSelected;
			}
			set
			{
				// The selection is pushed to existing measurements; before the node exists,
				// Insert3DRep copies IsSelected instead.
				base.IsSelected = value;
				if (this.visNode != null)
					foreach (Measurement3D measure in visNode.Measures)
						measure.Selected = value;
			}
		}
		public override object CloneUndo()
		{
			return new BMeasure3D(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			switch (nameCase)
			{
				case TypeNameCase.Singular:
					return ResourceHelper.GetString("strMeasure3DSingular");
				case TypeNameCase.Plural:
					return ResourceHelper.GetString("strMeasure3DPlural");
				case TypeNameCase.Genitive:
					return ResourceHelper.GetString("strMeasure3DGenitive");
				// Any other case falls back to the base class naming.
				default:
					return base.GetTypeName(nameCase);
			}
		}
		#endregion BaseObject overrides
		#region properties
		public Vector3 P1
		{
			get
			{
				return p1;
			}
		}
		public Vector3 P2
		{
			get
			{
				return p2;
			}
		}
		#endregion properties
	}
}
