using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyCore.Settings;
using Brivelin.CyCore.V2D;
using Brivelin.CyCore.UndoRedo;

namespace Brivelin.CyCore
{
	/// <summary>
	/// Class for rectangular grid objects.  This class implements ICloneable and 
	/// ISerializable.
	/// </summary>
	[Serializable()]
	public class BGridRectangular : BaseObject
	{
		#region Attributes

		protected bool enabled;

		protected Vector3 origin;
		protected double distX, distY;

		private bool disposed;
		
		#endregion

		#region Constructors

		/// <summary>
		/// See comments for over-ridden constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="gridDistX"></param>
		/// <param name="gridDistY"></param>
		public BGridRectangular(
			Document doc,  
			double gridDistX, 
			double gridDistY
			)
			: this(doc, Vector3.zeroVector, gridDistX, gridDistY)
		{
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="gridOrigin"></param>
		/// <param name="gridDistX"></param>
		/// <param name="gridDistY"></param>
		public BGridRectangular(
			Document doc,  
			Vector3 gridOrigin,
			double gridDistX, 
			double gridDistY
			)
			: base(doc)
		{
			GridSettings gridSettings = Application.Settings.Grid;
			// When there are no grid settings, the grid is enabled.
			enabled = (gridSettings != null) ? gridSettings.Enabled : true;

			origin = new Vector3(gridOrigin);
			distX = gridDistX;
			distY = gridDistY;

			// Every constructor subscribes to the settings event, and Dispose unsubscribes. If a
			// grid is never disposed, the settings object keeps it alive.
			if(gridSettings != null)
				gridSettings.AppliedToObject += new CyUpdateDialogEventHandler(this.OnFoilSettingsUpdated);
		}

		/// <summary>
		/// Copy constructor.  This object must be located inside a document to emit a 
		/// "BaseObjectEventDescription.ObjectApplyData" event.
		/// </summary>
		/// <param name="source">Object to clone.</param>
		public BGridRectangular(BGridRectangular source)
			: base(source)
		{
			enabled = source.enabled;

			origin = new Vector3(source.origin);
			distX = source.distX;
			distY = source.distY;

			GridSettings gridSettings = Application.Settings.Grid;
			if(gridSettings != null)
				gridSettings.AppliedToObject += new CyUpdateDialogEventHandler(this.OnFoilSettingsUpdated);
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected BGridRectangular(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			enabled = (bool) info.GetValue("enabled", typeof(bool));

			origin = (Vector3) info.GetValue("origin", typeof(Vector3));
			distX = (double) info.GetValue("distX", typeof(double));
			distY = (double) info.GetValue("distY", typeof(double));

			GridSettings gridSettings = Application.Settings.Grid;
			if(gridSettings != null)
				gridSettings.AppliedToObject += new CyUpdateDialogEventHandler(this.OnFoilSettingsUpdated);
		}

		#endregion

		#region Methods

		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposed == false)
				{
					if (disposing)
					{
						GridSettings gridSettings = Application.Settings.Grid;
						if(gridSettings != null)
							gridSettings.AppliedToObject -= new CyUpdateDialogEventHandler(this.OnFoilSettingsUpdated);
					}

					disposed = true;
				}
			}
			finally
			{
				base.Dispose (disposing);
			}
		}
		#endregion

		#region BaseObject Component Model

		public override bool IsMutableBy(Modifications modifications)
		{
			// The grid is never changed by modifications.
			return false;
		}

		#endregion
		
		/// <summary>
		/// Updating function to update any data structures that depend on the modified object.
		/// </summary>
		public override void UpdateModified(BaseObjectEventArgs eventArgs)
		{
		}

		#region Methods

		/// <summary>
		/// Insert the representation of this grid into a 2D ViewMan and supply the
		/// 2D representation object(s).
		/// </summary>
		/// <param name="viewMan">Must not be null.</param>
		public override void Insert2DRep(ViewMan2D viewMan)
		{
			// Check if user has disable this object.
			if (!enabled)
				return;

			// Not for section viewmans ever.
			if (viewMan is ViewManSection)
				return;

			// The origin is converted to ViewMan coordinates. Only the resulting 2D point is used.
			Vector2 viewOrigin = new Vector2(viewMan.WCtoViewManC(origin));

			// Insert the grid itself.
			V2DGridRectangular gridRectangular =
				new V2DGridRectangular(
					viewOrigin, distX, distY,
					MarkerProperties.Default,
					V2DObjectBehaviorFlags.Visible | V2DObjectBehaviorFlags.Selectable | V2DObjectBehaviorFlags.Snapable |
					V2DObjectBehaviorFlags.Infinite | V2DObjectBehaviorFlags.SupportObject);
			
			viewMan.InsertV2DObject(this, gridRectangular);
		}

		/// <summary>
		/// Insert the representation of this grid into a 3D ViewMan.
		/// The grid has no 3D representation.
		/// </summary>
		/// <param name="viewMan">Must not be null.</param>
		public override void Insert3DRep(ViewMan3D viewMan)
		{
		}

		#endregion

		#region ICloneable Members

		/// <summary>
		/// Create a copy of object.  Note that the Guid with be re-created.
		/// </summary>
		/// <returns></returns>
		public override object Clone()
		{
			BGridRectangular clonedObject = new BGridRectangular(this);
			clonedObject.objectGuid = System.Guid.NewGuid();
			return clonedObject;
		}

		/// <summary>
		/// Creates a new version of object that can be written to the Undo/Redo stack.
		/// </summary>
		/// <returns></returns>
		public override object CloneUndo()
		{
			// An undo copy keeps the Guid, while Clone assigns a new one.
			return new BGridRectangular(this);
		}

		public override string GetTypeName(TypeNameCase nameCase)
		{
			if (nameCase == TypeNameCase.Singular)
				return ResourceHelper.GetString("strGridUndoText");

			return base.GetTypeName (nameCase);
		}
		#endregion

		#region ISerializable Members

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);

			info.AddValue("enabled", enabled);

			info.AddValue("origin", origin);
			info.AddValue("distX", distX);
			info.AddValue("distY", distY);
		}

		#endregion

		#region Local Method
		void OnFoilSettingsUpdated(object sender, CyUpdateDialogEventArgs e)
		{
			GridSettings gridSettings = sender as GridSettings;
			// Views are refreshed only when the settings actually differ from the grid.
			// MatchesSettings compares the rounded size and the enabled flag.
			if(gridSettings != null && !MatchesSettings(gridSettings))
			{
				// Send this object to repremove itself
				this.objectDocument.ViewManRemove(this, true);
				// Adopt new properties
				enabled = gridSettings.Enabled;

				// Quantize is handled here.
				distX = Util.Round(gridSettings.GridSize);
				// The settings carry a single size, so the grid becomes square. For example, a
				// size of 2.5 sets both distX and distY to the rounded value.
				distY = distX;

				// Send this object to reinsert itself
				this.objectDocument.ViewManInsert(this, true);
			}
		}

		// Checks whether the grid already reflects the given settings.
		bool MatchesSettings(GridSettings gridSettings)
		{
			double gridSize = Util.Round(gridSettings.GridSize);
			// Both distX and distY must equal the rounded size.
			return enabled == gridSettings.Enabled && Util.NearEqual(distX, gridSize) && Util.NearEqual(distY, gridSize);
		}
		#endregion
	}
}
