/*
 * Keeps a stack of tool constraints and applies them to points picked by a tool. ConstrainPoint is
 * the main path: an empty stack leaves the point alone, one constraint edits the caller's point in
 * place, and several run in turn over a copy whose final values are written back. Peek, Pop and
 * Clear return null or stop quietly on an empty stack. The activate and deactivate calls pass
 * through to every non-null entry.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolConstraintStack
	{
		protected Brivelin.CyCore.Collections.ToolConstraintCollStack toolConstraintCollStack;

		public ToolConstraintStack()
		{
			toolConstraintCollStack = new Brivelin.CyCore.Collections.ToolConstraintCollStack();
		}

		#region Methods

		public ToolConstraint Peek()
		{
			if (IsEmpty)
			{
				return null;
			}
			return toolConstraintCollStack.Peek();
		}

		/// <summary>
		/// Returns the first non-null entry, in the collection's enumeration order, whose type is
		/// constraintType or derives from it, or null when none matches.
		/// </summary>
		public ToolConstraint Peek(System.Type constraintType)
		{
			foreach (ToolConstraint toolConstraint in toolConstraintCollStack)
			{
				if (toolConstraint != null)
				{
					var testType = toolConstraint.GetType();
					if (testType == constraintType || testType.IsSubclassOf(constraintType))
					{
						return toolConstraint;
					}
				}
			}
			return null;
		}

		public ToolConstraint Pop()
		{
			if (IsEmpty)
			{
				return null;
			}
			return toolConstraintCollStack.Pop();
		}

		public void Push(ToolConstraint toolConstraint)
		{
			toolConstraintCollStack.Push(toolConstraint);
		}

		/// <summary>
		/// With several constraints each one works on the running copy in stack order, so later
		/// ones refine earlier results; the result is true if any applied.
		/// </summary>
		public bool ConstrainPoint(Tool tool, ref Brivelin.CyMath.Vector3 point)
		{
			if (IsEmpty)
			{
				return false;
			}
			if (toolConstraintCollStack.Count > 1)
			{
				// A null point is rejected before any copy is made, so no constraint in the loop
				// sees it.
				if (point == null)
				{
					return false;
				}
				var toolConstraintResult = false;
				var pointCopy = new Brivelin.CyMath.Vector3(point);
				foreach (ToolConstraint toolConstraint in toolConstraintCollStack)
				{
					if (toolConstraint != null && toolConstraint.ConstrainPoint(tool, ref pointCopy))
					{
						toolConstraintResult = true;
					}
				}
				// The caller's point object is updated from pointCopy rather than replaced, even
				// if a constraint swapped pointCopy through its ref parameter.
				point.CopyValuesFrom(pointCopy);
				return toolConstraintResult;
			}
			else
			{
				ToolConstraint toolConstraint = Peek();
				// A single constraint works on the caller's point directly.
				return toolConstraint != null && toolConstraint.ConstrainPoint(tool, ref point);
			}
		}
		#endregion Methods

		public void OnToolActivate(Tool tool)
		{
			foreach (ToolConstraint toolConstraint in toolConstraintCollStack)
			{
				if (toolConstraint != null)
				{
					toolConstraint.OnToolActivate(tool);
				}
			}
		}

		public void OnToolDeactivate(Tool tool)
		{
			foreach (ToolConstraint toolConstraint in toolConstraintCollStack)
			{
				if (toolConstraint != null)
				{
					toolConstraint.OnToolDeactivate(tool);
				}
			}
		}

		#region Misc Methods

		public void Clear()
		{
			while (!IsEmpty)
			{
				Pop();
			}
		}
		#endregion Misc Methods

		#region Properties
		public bool IsEmpty
		{
			get
			{
				return toolConstraintCollStack.Count == 0;
			}
		}
		#endregion Properties
	}
}
