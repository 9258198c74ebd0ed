using System;
using System.Windows.Forms;
using System.Threading;	//Thread
using System.IO;		//Path

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.Graphics3D;

namespace Brivelin.CyCore.Tools
{
	#region ToolPOV class

	/// <summary>
	/// Two-point tool: the first point is the eye position on the ground, the second the viewing
	/// direction.
	/// </summary>
	public class ToolPOV : ToolTwoPoints
	{
		#region Constructors

		public ToolPOV(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// A default viewpoint cursor is created only when the caller gives none.
			if (cursor == null)
				this.cursor = new CursorPOV(this, CursorStandard.CursorType.CrossWire);
		}

		#endregion Constructors

		#region Event handling

		/// <summary>
		/// Takes a given point; after the second point, sets up a viewpoint from the dialog input.
		/// </summary>
		/// <param name="point">The given point.</param>
		protected override Tool.Result TransferPoint(Vector3 point)
		{
			base.TransferPoint(point);

			// Before the second point only the point is stored; the dialog opens once count
			// reaches 2.
			if (this.count < 2)
			{
				return Tool.Result.GoOn;
			}

			ToolPOVData toolPOVData = new ToolPOVData();
			CyDialogDefaultsEventArgs defaultsEventArgs = new CyDialogDefaultsEventArgs();
			// Defaults are read from the project category for this data type; missing options keep
			// the constructor values.
			defaultsEventArgs.ConfigCategory = GlobalConfig.Categories[GlobalConfig.GetCategoryName(CyConfigCategoryType.DataProject, toolPOVData)];

			toolPOVData.ReadDefaults(defaultsEventArgs);

			// A null target means no 3D view is current, and a new 3D view is opened for the
			// viewpoint.
			toolPOVData.TargetViewMap = this.currentViewMap is ViewMap3D ? this.currentViewMap : null;
			foreach (IView view in this.document.Views)
			{
				if (view != null && view.ViewMap != null && view.ViewMap is ViewMap3D)
				{
					toolPOVData.ViewMaps.Add(view.ViewMap);
				}
			}

			if (toolPOVData.ShowDialog() == DialogResult.OK)
			{
				// The eye sits Height above the first point; with the default 1.75 and a start z
				// of 0, pos.z is 1.75.
				Vector3 pos = new Vector3(this.startPoint);
				pos.z += toolPOVData.Height;
				Vector3 target = new Vector3(point);
				// The target is levelled to eye height so that, with zero Angle, the view
				// direction is horizontal.
				target.z = pos.z;

				// Rotate target around pos.
				if (!Util.NearZero(toolPOVData.Angle, 1e-05))
				{
					Vector3 d = target - pos;
					double dLen = d.Normalize();
					// The rotation axis is horizontal and perpendicular to the view direction, so
					// the angle tilts the view up or down while its length dLen is kept.
					Vector3 rotA = Vector3.CrossProduct(d, Vector3.unitZ);
					d.Rotate(Vector3.zeroVector, rotA, toolPOVData.Angle);
					target = pos + d * dLen;
				}

				// Create new viewpoint
				BViewPoint vp = new BViewPoint((Document)null);
				vp.Position = pos;
				vp.Target = target;
				vp.Up = Vector3.unitZ;

				vp.Ortho = toolPOVData.Ortho;
				vp.FieldOfView = toolPOVData.FieldOfView;

				if (toolPOVData.TargetViewMap == null)
				{
					Application.DocManager.New3DView();
					// Any 3D view missing from the list gathered before New3DView must be the one
					// just created, so the first such view gets the viewpoint.
					foreach (IView view in this.document.Views)
					{
						if (view != null && view.ViewMap != null && view.ViewMap is ViewMap3D && toolPOVData.ViewMaps.IndexOf(view.ViewMap) < 0)
						{
							(view.ViewMap as ViewMap3D).SetViewpoint(vp);
							break;
						}
					}
				}
				else if (toolPOVData.TargetViewMap != null && toolPOVData.ViewMaps.Count > 0)
				{
					// UpdateAll applies the viewpoint to every 3D view gathered, not only the
					// target.
					if (toolPOVData.UpdateAll)
					{
						foreach (IViewMap viewMap in toolPOVData.ViewMaps)
						{
							(viewMap as ViewMap3D).SetViewpoint(vp);
						}
					}
					else
					{
						(toolPOVData.TargetViewMap as ViewMap3D).SetViewpoint(vp);
					}
				}
			}

			// Done.
			return Tool.Result.Done;
		}

		#endregion Event handling

		#region Status bar

		public override void SetStatusbarText()
		{
			// position or orientation?
			if (this.Count == 0)
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolPOVPosition");
			}
			else
			{
				Application.StatusbarText = ResourceHelper.GetString("strStatusToolPOVTarget");
			}
		}

		#endregion Status bar
	}

	#endregion ToolPOV class

	#region ToolPOVData class
	/// <summary>
	/// Dialog data for the viewpoint tool; height, angle, field of view and ortho are kept as
	/// defaults, the view lists are not.
	/// </summary>
	public class ToolPOVData : CyDialogData, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region Constructors

		public ToolPOVData()
		{
			this.height = 1.75;
			this.angle = 0.0;
			this.ortho = false;
			// The default field of view is 45 degrees, given in radians.
			this.fov = Math.PI / 4;
			this.viewMaps = new ViewMapCollList();
			this.targetViewMap = null;
			this.updateAll = false;
		}

		/// <summary> Copy constructor. </summary>
		/// <param name="source">The source to copy from.</param>
		public ToolPOVData(ToolPOVData source)
			: base(source)
		{
			if (source == null)
			{
				throw new BaseArgumentNullException("source");
			}

			this.height = source.height;
			this.angle = source.angle;
			this.ortho = source.ortho;
			this.fov = source.fov;
			// The view map list is cloned so the copies can change their lists separately; the
			// target reference is shared.
			this.viewMaps = (ViewMapCollList)source.viewMaps.Clone();
			this.targetViewMap = source.targetViewMap;
			this.updateAll = source.updateAll;
		}

		public override object Clone()
		{
			return new ToolPOVData(this);
		}

		#endregion Constructors

		#region Public methods

		/// <summary> Copies the values from this ToolPOVData to another one. </summary>
		/// <param name="destination">ToolPOVData to be copied to.</param>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
			{
				throw new BaseArgumentNullException("destination");
			}
			// Copying onto itself is a no-op, which also keeps the list from being cloned over
			// itself.
			if (Object.ReferenceEquals(destination, this))
			{
				return;
			}
			if (destination is ToolPOVData)
			{
				ToolPOVData toolPOVData = destination as ToolPOVData;

				toolPOVData.height = this.height;
				toolPOVData.angle = this.angle;
				toolPOVData.ortho = this.ortho;
				toolPOVData.fov = this.fov;
				toolPOVData.viewMaps = (ViewMapCollList)this.viewMaps.Clone();
				toolPOVData.targetViewMap = this.targetViewMap;
				toolPOVData.updateAll = this.updateAll;
			}
		}

		/// <summary> Create all dialog pages. </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if (args == null)
			{
				return false;
			}

			ToolPOVDataPage toolPOVDataPage = new ToolPOVDataPage();
			toolPOVDataPage.SetDataReference(this);

			toolPOVDataPage.ListImage = ResourceHelper.LoadBitmap("imgViewPoints32");
			toolPOVDataPage.TreeImage = ResourceHelper.LoadBitmap("imgViewPoints16");

			// Does s dialog page container control exist?
			if (args.ParentPageNode != null)
			{
				// if yes, add new dialog page id to parent page container
				args.ParentPageNode.PageNodes.Add(toolPOVDataPage);
			}
			else
			{
				// otherwise, dialog is to be added at main level
				args.PageContainer.PageNodes.Add(toolPOVDataPage);
			}

			return true;
		}

		/// <summary> Read the defaults. </summary>
		/// <param name="eventArgs">Event arguments containing the defaults configuration category.</param>
		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			bool isOkay = true;

			// Get the environment category
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category != null)
			{
				// height
				CyConfigOption optionVarname = category.Options["Height"];
				if (optionVarname == null)
				{
					isOkay = false;
				}
				else
				{
					// A present option with a null value falls back to the constructor default
					// rather than keeping the current value.
					this.height = (optionVarname.Value != null) ? (double)(optionVarname.Value) : 1.75;
				}

				// angle
				optionVarname = category.Options["Angle"];
				if (optionVarname == null)
				{
					isOkay = false;
				}
				else
				{
					this.angle = (optionVarname.Value != null) ? (double)(optionVarname.Value) : 0.0;
				}

				// field of view
				optionVarname = category.Options["FieldOfView"];
				if (optionVarname == null)
				{
					isOkay = false;
				}
				else
				{
					this.fov = (optionVarname.Value != null) ? (double)(optionVarname.Value) : Math.PI / 4;
				}

				// ortho
				optionVarname = category.Options["Ortho"];
				if (optionVarname == null)
				{
					isOkay = false;
				}
				else
				{
					this.ortho = (optionVarname.Value != null) ? (bool)(optionVarname.Value) : false;
				}
			}
			else
			{
				isOkay = false;
			}

			// False when the category or any of the four options is missing; the options found are
			// still applied.
			return isOkay;
		}

		/// <summary> Write the defaults. </summary>
		/// <param name="eventArgs">Event arguments containing the defaults configuration category.</param>
		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			bool isOkay = true;

			// Get the environment category
			CyConfigCategory category = eventArgs.ConfigCategory;
			// Get the defaults category,
			if (category != null)
			{
				// height
				CyConfigOption optionVarname = category.Options["Height", true]; // true means "forceCreation"
				// An option whose value is null is not written, even after forced creation.
				if (optionVarname != null && optionVarname.Value != null)
				{
					optionVarname.Value = this.height;
				}

				// angle
				optionVarname = category.Options["Angle", true]; // true means "forceCreation"
				if (optionVarname != null && optionVarname.Value != null)
				{
					optionVarname.Value = this.angle;
				}

				// field of view
				optionVarname = category.Options["FieldOfView", true]; // true means "forceCreation"
				if (optionVarname != null && optionVarname.Value != null)
				{
					optionVarname.Value = this.fov;
				}

				// ortho
				optionVarname = category.Options["Ortho", true]; // true means "forceCreation"
				if (optionVarname != null && optionVarname.Value != null)
				{
					optionVarname.Value = this.ortho;
				}

				// write changes to file
				isOkay = category.Configuration.PersistChanges();
			}
			else
			{
				// defaults category not there: failed
				isOkay = false;
			}

			return isOkay;
		}

		#endregion Public methods

		#region Properties

		public double Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		/// <summary> Gets or sets the Angle. </summary>
		public double Angle
		{
			get
			{
				return this.angle;
			}
			set
			{
				this.angle = value;
			}
		}

		/// <summary> Gets or sets the FieldOfView in rad. </summary>
		public double FieldOfView
		{
			get
			{
				return this.fov;
			}
			set
			{
				this.fov = value;
			}
		}

		/// <summary> Determines if an Ortho (parallel) projection is to be used instead of a perspective(focused) projection. </summary>
		public bool Ortho
		{
			get
			{
				return this.ortho;
			}
			set
			{
				this.ortho = value;
			}
		}

		/// <summary> Contains the available 3D ViewMaps. </summary>
		public ViewMapCollList ViewMaps
		{
			get
			{
				return this.viewMaps;
			}
			set
			{
				this.viewMaps = value;
			}
		}

		/// <summary> The target ViewMap. </summary>
		public IViewMap TargetViewMap
		{
			get
			{
				return this.targetViewMap;
			}
			set
			{
				this.targetViewMap = value;
			}
		}

		/// <summary> If multiple ViewMaps are selected, determines if they should be updated all or only one (TargetViewMap). </summary>
		public bool UpdateAll
		{
			get
			{
				return this.updateAll;
			}
			set
			{
				this.updateAll = value;
			}
		}

		#endregion Properties

		#region Data members	

		private double height;
		private double angle;
		private double fov;
		private bool ortho;

		private ViewMapCollList viewMaps;
		private IViewMap targetViewMap;
		private bool updateAll;

		#endregion Data members
	}

	#endregion ToolPOVData class
}
