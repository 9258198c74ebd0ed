/*
 * Lets the user place line guides by clicking in a 2D view, and holds the property object and
 * property page that those guides are drawn and edited with. Before the first pick, GuideLineTool
 * tracks in ModifyCursorOnReplace which existing line the cursor snaps to and derives
 * fSnapDirection from it. TransferPoint then stores the picked points until NumberNeededToFinish
 * is reached, and Update builds a BGuide from fP1 and fP2 and inserts it. ParallelDistance guides
 * take their offset from EvalPerpStartStart, which may open the GuideToolData dialog.
 * GuideProperties carries the line style, guide kind and angle, and GuidePropertyPage copies them
 * to and from its controls.
 */
using System;
using System.Text;

using System.Windows.Forms;

using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;

using Brivelin.PrilaZo;

using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore.Guides
{
	/// <summary>
	/// Guide line tool.
	/// </summary>
	public class GuideLineTool : Tools.ToolTwoPoints
	{
		/// <summary>
		/// Dialog data for the parallel distance; its defaults are read in the constructor and
		/// written back whenever that dialog is confirmed.
		/// </summary>
		readonly GuideToolData fToolData;
		/// <summary>
		/// Properties passed to every BGuide this tool creates; also the only entry in Properties.
		/// </summary>
		readonly GuideProperties fGuideProps;
		readonly GuideLineType fGuideType;
		readonly GuideLineExtensionType fExtensionType;

		bool fSnapped;
		/// <summary>
		/// Unit direction the new guide follows, derived from fSnapLine in ModifyCursorOnReplace;
		/// zero when no usable line is snapped.
		/// </summary>
		Vector2 fSnapDirection;
		/// <summary>
		/// End points handed to the BGuide in Update; how they are filled depends on the guide
		/// type, see TransferPoint and EvalPerpStartStart.
		/// </summary>
		Vector3 fP1, fP2;

		/// <summary>
		/// 2D projection of the first pick, the base point from which EvalPerpStartStart offsets
		/// the parallel guide.
		/// </summary>
		Vector2 fPerpSP1;

		/// <summary>
		/// Existing line picked up while hovering before the first click; Parallel and
		/// ParallelDistance picks are discarded while it is null.
		/// </summary>
		Line2 fSnapLine;

		/// <summary>
		/// Lets EvalPerpStartStart show the distance dialog; TransferPoint sets it true after each
		/// pick.
		/// </summary>
		bool fSDFirstCall = true;

		public override BasePropertiesCollList Properties
		{
			get
			{
				// A new list is built on each read, holding only fGuideProps.
				BasePropertiesCollList colProps = new BasePropertiesCollList();
				colProps.Add(fGuideProps);
				return colProps;
			}
		}

		public GuideLineExtensionType ExtensionType
		{
			get
			{ return fExtensionType; }
		}
		public GuideLineType Type
		{
			get
			{ return fGuideType; }
		}

		public Vector3 P1
		{
			get { return fP1; }
			set { fP1 = value; }
		}
		public Vector3 P2
		{
			get { return fP2; }
			set { fP2 = value; }
		}
		public bool Snapped
		{
			get { return fSnapped; }
		}
		public Vector2 SnapDirection
		{
			get
			{ return fSnapDirection; }
		}
		public GuideToolData ToolData
		{
			get
			{ return fToolData; }
		}
		public Line2 SnapLine
		{
			get
			{ return fSnapLine; }
			set
			{ fSnapLine = value; }
		}

		public GuideLineTool(Document doc, BFoil foil, string undoText, GuideLineExtensionType lineExtensionType, GuideLineType guideLineType)
			: base(doc,	foil, undoText,	null, ExclusiveMode.Exclusive)
		{
			// Falls back to a fresh GuideProperties, with a warning, when none is registered for
			// BGuide.
			fGuideProps = (GuideProperties)Application.BaseProps.FindBaseProperties(typeof(BGuide), GuideSubTypes.DimType2D);

			if (fGuideProps == null)
			{
				Logging.Log(this, "GuideLineTool", "No base properties registered for 'BGuide(0)'!", LoggingType.Warning);
				fGuideProps = new GuideProperties();
			}

			fToolData = new GuideToolData();
			//read the defaults
			fToolData.ReadDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(fToolData, false));

			fExtensionType = lineExtensionType;
			fGuideType = guideLineType;
			// The type is written into the properties so GuidePropertyPage shows the angle editor
			// only for Angular guides.
			fGuideProps.LineType = fGuideType;

			fSnapDirection = new Vector2();

			restrictToWorkingPlane = false;

			//get the added the default rotating angle
			fGuideProps.Angle = 45 / 180.0 * 		System.Math.PI;

			EnsureVisibiliy(Application.ActiveView, typeof(BGuide));

			SetCursor();
		}

		#region tool overrides
		public override CyCore.Tools.Tool.Result OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e, IViewMapGeo viewMap)
		{
			// Before the first pick the active view map is used and remembered as startViewMap, so
			// every later point is judged against that view in TransferPoint.
			if (Count == 0)
			{
				IViewMap vm = Application.ActiveViewMap;
				// snap to initial line
				// to be able to align guide to another guide line
				startViewMap = vm;
				return base.OnMouseDown(sender, e, vm as IViewMapGeo);
			}

			return base.OnMouseDown(sender, e, viewMap);
		}

		/// <summary>
		/// Advances the pick sequence by one point, ignoring points from any view map other than
		/// the start one and from 3D views. For an Infinite Parallel guide, for example, the first
		/// pick (made while snapped to a line) sets fPerpSP1 and fP1, and the second pick goes
		/// through the creation branch into Update.
		/// </summary>
		protected override CyCore.Tools.Tool.Result TransferPoint(Vector3 point)
		{
			// only consider points of start viewmap
			if ((CurrentViewMap != StartViewMap) || (CurrentViewMap is ViewMap3D))
				return Result.GoOn;
			// !!! we only want to consider points of the default viewport

			base.TransferPoint(point);


			ViewMap2D viewMap = CurrentViewMap as ViewMap2D;
			if (viewMap == null)
			{
				// On a non-2D view map the pick is left uncounted: the decrement returns Count to
				// where it stood before this point.
				count--;
				return Result.GoOn;
			}

			if ((fGuideType == GuideLineType.Parallel) || 
				(fGuideType == GuideLineType.ParallelDistance) || 
				(fGuideType == GuideLineType.Perpendicular))
			{
				// Only the first pick records the base point; later picks keep it.
				if (Count <= 1)
				{
					//calculate perpendicular intersection point coordinates in worldCS
					fPerpSP1 = viewMap.VD(point);
				}
			}

			// For Range guides, and for Central, Parallel, ParallelDistance and UserDefined
			// guides, the first pick only stores fP1 and then waits for more points.
			if ((IsLineExtInRange()) && (Count <= 1))
			{
				// Parallel and ParallelDistance need a snapped line from the hover phase; without
				// one the pick is dropped and the sequence restarts.
				if (ParallelLineOrStartLineNotOk() && fSnapLine == null)
					Count = 0;
				else
					fP1 = point;
				return Result.GoOn;
			}

			// A Range UserDefined guide takes each later pick as its second end point.
			if (fExtensionType == GuideLineExtensionType.Range && fGuideType == GuideLineType.UserDefined)
			{
				fP2 = point;
			}

			//P2 is unknown
			if (fGuideType == GuideLineType.ParallelDistance && Count == 2)
			{
				// The second pick of a ParallelDistance guide decides which side of the snap line
				// the guide lies on and, through EvalPerpStartStart, its distance; a cancelled
				// dialog or a missing snap line restarts the sequence.
				Vector2 perpStart = viewMap.VD(point);

				if (!EvalPerpStartStart(perpStart))
				{
					Count = 0;
					return Result.GoOn;
				}

				fSDFirstCall = true;
			}

			// real line creation
			if (Count == NumberNeededToFinish())
			{
				// Single-pick guides shift the P1→P2 segment so that it starts at CurrentPoint,
				// keeping its length and direction: P1 (0,0), P2 (1,1) and CurrentPoint (5,2) give
				// P1 (5,2), P2 (6,3).
				if (NumberNeededToFinish() == 1)
				{
					//line, P1 was known by the fist call to TransferPoint
					Vector3 d = fP2 - fP1;
					fP1 = CurrentPoint;
					fP2 = fP1 + d;
				}

				//all needed info are known, update
				if ((fGuideType != GuideLineType.ParallelDistance) &&
					(fGuideType != GuideLineType.Central) &&
					(NumberNeededToFinish() == 2) && (Count == 2))
						//not line
					fP2 = CurrentPoint;

				// Update builds the guide from fP1 and fP2; for two-point guides other than
				// ParallelDistance and Central, fP2 has just been set to the current point.
				Update();
				// Resetting Count starts a new guide with the next click, so the tool stays
				// active.
				Count = 0;
			}
			else
			{
				//Calcs mid point, just in case.
				if ((Count == 2) && (fExtensionType == GuideLineExtensionType.Range) && 
					(fGuideType == GuideLineType.Central))
				{
					// Range Central: the second pick makes fP1 the midpoint of the first and
					// second points, so (0,0) and (4,2) give (2,1).
					fP1 = startPoint.MidPoint(point);
				}
				if ((Count == 2) && (fExtensionType == GuideLineExtensionType.Range) &&
					(fGuideType == GuideLineType.Parallel))
				{
					// Range Parallel: the second pick becomes the new start point for the third.
					startPoint = point;
				}
			}

			fSDFirstCall = true;

			return Result.GoOn;
		}

		/// <summary>
		/// Runs as the cursor moves; before the first pick in the start 2D view, it updates the
		/// snap line and direction from snapInfo.
		/// </summary>
		public override void ModifyCursorOnReplace(IViewMapGeo viewMap)
		{
			if (viewMap != startViewMap)
				return;

			ViewMap2D vm = viewMap as ViewMap2D;
			if (vm == null)
				return;

			if (count == 0)
			{
				if (snapInfo != null && snapInfo.ContainsSnapType(SnapData.SnapType.Line))
				{
					SnapData snap = null;
					try
					{
						// A line snap is accepted when it is the only snap, when it is the first
						// of two, or when it is the second of two and the first is a point or
						// intersection lying on that line.
						if ((snapInfo.Count == 1) && (snapInfo[0].Type == SnapData.SnapType.Line))
						{
							snap = snapInfo[0];
						}
						else if (snapInfo.Count == 2)
						{
							if (snapInfo[0].Type == SnapData.SnapType.Line)
								snap = snapInfo[0];
							else if (snapInfo[1].Type == SnapData.SnapType.Line)
							{
								if (((snapInfo[0].Type == SnapData.SnapType.Intersection) || 
									(snapInfo[0].Type == SnapData.SnapType.Point)) &&
									Util.NearZero(snapInfo[1].SnapLine.GetDistanceTo(snapInfo[0].SnapPoint)))
									snap = snapInfo[1];
							}
						}
					}
					catch (System.Exception e)
					{
						Logging.Log(this, e);
					}

					// With no usable line the snap state is cleared, so Parallel and
					// ParallelDistance picks are refused.
					if (snap == null)
					{
						fSnapLine = null;
						fSnapped = false;
						fSnapDirection.x = 0;
						fSnapDirection.y = 0;
						return;
					}

					fSnapLine = snap.SnapLine;

					fSnapped = true;

					// The direction runs along the line for the Parallel types and at right angles
					// to it for Perpendicular; for Angular it is the line's angle plus
					// fGuideProps.Angle, so a horizontal line with 45° gives a 45° direction.
					// Other types leave the direction unchanged.
					switch (fGuideType)
					{
						case GuideLineType.Parallel:
						case GuideLineType.ParallelDistance:
							fSnapDirection = fSnapLine.p2.SubtractNormalized(fSnapLine.p1);
							break;
						case GuideLineType.Perpendicular:
							fSnapDirection = fSnapLine.p2.SubtractNormalized(fSnapLine.p1).Perpendiculared();
							break;
						case GuideLineType.Angular:
							Vector2 l = (fSnapLine.p2 - fSnapLine.p1);
							double dtemp = fGuideProps.Angle + l.Angle;
							fSnapDirection = Brivelin.CyMath.Vector2.Vector2FromAngle(dtemp).Normalized();
							break;
						default:
							break;
					}
				}
				else
				{
					// When the cursor moves off every line, the Parallel types lose their
					// direction at once.
					if ((fGuideType == GuideLineType.Parallel) || (fGuideType == GuideLineType.ParallelDistance))
					{
						fSnapDirection.x = 0;
						fSnapDirection.y = 0;	
					}

					// The previous snap line is kept while the cursor sits on a point or
					// intersection collinear with it, such as the line's own end point; otherwise
					// it is dropped.
					if (fSnapLine != null)
					{
						if ((snapInfo != null) && (snapInfo.Count > 0))
						{
							//did snap to an end point, check if the snap line passes through the special 
							//snap point
							if ((snapInfo[0].Type == SnapData.SnapType.Point) || (snapInfo[0].Type == SnapData.SnapType.Intersection))
							{
								//check the point location
								if (snapInfo[0].SnapPoint.GetLocation(fSnapLine.p1, fSnapLine.p2) == Util.VectorSide.COLLINEAR)
									return;
							}
						}

						fSnapLine = null;
						fSnapped = false;
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Parallel types first ask for a line while nothing is picked; all types except
		/// UserDefined and Central then show the one-point prompt, and those two use the base
		/// tool's text.
		/// </summary>
		public override void SetStatusbarText()
		{
			if ((fGuideType == GuideLineType.Parallel) || (fGuideType == GuideLineType.ParallelDistance))
			{
				if (Count == 0)
				{
					Application.StatusbarText = string.Format("{0}.", ResourceHelper.GetString("strStatusGuideLineParallel"));
					return;
				}
			}

			if ((fGuideType != GuideLineType.UserDefined) && (fGuideType != GuideLineType.Central))
				Application.StatusbarText = string.Format("{0}.", ResourceHelper.GetString("strStatusGuideLineOnePoint"));
			else
				base.SetStatusbarText();
		}
		
		/// <summary>
		/// Only Range UserDefined guides get a rubber line cursor; every other combination uses the
		/// CursorGuideLine cross wire.
		/// </summary>
		void SetCursor()
		{
			switch (fExtensionType)
			{
				default:
					this.cursor = new CursorGuideLine(this, Cursors.CursorStandard.CursorType.CrossWire);
					break;
				case GuideLineExtensionType.Range:
					switch (fGuideType)
					{
						default:
							this.cursor = new CursorGuideLine(this, Cursors.CursorStandard.CursorType.CrossWire);
							break;
						case GuideLineType.UserDefined:
							this.cursor = new Cursors.CursorStandard(this, Cursors.CursorStandard.CursorType.RubberLine);
							break;
					}
					break;
			}
		}

		/// <summary>
		/// View-specific guides are inserted exclusively into the start view map, others into the
		/// tool's foil; nothing is inserted when the start view's manager is not a ViewMan2D.
		/// </summary>
		void Update()
		{
			UpdateAllViews(ViewUpdateReason.ClearCursor);

			//need a cast, because <this> is a tool
			ViewMan2D viewMan2D = startViewMap.ViewMan as ViewMan2D;
			if (viewMan2D == null)
				return;

			bool viewSpecific = viewMan2D.PrefersViewSpecific;

			BGuide bGuide = new BGuide(document, viewSpecific, GuideType.Line, fExtensionType, fGuideType, fGuideProps, 
				fP1, fP2);

			if (bGuide.IsViewSpecific)
				document.InsertExclusively(bGuide, startViewMap, undoText);
			else
				document.Insert(bGuide, foil, undoText);

			//guides do not rotate on the screen, the angle of the direction gets changed at the end
			if ((fGuideType == GuideLineType.Parallel) || (fGuideType == GuideLineType.ParallelDistance))
			{
				// Parallel types get their direction back from the next hover over a line.
				fSnapDirection.x = 0;
				fSnapDirection.y = 0;	
			}
		}

		/// <summary>
		/// Returns true if lineExtType and guideType indicate that only the first call to 
		/// TransferPoint should store the selected point, independently of the number of 
		/// points previously picked.
		/// </summary>
		/// <returns></returns>
		bool IsLineExtInRange()
		{
			//regardless of anything, if the extension type is range, then the first point
			// should always be stored
			if (fExtensionType == GuideLineExtensionType.Range)
				return true;

			//This is the case were the second point is unknown, but the first one has been given
			if ((fGuideType == GuideLineType.Central) || (fGuideType == GuideLineType.Parallel) ||
				(fGuideType == GuideLineType.ParallelDistance) || (fGuideType == GuideLineType.UserDefined))
				return true;

			return false;
		}

		/// <summary>
		/// True for the two types that require a snapped line before their first pick is accepted.
		/// </summary>
		bool ParallelLineOrStartLineNotOk()
		{
			return ((fGuideType == GuideLineType.Parallel) || 
				(fGuideType == GuideLineType.ParallelDistance));
		}

		/// <summary>
		/// Returns the number of points needed to create the guide.
		/// </summary>
		/// <returns></returns>
		int NumberNeededToFinish()
		{
			//default value
			int dummy = 1;

			// A non-Range Perpendicular or Angular guide needs 1 point. Non-Range Central,
			// Parallel, ParallelDistance or UserDefined, and Range guides of other types, need 2.
			// Range Central, Parallel or ParallelDistance need 3.
			if (IsLineExtInRange())
				dummy = 2;

			//This is the case were the second point is unknown, but the first one has been given
			if (fExtensionType == GuideLineExtensionType.Range)
			{
				if ((fGuideType == GuideLineType.Central) || (fGuideType == GuideLineType.Parallel) || 
					(fGuideType == GuideLineType.ParallelDistance))
					dummy = 3;
			}

			return dummy;
		}


		/// <summary>
		/// Evaluates the parallel distance and computes the points of the parallel guide.
		/// </summary>
		bool EvalPerpStartStart(Vector2 perpStart)
		{
			// Fails when the view is not 2D or no line was snapped.
			ViewMap2D vm = CurrentViewMap as ViewMap2D;
			if (vm == null || fSnapLine == null)
				return false;

			DialogResult dlgResult = DialogResult.OK;
			// The remember setting from before the dialog, compared afterwards to see whether the
			// user switched it off.
			bool tempRemember = fToolData.RememberDistance; //memory
			// Unless a distance is remembered, the proposed distance is the unsigned distance from
			// the snap line to the second pick.
			if (!fToolData.RememberDistance)
				fToolData.ParallelDistance = System.Math.Abs(fSnapLine.GetDistanceTo(perpStart));

			//if first time called show the dialog
			if (fSDFirstCall && System.Windows.Forms.Control.ModifierKeys != Keys.Control)
			{
				// The dialog appears unless Ctrl alone is held; with Ctrl the proposed distance is
				// used directly. Confirmed values become the defaults for later runs.
				dlgResult = fToolData.ShowDialog();

				if (dlgResult == DialogResult.OK)
				{
					//write the defaults, so that they act as the defaults for the next call of the tool
					fToolData.WriteDefaults(new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs(fToolData, true));
				}
			}

			if (dlgResult == DialogResult.OK)
			{
				//get the desired distance between end points
				double dTemp = fToolData.ParallelDistance;

				//user wants to use last-stored distance
				//only return one position, the next one
				if (tempRemember && !fToolData.RememberDistance)
				{
					// Remember was switched off in the dialog, so this pick is treated as the
					// first of two and the next click supplies the distance.
					Count = 1;
					return true;
				}

				Vector2 dest;

				// The guide goes to the side of the snap line where the second pick lies, dTemp
				// away from fPerpSP1 and at right angles to fSnapDirection.
				if(!perpStart.OnLeftSide(fSnapLine.p1, fSnapLine.p2))
				{
					dest = fPerpSP1.AddedToPoint(dTemp, fSnapDirection.PerpendicularedRight());
				}
				else
				{
					dest = fPerpSP1.AddedToPoint(dTemp, fSnapDirection.Perpendiculared());
				}
		
				// Infinite guides get end points one screen diagonal each way from dest along
				// fSnapDirection, so the line spans the visible view. The diagonal is measured
				// between the world points of the client area's top-left and bottom-right corners.
				if (fExtensionType == GuideLineExtensionType.Infinite)
				{
					System.Windows.Forms.Form form = CurrentViewMap.View as System.Windows.Forms.Form;
					if (form != null)
					{
						System.Drawing.Rectangle clientRect = form.ClientRectangle;
		                
						Vector3 rv1 = CurrentViewMap.DCtoWC(new System.Drawing.Point(clientRect.Left, clientRect.Top));
						Vector2 pRightTopOfScreen = new Vector2(rv1.x,rv1.y);
						
						Vector3 rv2 = CurrentViewMap.DCtoWC(new System.Drawing.Point(clientRect.Right, clientRect.Bottom));
						Vector2 pLeftBottomOfScreen = new Vector2(rv2.x,rv2.y);

						//distance from the leftbottomcorner to the rightopcorner
						//not exactly but some distance
						dTemp = pLeftBottomOfScreen.GetDistanceTo(pRightTopOfScreen);
		                
	
						fP1 = vm.Ve(dest.AddedToPoint(dTemp, fSnapDirection.Inverted()));
						fP2 = vm.Ve(dest.AddedToPoint(dTemp, fSnapDirection));
	

						return true;
					}
				}
				else
				{
					// Other extension types only move the start point to dest; later picks finish
					// the guide.
					startPoint = new Vector3(dest);
					return true;
				}
			}
				
			// Also reached when the dialog is cancelled or when an Infinite guide's view is not a
			// Form.
			return false;
		}
	}
}

namespace Brivelin.CyCore
{
	using System.Runtime.Serialization;
	using Brivelin.PrilaZo.Configuration;
	using Brivelin.PrilaZo.Attributes;

	using Brivelin.CyGUI.Base;
	using Brivelin.CyGUI.Drawing;

	namespace Guides
	{
		/// <summary>
		/// Guide type, line type, line properties and angle in radians, used to draw guides.
		/// GetObjectData adds LineProps to the base data, and the deserialization constructor reads
		/// it back.
		/// </summary>
		[System.Serializable]
		public class GuideProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
		{
			#region member variables

			private GuideType fGuideType;
			private GuideLineType fLineType;
			private LineProperties fLineProps;

			private double fAngle;
			#endregion

			/// <summary>
			/// The default constructor.
			/// </summary>
			public GuideProperties() : base(typeof(BGuide), GuideSubTypes.DimType2D)
			{
				fLineProps = new LineProperties();
				fLineProps.Width = 0.01f;
			}

			/// <summary>
			/// The copy constructor.
			/// </summary>
			public GuideProperties(GuideProperties source) : base(source)
			{
				if (source == null)
				{
					throw new BaseArgumentNullException("source", "Trying to initialize a 'GuideProperties' object using a null reference.");
				}
				// A fresh LineProperties receives the source's values, so the copy does not share
				// the source's instance.
				fLineProps = new LineProperties();
				source.CopyValuesTo(this);
			}

			/// <summary>
			/// Constructor used during deserialization.
			/// </summary>
			protected GuideProperties(SerializationInfo info, StreamingContext context) : base(info, context)
			{
				fLineProps = (LineProperties)info.GetValue("LineProps", typeof(LineProperties));
			}

			public GuideType GuideType
			{
				get { return fGuideType; }
				set { fGuideType = value; }
			}

			public GuideLineType LineType
			{
				get { return fLineType; }
				set { fLineType = value; }
			}
			
			/// <summary>
			/// The LineProperties.
			/// </summary>
			[AssignableProperty(typeof(ResourceHelper), "strLineProperties", AssignablePropertyType.DialogPage)]
			public LineProperties LineProps
			{
				get
				{ return fLineProps; }
				set
				{ fLineProps = value; }
			}
			
			[AssignableProperty(typeof(ResourceHelper), "strAngle", AssignablePropertyType.DialogChildGroup)]
			public double Angle
			{
				get { return fAngle; }
				set { fAngle = value; }
			}

			/// <summary>
			/// Copying onto itself does nothing; a null destination, or one that is not a
			/// GuideProperties, throws.
			/// </summary>
			public override void CopyValuesTo(CyDialogData destination)
			{
				if (object.ReferenceEquals(destination, null))
				{
					throw new BaseArgumentNullException("destination");
				}
				if (object.ReferenceEquals(destination, this))
				{
					return;
				}

				GuideProperties destData = destination as GuideProperties;
				if (destData == null)
				{
					throw new BaseArgumentException("Parameter 'destination' is not of type 'GuideProperties'.");
				}
				// Resolves to the private overload, which copies each field.
				this.CopyValuesTo(destData);
			}

			#region ICyDialogPageProvider Members
			/// <summary>
			/// Builds a GuidePropertyPage bound to this object and adds it under the parent node if
			/// there is one, otherwise at the top of the container, between the adding and added
			/// events.
			/// </summary>
			public bool AddDialogPages(CyDialogPageArgs args)
			{
				if (args == null)
				{
					return false;
				}

				AddDialogPagesEventArgs aargs = new AddDialogPagesEventArgs(args);
				FireAddingDialogPages(aargs);

				GuidePropertyPage page = new GuidePropertyPage();
				page.SetDataReference(this);
				page.TreeImage = ResourceHelper.LoadBitmap("imgGuidePropertyPage16");
				page.ListImage = ResourceHelper.LoadBitmap("imgGuidePropertyPage32");
				if (args.ParentPageNode != null)
				{
					args.ParentPageNode.PageNodes.Add(page);
				}
				else
				{
					args.PageContainer.PageNodes.Add(page);
				}

				FireAddedDialogPages(aargs);

				return true;
			}
			#endregion

			#region ICyDialogDefaultsProvider Members
			/// <summary>
			/// Only the line properties take part in saved defaults; guide type and angle are not
			/// read or written. Returns false when no config category is given.
			/// </summary>
			public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
			{
				CyConfigCategory category = eventArgs.ConfigCategory;
				if (category == null)
				{
					return false;
				}
				
				fLineProps.ReadDefaults(eventArgs);

				return true;
			}

			public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
			{
				CyConfigCategory category = eventArgs.ConfigCategory;
				if (category == null)
				{
					return false;
				}

				fLineProps.WriteDefaults(eventArgs);

				// The result reports whether the configuration persisted the change.
				return category.Configuration.PersistChanges();
			}
			#endregion

			/// <summary>
			/// See <see cref="ICloneable.Clone()"/> for additional hints on copying objects.
			/// </summary>
			public override object Clone()
			{
				return new GuideProperties(this);
			}
			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData (info, context);
			
				info.AddValue("LineProps", fLineProps);
			}

			#region Helper methods
			private void CopyValuesTo(GuideProperties destination)
			{
				destination.fGuideType = fGuideType;
				destination.fLineType = fLineType;
				// Line properties are copied into the destination's existing instance rather than
				// shared.
				fLineProps.CopyValuesTo(destination.fLineProps);
				destination.fAngle = fAngle;
			}
			#endregion
		}//class
		
		/// <summary>
		/// Dialog page that edits a GuideProperties: the line style through a preview control and,
		/// for Angular guides, the angle.
		/// </summary>
		public class GuidePropertyPage : CyUserDialogPage
		{
			private System.Windows.Forms.Label lblWidth;
			private System.Windows.Forms.Label lblAngle;
			private Brivelin.CyGUI.Controls.NumericEditor edtAngle;
			private LinePropertiesPreview prvLineProps;

            private System.ComponentModel.Container components = null;
	
			public GuidePropertyPage()
			{
				InitializeComponent();
			}

			protected override void Dispose(bool disposing)
			{
				if (disposing && (components != null) )
				{
					components.Dispose();
				}
				base.Dispose(disposing);
			}

			protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
			{
				GuideProperties gp = Data as GuideProperties;
				if (gp == null)
				{
					return;
				}

				// The angle editor is shown only for Angular guides and hidden for all other
				// types.
				bool angleVisible = (gp.LineType == GuideLineType.Angular);

				this.lblAngle.Visible = angleVisible;
				this.edtAngle.Visible = angleVisible;

				prvLineProps.LineProperties = gp.LineProps;

				base.OnInitDialogPage(sender, e);
			}

			/// <summary>
			/// With updateDialogData true the controls are copied into the data; with false the
			/// controls are refreshed from the data. The updatingDialogData flag turns a nested
			/// call into Cancel.
			/// </summary>
			protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
			{
				if (updatingDialogData)
				{
					return UpdateDialogDataResult.Cancel;
				}
				GuideProperties gp = Data as GuideProperties;
				if (gp == null)
				{
					return UpdateDialogDataResult.Failed;
				}

				updatingDialogData = true;
				UpdateDialogDataResult result;
				if (updateDialogData)
				{
					gp.LineProps = prvLineProps.LineProperties;
					gp.Angle = edtAngle.Value;
					result = UpdateDialogDataResult.DataUpdatedFromDialog;
				}
				else
				{
					prvLineProps.LineProperties = gp.LineProps;
					edtAngle.Value = gp.Angle;
					result = UpdateDialogDataResult.DialogUpdatedFromData;
				}
				updatingDialogData = false;
				
				return result;
			}

			/// <summary> 
			/// Required method for Designer support - do not modify 
			/// the contents of this method with the code editor.
			/// </summary>
			private void InitializeComponent()
			{
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuidePropertyPage));
				this.lblWidth = new System.Windows.Forms.Label();
				this.lblAngle = new System.Windows.Forms.Label();
				this.edtAngle = new Brivelin.CyGUI.Controls.NumericEditor();
				this.prvLineProps = new Brivelin.CyGUI.Drawing.LinePropertiesPreview();
				((System.ComponentModel.ISupportInitialize)(this.edtAngle)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
				this.SuspendLayout();
				// 
				// lblWidth
				// 
				resources.ApplyResources(this.lblWidth, "lblColor");
				this.lblWidth.Name = "lblColor";
				// 
				// lblAngle
				// 
				resources.ApplyResources(this.lblAngle, "lblAngle");
				this.lblAngle.Name = "lblAngle";
				// 
				// edtAngle
				// 
				this.edtAngle.BackColor = System.Drawing.Color.Transparent;
				resources.ApplyResources(this.edtAngle, "edtAngle");
				this.edtAngle.Name = "edtAngle";
				this.edtAngle.UseWaitCursor = true;
				this.edtAngle.Value = 1;
				this.edtAngle.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
				this.edtAngle.ValueChanged += new System.EventHandler(this.HandleAnglePropValueChanged);
				// 
				// prvLineProps
				// 
				this.prvLineProps.Cursor = System.Windows.Forms.Cursors.Hand;
				resources.ApplyResources(this.prvLineProps, "prvLineProps");
				this.prvLineProps.Name = "prvLineProps";
				this.prvLineProps.TabStop = false;
				// 
				// GuidePropertyPage
				// 
				this.Controls.Add(this.prvLineProps);
				this.Controls.Add(this.edtAngle);
				this.Controls.Add(this.lblAngle);
				this.Controls.Add(this.lblWidth);
				this.Name = "GuidePropertyPage";
				resources.ApplyResources(this, "$this");
				((System.ComponentModel.ISupportInitialize)(this.edtAngle)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this)).EndInit();
				this.ResumeLayout(false);
				this.PerformLayout();

			}

			/// <summary>
			/// Reports angle edits to the page base as a non-visual change.
			/// </summary>
			private void HandleAnglePropValueChanged(object sender, System.EventArgs e)
			{
				OnNonVisualParamChanged(sender, e);
			}
		}
	}
}
