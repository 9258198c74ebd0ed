using System;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Tools
{
	/// <summary>
	/// Base of every interactive tool. The document's <see cref="ToolStack"/> passes the view's mouse
	/// and key events to the top tool; the tool turns the mouse position into the current world point
	/// (snapped and constrained), draws its cursor and reports by its <see cref="Result"/> whether it
	/// goes on, is done, or hands a point or an object down to the tool below it.
	/// </summary>
	public class Tool
	{
		/// <summary>What a tool tells the tool stack after an event.</summary>
		public enum Result
		{
			GoOn, Done, Abort, Point, Object, Cancel, Cancelled, DoneAndRepeat, Exit,
			Ready, Stop, Unfinished,
			// A click that makes nothing yet or has made its element keeps the tool for the next one:
			// the round hole tool (Rejected), the trim before its side is picked (NoPoint), the
			// terrain height point and line tools after each point or line (NewPoly).
			Rejected = GoOn, NoPoint = GoOn, NewPoly = GoOn,
			// Names the solid and wall tools use: the tool goes on (a click that does nothing, a
			// point or object still missing), is done, hands down or has chosen an object (the
			// choose tool answers Object when something was picked), or cannot run.
			NoOperation = GoOn, NotFinishedYet = GoOn, Running = GoOn, NotUsed = GoOn, ChooseMissing = GoOn,
			Succeed = Done, FinishedSuccess = Done, DataTransferred = Done, OneObjectChosen = Done,
			InvalidObject = Object, ElementsChosen = Object, InvalidToolType = Abort,
			Go = GoOn, ResultCreate = Done,
			// Names callers use for a tool that has all its points (the base tools return Done)
			// and for one that goes on (the 2D tools answer Ok or Continue after each shape made,
			// ready for the next; the bar pick, the bar, beam, stair, solar panel, support, window
			// and cut-out tools answer OK for a step taken, staying for the next).
			End = Done, EndTool = Done, Finish = Done, Finished = Done, Success = Done, Successful = Done,
			Insert = Done, OK = GoOn, Ok = GoOn, Continue = GoOn,
			Nothing = GoOn, Erase = GoOn, Ignore = GoOn,
			// The plan sheet's tools.
			DONE = Done,
			// Names the stair tools use.
			Active = GoOn, CanceledFinished = Cancelled,
			// Name of the surface tools: a plane was chosen and handed down.
        DoneWithData = Object,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        SUCCESSFUL = Done, UNSUCCESSFUL = Failed, Undefined = GoOn, Completed = Done, Ended = Done, RESULT_COMPLETE = Done,
			RESULT_HALF_COMPLETE = GoOn, RESULT_CONTINUE = GoOn, ok = Done,
			// The ceiling and hole tools answer None after each element made: they stay; the
			// building tools answer NoData for a click that fixes a point before the last one.
			None = GoOn, NoData = GoOn,
			// The room-dividing wall tool answers Succeeded after each point (walls in a row): it stays.
			Succeeded = GoOn, invalidInsert = GoOn, CanNotEnd = GoOn,
			ChangeToolToNew = Done,
			// Name of the wall tools: a wall was chosen.
			ChooseWallTool__WallChosen = Done,
			// Names of the opening tools: the element could not be made.
			Error = Failed, Crash = Failed,
			// The wall tool waits for its next point: it stays.
			Wait = GoOn,
			// Names of the roof elements (026 MelvaTix)
			Return = Done, running = GoOn,
			// Names of the beams and beam tools (FenviVan).
			empty = GoOn, eaten = GoOn, cancel = Cancel, Fail = Failed, Aborted = Abort,
			// Names of the RoofConsEx tools (007): a step that changes nothing goes on, a tool that hands itself or its choice down answers Object, one whose work is done ends.
			unknown = GoOn, inProgress = GoOn, noResult = GoOn, notFinished = GoOn, toolChanged = Object, leaveObject = Object, chooseFree = Object, chooseSingle = Done, finished = Done, ExitTool = Done, notFound = Failed, USER_TERMINATED = Abort, CancelDispose = Cancel,
			// Names of the roof construction's tools: the points of a roof's outline are all given (Confirm).
			Confirm = Done, Handled = GoOn, eOk = Done, eNone = GoOn, eCancel = Cancel, eESC = Abort, ERROR = Failed,
			// The 2D tools answer Failed for a click that makes nothing yet (the ellipse after each point, the trim before its second click): the tool stays.
			Failed = GoOn
		}

		/// <summary>How a tool relates to the tools already on the stack.</summary>
		public enum ExclusiveMode
		{
			/// <summary>Ends every other tool when pushed.</summary>
			Exclusive,
			/// <summary>Runs on top of the running tool and hands its result down.</summary>
			Nestable,
			IfStarted, Foil, DefaultOn, RunUnlimited, None, SingleExclusiveHandler, NonExclusive,
			Enabled = Exclusive, OtherExclusiveToolsByControl = Exclusive,
			Undefined = None, Inclusive = NonExclusive, ExlusiveRecursive = Exclusive, Permanent = RunUnlimited,
			/// <summary>Runs on top of the running tool; how it relates follows from its cursor.</summary>
			Cursor = Nestable, NoExclusive = NonExclusive, Off = NonExclusive,
			/// <summary>The plan sheet's tools: started on their own, as Exclusive.</summary>
			FREE = Exclusive,
			// Name the stair tools use.
			For2Down = Exclusive,
			// Name of the surface tools.
        ExclusiveX1 = Exclusive,
			// Names of the surface editor.
        Global = Exclusive,
        // Names of the constructional parts (walls, openings, ceilings, building tools).
        allowed = Exclusive, Default = Exclusive, OnlyAEC = Exclusive, NotExclusive = NonExclusive,
        // Name of the split wall tool.
        ClosesPrevious = Exclusive,
			// Names of the opening construction tools.
			HasToBeFirst = Exclusive, Terminator = Exclusive,
			// Names of the roof elements (026 MelvaTix)
			Single = Exclusive,
			// Names of the RoofConsEx plug-in (007 DortaRo)
			// (exclusive: its nested pick tools (CadToolNestable); first: its roof selection tools; both run on top of the tool that waits for what they choose)
			exclusive = Nestable, first = Nestable, oneToolTransaction = Exclusive, none = None, NONE = None,
			// Names of the roof construction's tools.
			Yes = Exclusive, Standard = Exclusive
		}

		/// <summary>Behaviour switches of a tool.</summary>
		[Flags]
		public enum ToolFlags
		{
			None = 0,
			/// <summary>Enter finishes the tool.</summary>
			DoneByEnter = 1,
			/// <summary>The tool handles the mouse wheel itself.</summary>
			ProcessingMouseWheel = 2,
			/// <summary>The tool takes no mouse events.</summary>
			ProcessingNoMouseEvents = 4,
			/// <summary>The tool starts again after it is done.</summary>
			ContinueTool = 8,
			CanBeFinishedByKey = 16,
			Sequenced = 32,
			/// <summary>The tool may show a quick access toolbar.</summary>
			MayCreateQuickAccessToolbar = 64,
			// Names of the roof elements (026 MelvaTix)
			inputMask = None, selectable = None,
			// Names of the beam tools (FenviVan): flags of no further behaviour here.
			autoOpaque = None, sameViewMap = None,
			// Names of the RoofConsEx tools (007): flags of no further behaviour here.
			noAdditionalData = None, Action = None, noAutoStart = None, disableStipple = None, allowKWindow = None
		}

		protected Document document;
		protected BFoil foil;
		protected string undoText;
		protected Cursors.Cursor cursor;
		protected ExclusiveMode exclusivityMode;
		protected ToolFlags flags;
		protected Vector3 currentPoint = new Vector3();
		protected Vector3 lastCurrentPoint = new Vector3();
		protected Vector3 lastTransferPoint;
		protected Vector3 externalOffset = new Vector3();
		protected Point currentPixPoint;
		protected IViewMap startViewMap;
		protected IViewMap currentViewMap;
		protected internal ToolOptionsControl optionsControl;
		protected SnapInfo snapInfo = new SnapInfo();
		protected SnapInfo lastSnapInfo = new SnapInfo();
		protected bool restrictToWorkingPlane = true;
		protected bool restrictToStartViewMap;
		protected bool suppressSnapping;
		protected object resultingObject;
		protected Vector3List toggleOffsets = new Vector3List();
		private int toggleIndex;
		private Vector3 currentTransferPoint = new Vector3();
		private System.Windows.Forms.Cursor formCursor;
		protected readonly ToolConstraintStack toolConstraintStack = new ToolConstraintStack();

		public Tool(Document doc, BFoil foil, string undoText, Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
		{
			this.document = doc;
			this.foil = foil;
			this.undoText = undoText;
			// Without a cursor of its own the tool shows the cross wire until the derived tool
			// sets one (the point tools bind it to themselves in their constructors).
			this.cursor = cursor ?? new Cursors.CursorStandard(this, Cursors.CursorStandard.CursorType.CrossWire);
			// A cursor made for the tool before it existed (the print area's) is bound to it here.
			if (this.cursor.Tool == null)
				this.cursor.Tool = this;
			this.exclusivityMode = exclusiveMode;
			// A tool starts in the view active when it is made (tools check it in their
			// constructors, the multiple copy measures its object there); the first press sets it
			// when no view is active.
			this.currentViewMap = this.startViewMap = Application.ActiveViewMap;
		}

		public Document Document { get { return document; } }
		public BFoil Foil { get { return foil; } }
		public string UndoText { get { return undoText; } }
		public Cursors.Cursor Cursor { get { return cursor; } set { cursor = value; } }
		public ExclusiveMode ExclusivityMode { get { return exclusivityMode; } }
		public ToolFlags Flags { get { return flags; } set { flags = value; } }
		public Vector3 CurrentPoint { get { return currentPoint; } }
		public Point CurrentPixPoint { get { return currentPixPoint; } }
		public IViewMapGeo CurrentViewMap { get { return currentViewMap as IViewMapGeo; } }
		public IViewMap StartViewMap { get { return startViewMap; } }
		public SnapInfo SnapInfo { get { return snapInfo; } }
		public SnapInfo LastSnapInfo { get { return lastSnapInfo; } }
		public ToolConstraintStack ToolConstraintStack { get { return toolConstraintStack; } }
		public ToolOptionsControl OptionsControl { get { return optionsControl; } }

		/// <summary>Object handed down by a nested tool, or chosen by this one.</summary>
		public object ResultingObject { get { return resultingObject; } set { resultingObject = value; } }

		/// <summary>Point handed down by a nested tool; <see cref="TransferPoint()"/> takes it.</summary>
		public Vector3 CurrentTransferPoint { get { return currentTransferPoint; } set { currentTransferPoint = value; } }

		/// <summary>Windows cursor the view shows while this tool runs (null keeps the view's own).</summary>
		public System.Windows.Forms.Cursor FormCursor { get { return formCursor; } set { formCursor = value; } }

		/// <summary>Offsets the space key cycles through, added to the current point.</summary>
		public Vector3List ToggleOffsets { get { return toggleOffsets; } }

		/// <summary>The offset chosen by the space key (zero if there is none).</summary>
		public virtual Vector3 ToggleOffset
		{
			get { return toggleOffsets.Count == 0 ? new Vector3() : toggleOffsets[toggleIndex % toggleOffsets.Count]; }
		}

		/// <summary>A tool's options window closes with the tool when the tool has shown one.</summary>
		public bool ShouldCloseToolOptionsWindow { get { return optionsControl != null; } }

		internal virtual bool IsDoneByEnter { get { return (flags & ToolFlags.DoneByEnter) != 0; } }
		/// <summary>The view navigates with the mouse (orbit, pan, zoom) while this tool runs.</summary>
		internal bool ProcessesNoMouseEvents { get { return (flags & ToolFlags.ProcessingNoMouseEvents) != 0; } }
		/// <summary>Reference point of axis constraints: the point before the last move.</summary>
		internal Vector3 LastCurrentPoint { get { return lastCurrentPoint; } }
		public bool HandlesMouseWheel { get { return (flags & ToolFlags.ProcessingMouseWheel) != 0; } }
		public Vector3 LastTransferPoint { get { return lastTransferPoint; } }
		public Vector3 ExternalOffset { get { return externalOffset; } set { externalOffset = value ?? new Vector3(); } }

		/// <summary>Whether this tool is on its document's tool stack.</summary>
		public bool InToolStack
		{
			get
			{
				return document != null && document.ToolStack != null && document.ToolStack.Contains(this);
			}
		}

		public void UpdateStatusbarText() { SetStatusbarText(); }

		/// <summary>Called after an undo or redo of the document while the tool runs.</summary>
		public virtual void OnUndoRedo(UndoRedo.UndoRedoData undoRedoData) { UpdateAllViews(ViewUpdateReason.RedrawAllObjects); }
		protected bool DoneByEnter { get { return IsDoneByEnter; } }

		public virtual BasePropertiesCollList Properties { get { return null; } }
		public virtual Type DialogType { get { return null; } }
		public virtual string DialogTitle { get { return null; } }

		/// <summary>Makes the objects of a type visible in a view, so what a tool creates can be seen.</summary>
		public static void EnsureVisibiliy(IView view, Type baseObjectType)
		{
			IViewMap viewMap = view == null ? null : view.ViewMap;
			if (viewMap == null || viewMap.ViewMan == null) return;
			viewMap.ViewMan.ViewVisibilities.SetBaseObjectTypeVisible(baseObjectType);
		}

		public virtual bool IsContextValid(IViewMapGeo viewMap) { return true; }

		public virtual void OnActivate()
		{
			toolConstraintStack.OnToolActivate(this);
			if (optionsControl != null)
			{
				ToolOptionsWindow window = Application.InitToolOptionsWindow();
				window.Controls.Add(optionsControl);
				window.Show();
			}
			SetStatusbarText();
		}

		public virtual void OnDeactivate(Result result)
		{
			toolConstraintStack.OnToolDeactivate(this);
			if (ShouldCloseToolOptionsWindow) Application.CloseToolOptionsWindow();
		}

		public virtual void OnDataReceived(Result result)
		{
			// A tool that makes its options control from what it is handed (the object of a parallel
			// copy) shows it as on activation, which came before.
			ShowNewOptionsControl();
		}

		/// <summary>Shows an options control made after activation, as on activation.</summary>
		private void ShowNewOptionsControl()
		{
			if (optionsControl != null && optionsControl.Parent == null)
			{
				ToolOptionsWindow window = Application.InitToolOptionsWindow();
				window.Controls.Add(optionsControl);
				window.Show();
			}
		}

		public void NotifyViewClosed(IViewMapGeo viewMap)
		{
			if (ReferenceEquals(currentViewMap, viewMap)) currentViewMap = null;
			if (ReferenceEquals(startViewMap, viewMap)) startViewMap = null;
		}

		/// <summary>Takes the point a nested tool handed down.</summary>
		public Result TransferPoint() { return TransferPoint(currentTransferPoint); }

		/// <summary>Takes a picked point as the current one; derived tools count and use it.</summary>
		protected virtual Result TransferPoint(Vector3 point)
		{
			lastTransferPoint = new Vector3(point);
			currentPoint = new Vector3(point);
			return Result.GoOn;
		}

		public virtual Result TransferObject() { return Result.GoOn; }

		/// <summary>Ends the tool (Escape, or a new exclusive tool).</summary>
		public virtual Result Finish(bool aborted) { return aborted ? Result.Abort : Result.Done; }

		/// <summary>The result of a click that a tool takes without finishing; tools that collect points keep going.</summary>
		public virtual Result MouseDownResult()
		{
			return Result.GoOn;
		}

		public virtual void SetStatusbarText() { }
		protected virtual void CreateOptionsControl() { }
		public virtual void ToggleInputMode() { }
		public virtual void ModifyCursorOnReplace(IViewMapGeo viewMap) { }
		protected virtual void CreateCursorLines3D(IViewMapGeo viewMap) { }
		public virtual void OnPropertiesChanged(int index, DialogEventArgs e) { }
		/// <summary>
		/// The tool's properties dialog for what it places (its Properties, as a tool button's right
		/// click shows its type's); the tool takes the dialog's answer in OnPropertiesChanged.
		/// </summary>
		public virtual void Menu_PropertiesClick(object sender, DialogEventArgs e)
		{
			if (Properties == null || Properties.Count == 0)
				return;
			e.DialogResult = Properties.ShowDialog(Application.MDIWindow);
			OnPropertiesChanged(1, e);
		}
		public virtual void Menu_CancelClick(object sender, EventArgs e) { if (document != null && ReferenceEquals(document.ToolStack.Peek(), this)) document.ToolStack.Pop(Result.Abort); }

		public virtual void UpdateAllViews(ViewUpdateReason reason)
		{
			if (document != null) document.UpdateAllViews(reason, null);
		}

		/// <summary>Sets the current point, constrained like a mouse position, and redraws the cursor.</summary>
		public void SetCurrentPoint(Vector3 point, bool snap)
		{
			Vector3 p = new Vector3(point);
			snapInfo = new SnapInfo();
			if (snap && CurrentViewMap != null && !suppressSnapping) Snap(CurrentViewMap, ref p);
			toolConstraintStack.ConstrainPoint(this, ref p);
			lastCurrentPoint = currentPoint;
			currentPoint = p;
			UpdateAllViews(ViewUpdateReason.DrawCursor);
		}

		/// <summary>Works out the current point from a pixel position: view to world, snap, constraints, offsets.</summary>
		protected void UpdateCurrentFields(IViewMapGeo viewMap, int x, int y)
		{
			currentViewMap = viewMap;
			currentPixPoint = new Point(x, y);
			Vector3 p = viewMap.DCtoWC(currentPixPoint);
			lastSnapInfo = snapInfo;
			snapInfo = new SnapInfo();
			if (!suppressSnapping) Snap(viewMap, ref p);
			toolConstraintStack.ConstrainPoint(this, ref p);
			lastCurrentPoint = currentPoint;
			// The toggle offset moves the cursor only: the tools that have offsets add it to the
			// point they are handed themselves (TransferPoint).
			currentPoint = p + externalOffset;
		}

		/// <summary>
		/// Snaps a point in the view. A plan or section view snaps only with Snap on, and the point
		/// moves onto the nearest snap point it found (a line's end, an intersection, a grid point);
		/// a 3D view only reports what lies under the cursor, for the tools that read it.
		/// </summary>
		void Snap(IViewMapGeo viewMap, ref Vector3 p)
		{
			if (viewMap.Snap(p, snapInfo) && viewMap is ViewMap2D && snapInfo.Count > 0 && snapInfo[0].SnapPointWC != null)
				p = new Vector3(snapInfo[0].SnapPointWC);
		}

		/// <summary>Snaps the current point again (after snap settings changed).</summary>
		protected void UpdateSnapInfo()
		{
			if (CurrentViewMap != null) UpdateCurrentFields(CurrentViewMap, currentPixPoint.X, currentPixPoint.Y);
		}

		private bool Accepts(IViewMapGeo viewMap)
		{
			if (viewMap == null || (flags & ToolFlags.ProcessingNoMouseEvents) != 0) return false;
			return !restrictToStartViewMap || startViewMap == null || ReferenceEquals(startViewMap, viewMap);
		}

		public virtual Result OnMouseEnter(object sender, EventArgs e, IViewMapGeo viewMap)
		{
			if (Accepts(viewMap)) currentViewMap = viewMap;
			return Result.GoOn;
		}

		public virtual Result OnMouseLeave(object sender, EventArgs e, IViewMapGeo viewMap)
		{
			if (Accepts(viewMap)) UpdateAllViews(ViewUpdateReason.ClearCursor);
			return Result.GoOn;
		}

		public virtual Result OnMouseMove(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (!Accepts(viewMap)) return Result.GoOn;
			UpdateCurrentFields(viewMap, e.X, e.Y);
			// the tool follows the cursor it replaces (the roof surface under it, the object to choose)
			ModifyCursorOnReplace(viewMap);
			UpdateAllViews(ViewUpdateReason.DrawCursor);
			Application.SetCurrentCoordinates(currentPoint);
			SetStatusbarText();
			return Result.GoOn;
		}

		public virtual Result OnMouseDown(object sender, MouseEventArgs e, IViewMapGeo viewMap)
		{
			if (!Accepts(viewMap) || e.Button != MouseButtons.Left) return Result.GoOn;
			if (startViewMap == null) startViewMap = viewMap;
			UpdateCurrentFields(viewMap, e.X, e.Y);
			// The tool takes the clicked point; a nested tool that has its point answers Point, which
			// hands it to the tool below.
			Result result = TransferPoint(new Vector3(currentPoint));
			// The rotate tools and the move by point make their options control once they have
			// their first points.
			if (result == Result.GoOn) ShowNewOptionsControl();
			SetStatusbarText();
			// A tool that answers Cancelled drops the point it was given and stays (the wall join
			// tool, waiting for its next wall).
			if (result == Result.Cancelled)
				return Result.GoOn;
			return result;
		}

		public virtual Result OnMouseUp(object sender, MouseEventArgs e, IViewMapGeo viewMap, ContextMenu contextMenu)
		{
			return Result.GoOn;
		}

		public virtual Result OnDoubleClick(object sender, EventArgs e, IViewMapGeo viewMap) { return Result.GoOn; }

		public virtual Result OnMouseWheel(object sender, MouseEventArgs e, IViewMapGeo viewMap) { return Result.GoOn; }

		/// <summary>Escape answers Abort, Enter answers Done for a tool done by Enter (its own OnKeyDown then
		/// does the job, as ToolNPoints drops its points on Abort and ToolPolygon checks its polygon on
		/// Done; Finish is not called), space cycles the toggle offsets.</summary>
		public virtual Result OnKeyDown(object sender, KeyEventArgs e, IViewMapGeo viewMap)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					return Result.Abort;
				case Keys.Enter:
					return IsDoneByEnter ? Result.Done : Result.GoOn;
				case Keys.Space:
					if (toggleOffsets.Count > 0)
					{
						toggleIndex = (toggleIndex + 1) % toggleOffsets.Count;
						UpdateSnapInfo();
						UpdateAllViews(ViewUpdateReason.DrawCursor);
					}
					return Result.GoOn;
			}
			return Result.GoOn;
		}

		public virtual Result OnKeyUp(object sender, KeyEventArgs e, IViewMapGeo viewMap) { return Result.GoOn; }

		public void ReplaceCursor(Graphics graphics, IViewMapGeo viewMap)
		{
			ModifyCursorOnReplace(viewMap);
			if (cursor != null) cursor.Replace(graphics, viewMap);
		}

		public void DrawCursor(Graphics graphics, IViewMapGeo viewMap, Vector3 point)
		{
			if (cursor != null) cursor.Draw(graphics, viewMap, point ?? currentPoint + ToggleOffset);
		}

		public void ClearCursor(Graphics graphics, IViewMapGeo viewMap)
		{
			if (cursor != null) cursor.Clear3D(viewMap);
		}

		public void DrawOldCursor(Graphics graphics, IViewMapGeo viewMap)
		{
			if (cursor != null && cursor.DrawOldCursor) cursor.Draw(graphics, viewMap, lastCurrentPoint + ToggleOffset);
		}

		/// <summary>Drops the toggle offsets, e.g. before the tool's element gives new ones.</summary>
		protected void ResetToggleOffsets()
		{
			toggleOffsets.Clear();
			toggleIndex = 0;
		}
	}
}
