using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Tools.MultiSelection
{
	#region MultiSelectionModification class

	/// <summary>
	/// Per-object state for one object in a multi-selection modification.
	/// </summary>
	public class MultiSelectionModification
	{
		#region Constructors

		/// <summary> Construction from base object. </summary>
		public MultiSelectionModification(BaseObject baseObject)
		{
			this.baseObject = baseObject;
			// Each point is its own Vector3 and the fields are readonly, so they can only change
			// in place, never be replaced.
			this.mutationOrigin = new Vector3();
			this.lastCurrentPoint = new Vector3();
			this.currentPoint = new Vector3();
			this.toolConstraintStack = new ToolConstraintStack();
			// The cursor starts null and the multi-selection cursor skips it until one is
			// assigned.
			this.cursor = null;
		}

		#endregion Constructors

		#region Properties

		/// <summary> The base object. </summary>
		public BaseObject TransformableObject
		{
			get
			{
				return this.baseObject;
			}
		}

		/// <summary> The mutation origin. </summary>
		public Vector3 MutationOrigin
		{
			get
			{
				return this.mutationOrigin;
			}
		}

		/// <summary> The last current point. </summary>
		public Vector3 LastCurrentPoint
		{
			get
			{
				return this.lastCurrentPoint;
			}
		}

		/// <summary> The current point. </summary>
		public Vector3 CurrentPoint
		{
			get
			{
				return this.currentPoint;
			}
		}

		/// <summary> The tool constraint stack. </summary>
		public ToolConstraintStack ToolConstraintStack
		{
			get
			{
				return this.toolConstraintStack;
			}
		}

		/// <summary> The cursor. </summary>
		public Cursor Cursor
		{
			get
			{
				return this.cursor;
			}
			set
			{
				this.cursor = value;
			}
		}

		#endregion Properties

		#region Data members

		private readonly BaseObject baseObject;
		private readonly Vector3 mutationOrigin;
		private readonly Vector3 lastCurrentPoint;
		private readonly Vector3 currentPoint;
		private readonly ToolConstraintStack toolConstraintStack;
		private Cursor cursor;

		#endregion Data members
	}

	#endregion MultiSelectionModification class
}
