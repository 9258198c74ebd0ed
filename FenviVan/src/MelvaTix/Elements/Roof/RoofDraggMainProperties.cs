/*
 * Holds the settings of a roof dragg element and moves them between four places: a copy of itself,
 * a dialog data object, a configuration category and a serialization stream. Each of these routes
 * carries the same fourteen fields. The serialization and configuration routes also share one set
 * of key names. A field added to the class must therefore be added to Copy, GetObjectData, the
 * serialization constructor, ReadDefaults and WriteDefaults, or it will be lost on some route.
 * TempFirstDistance is the one value that stays in memory only.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyAEC;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath.Geo3D;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.PrilaZo;



namespace FenviVan.MelvaTix.Elements.Roof
{
	/// <summary>
	/// Every copy, serialization and defaults method here calls the base class first and then
	/// handles only this class's own fields, so base state and these fields always travel together.
	/// </summary>
	[Serializable]
	public class RoofDraggMainProperties : AECRoofPartialProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		/// <summary>
		/// The initial values below apply to a newly constructed instance until ReadDefaults runs,
		/// and several differ from the fallbacks ReadDefaults uses. For example, DraggDistSide
		/// starts at 0.5 but becomes 0.2 when a category exists without that option, and DisToEnd
		/// goes from 0 to 2.0.
		/// </summary>
		private eDraggType draggType;
		//Draggtype
		private double dOverhang = 1.0;
		//Overhang dragg
		private double dDisToStart;
		//Distance To Start
		private double dDisToEnd;
		//Distance To End
		private bool bIsTileRowLeft;
		//Tile Rows left
		private double dDisTileRowLeft;
		//Distance Tile Rows
		private bool bIsTileRowRight = false;
		//Tile Rows right
		private double dDisTileRowRight;
		//Distance Tile Rows
		private double dDraggDistSide = 0.5; //Distance to wall
		private double dDraggDistFront = 0.5; //Distance sticking out first row
		private bool bIsCircaOverhang; // circa Dragg Distance from Sidefront to the old/new tiles
		private double dCircaOverhang = 1.0; // circa Dragg Distance from Sidefront to the old/new tiles
		private double dFirstDistance = 0.32; //First Tile overhang
		/// <summary>
		/// Working value kept only in memory: it is not copied, serialized or written to defaults,
		/// so Clone, the copy constructor and deserialization all start it at 0.0.
		/// </summary>
		private double tempFirstDistance = 0.0; //First Tile overhang
		private int iCountTileRows = 0;

		
		/// <summary>
		/// Used when the element is created fresh; fields keep their initializer values until
		/// ReadDefaults or CopyValuesFrom replaces them.
		/// </summary>
		public RoofDraggMainProperties() : base(typeof(BaseRoofDragg), 0, false)
		{
		}

		
		/// <summary>
		/// The base constructor copies the inherited state first, and Copy then takes over this
		/// class's own fields.
		/// </summary>
		public RoofDraggMainProperties(RoofDraggMainProperties source) : base(source)
		{
			RoofDraggMainProperties.Copy(this, source);
		}

		

		/// <summary>
		/// Reads back every key written by GetObjectData, so the names must match exactly.
		/// SerializationInfo.GetValue throws a SerializationException for a missing key, so a
		/// stream lacking any one of these keys cannot be loaded.
		/// </summary>
		protected RoofDraggMainProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			this.draggType = (eDraggType)info.GetValue("DraggType", typeof(eDraggType));
			this.dOverhang = (double)info.GetValue("Overhang", typeof(double));
			this.dDisToStart = (double)info.GetValue("DisToStart", typeof(double));
			this.dDisToEnd = (double)info.GetValue("DisToEnd", typeof(double));
			this.bIsTileRowLeft = (bool)info.GetValue("IsTileRowLeft", typeof(bool));
			this.dDisTileRowLeft = (double)info.GetValue("DisTileRowLeft", typeof(double));
			this.bIsTileRowRight = (bool)info.GetValue("IsTileRowRight", typeof(bool));
			this.dDisTileRowRight = (double)info.GetValue("DisTileRowRight", typeof(double));
			this.dDraggDistSide = (double)info.GetValue("DraggDistSide", typeof(double));
			this.dDraggDistFront = (double)info.GetValue("DraggDistFront", typeof(double));
			this.bIsCircaOverhang = (bool)info.GetValue("IsCircaOverhang", typeof(bool));
			this.dCircaOverhang = (double)info.GetValue("CircaOverhang", typeof(double));
			this.dFirstDistance = (double)info.GetValue("FirstDistance", typeof(double));
			this.iCountTileRows = (int)info.GetValue("CountTileRows", typeof(int));
		}

		

		/// <summary>
		/// Plain field-by-field assignment of value types (an enum, doubles, bools and an int), so
		/// target shares nothing with source afterwards. Base state is not touched here and must be
		/// copied by the caller's base call.
		/// </summary>
		private static void Copy(RoofDraggMainProperties target, RoofDraggMainProperties source)
		{
			target.draggType = source.draggType;
			target.dOverhang = source.dOverhang;
			target.dDisToStart = source.dDisToStart;
			target.dDisToEnd = source.dDisToEnd;
			target.bIsTileRowLeft = source.bIsTileRowLeft;
			target.dDisTileRowLeft = source.dDisTileRowLeft;
			target.bIsTileRowRight = source.bIsTileRowRight;
			target.dDisTileRowRight = source.dDisTileRowRight;
			target.dDraggDistSide = source.dDraggDistSide;
			target.dDraggDistFront = source.dDraggDistFront;
			target.bIsCircaOverhang = source.bIsCircaOverhang;
			target.dCircaOverhang = source.dCircaOverhang;
			target.dFirstDistance = source.dFirstDistance;
			target.iCountTileRows = source.iCountTileRows;
		}

		/// <summary>
		/// All checks run before anything is written. A null destination, or one of another type,
		/// throws and leaves destination unchanged, and copying onto itself does nothing. Base
		/// values are copied first, then this class's fields.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (destination == null) {
				throw new BaseArgumentNullException("destination");
			}
			if (ReferenceEquals(destination, this)) {
				return;
			}
			RoofDraggMainProperties draggingProperties = destination as RoofDraggMainProperties;
			if (draggingProperties == null) {
				throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "destination");
			}
			base.CopyValuesTo(destination);
			RoofDraggMainProperties.Copy(draggingProperties, this);
		}

		
		/// <summary>
		/// Mirror of CopyValuesTo, with the same checks and order but this instance as the target.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			if (source == null) {
				throw new BaseArgumentNullException("source");
			}
			if (ReferenceEquals(source, this)) {
				return;
			}
			RoofDraggMainProperties draggingProperties = source as RoofDraggMainProperties;
			if (draggingProperties == null) {
				throw new BaseArgumentException("Parameter has not type 'RoofDraggingProperties'.", "source");
			}
			base.CopyValuesFrom(source);
			RoofDraggMainProperties.Copy(this, draggingProperties);
		}

		
		/// <summary>
		/// Adds no pages of its own. It raises the adding event and then the added event with the
		/// same argument object, so listeners can contribute pages. Any exception from a listener
		/// is logged with its stack trace and reported as false instead of propagating.
		/// </summary>
		public bool AddDialogPages(CyDialogPageArgs args)
		{
			try {
				AddDialogPagesEventArgs eventArgs = new AddDialogPagesEventArgs(args);
				base.FireAddingDialogPages(eventArgs);
				base.FireAddedDialogPages(eventArgs);
				return true;
			}catch(Exception ex) {
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return false;
			}
		}

		
		/// <summary>
		/// Loads each field from the configuration option named like its serialization key. A
		/// missing option, or one with a null value, falls back to a fixed default, e.g. DisToEnd
		/// 2.0, DraggDistSide 0.2, FirstDistance 0. With no category at all the fields keep their
		/// current values and false is returned. Default materials are created whenever the
		/// material list is empty, whatever the outcome.
		/// </summary>
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			base.ReadDefaults(eventArgs);
			bool result = true;
			CyConfigCategory category = eventArgs.ConfigCategory;
			if (category != null) {
				CyConfigOption option = category.Options["DraggType"];
				if (option != null && option.Value != null) {
					this.draggType = (eDraggType)option.Value;
				} else {
					this.draggType = eDraggType.rectangle;
				}
				option = category.Options["Overhang"];
				if (option != null && option.Value != null) {
					// The option value is unboxed, so it must hold exactly the target type. An int
					// stored for this double option would throw InvalidCastException rather than
					// fall back to the default.
					this.dOverhang = (double)option.Value;
				} else {
					this.dOverhang = 1.0;
				}
				option = category.Options["DisToStart"];
				if (option != null && option.Value != null) {
					this.dDisToStart = (double)option.Value;
				} else {
					this.dDisToStart = 0.5;
				}
				option = category.Options["DisToEnd"];
				if (option != null && option.Value != null) {
					this.dDisToEnd = (double)option.Value;
				} else {
					this.dDisToEnd = 2.0;
				}
				option = category.Options["IsTileRowLeft"];
				if (option != null && option.Value != null) {
					this.bIsTileRowLeft = (bool)option.Value;
				} else {
					this.bIsTileRowLeft = false;
				}
				option = category.Options["DisTileRowLeft"];
				if (option != null && option.Value != null) {
					this.dDisTileRowLeft = (double)option.Value;
				} else {
					this.dDisTileRowLeft = 0;
				}
				option = category.Options["IsTileRowRight"];
				if (option != null && option.Value != null) {
					this.bIsTileRowRight = (bool)option.Value;
				} else {
					this.bIsTileRowRight = false;
				}
				option = category.Options["DisTileRowRight"];
				if (option != null && option.Value != null) {
					this.dDisTileRowRight = (double)option.Value;
				} else {
					this.dDisTileRowRight = 0;
				}
				option = category.Options["DraggDistSide"];
				if (option != null && option.Value != null) {
					this.dDraggDistSide = (double)option.Value;
				} else {
					this.dDraggDistSide = 0.2;
				}
				option = category.Options["DraggDistFront"];
				if (option != null && option.Value != null) {
					this.dDraggDistFront = (double)option.Value;
				} else {
					this.dDraggDistFront = 0.2;
				}
				option = category.Options["IsCircaOverhang"];
				if (option != null && option.Value != null) {
					this.bIsCircaOverhang = (bool)option.Value;
				} else {
					this.bIsCircaOverhang = false;
				}
				option = category.Options["CircaOverhang"];
				if (option != null && option.Value != null) {
					this.dCircaOverhang = (double)option.Value;
				} else {
					this.dCircaOverhang = 0;
				}
				option = category.Options["FirstDistance"];
				if (option != null && option.Value != null) {
					this.dFirstDistance = (double)option.Value;
				} else {
					this.dFirstDistance = 0;
				}
				option = category.Options["CountTileRows"];
				if (option != null && option.Value != null) {
					this.iCountTileRows = (int)option.Value;
				} else {
					this.iCountTileRows = 0;
				}
			} else {
				result = false;
			}
			if (this.materials.Count == 0) {
				base.CreateDefaultMaterials();
			}
			return result;
		}

		
		/// <summary>
		/// Counterpart of ReadDefaults using the same keys. Each option obtained from the category
		/// is overwritten with the current value, and a null option is skipped silently. Returns
		/// false only when the category is null, after the base has still written its part.
		/// </summary>
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			base.WriteDefaults(eventArgs);
			bool written = true;
			CyConfigCategory cyConfigCategory = eventArgs.ConfigCategory;
			if (cyConfigCategory != null) {
				CyConfigOption cyConfigOption = cyConfigCategory.Options["DraggType", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.draggType;
				}
				cyConfigOption = cyConfigCategory.Options["Overhang", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dOverhang;
				}
				cyConfigOption = cyConfigCategory.Options["DisToStart", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDisToStart;
				}
				cyConfigOption = cyConfigCategory.Options["DisToEnd", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDisToEnd;
				}
				cyConfigOption = cyConfigCategory.Options["IsTileRowLeft", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.bIsTileRowLeft;
				}
				cyConfigOption = cyConfigCategory.Options["DisTileRowLeft", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDisTileRowLeft;
				}
				cyConfigOption = cyConfigCategory.Options["IsTileRowRight", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.bIsTileRowRight;
				}
				cyConfigOption = cyConfigCategory.Options["DisTileRowRight", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDisTileRowRight;
				}
				cyConfigOption = cyConfigCategory.Options["DraggDistSide", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDraggDistSide;
				}
				cyConfigOption = cyConfigCategory.Options["DraggDistFront", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dDraggDistFront;
				}
				cyConfigOption = cyConfigCategory.Options["IsCircaOverhang", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.bIsCircaOverhang;
				}
				cyConfigOption = cyConfigCategory.Options["CircaOverhang", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dCircaOverhang;
				}
				cyConfigOption = cyConfigCategory.Options["FirstDistance", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.dFirstDistance;
				}
				cyConfigOption = cyConfigCategory.Options["CountTileRows", true];
				if (cyConfigOption != null) {
					cyConfigOption.Value = this.iCountTileRows;
				}
			} else {
				written = false;
			}
			return written;
		}

		
		/// <summary>
		/// Goes through the copy constructor, so the result carries base state and the fourteen
		/// fields of this instance, with TempFirstDistance back at 0.0.
		/// </summary>
		public override object Clone()
		{
			return new RoofDraggMainProperties(this);
		}

		
		/// <summary>
		/// Writes the fourteen fields after the base data, under the keys the serialization
		/// constructor reads back; TempFirstDistance is left out.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("DraggType", this.draggType);
			info.AddValue("Overhang", this.dOverhang);
			info.AddValue("DisToStart", this.dDisToStart);
			info.AddValue("DisToEnd", this.dDisToEnd);
			info.AddValue("IsTileRowLeft", this.bIsTileRowLeft);
			info.AddValue("DisTileRowLeft", this.dDisTileRowLeft);
			info.AddValue("IsTileRowRight", this.bIsTileRowRight);
			info.AddValue("DisTileRowRight", this.dDisTileRowRight);
			info.AddValue("DraggDistSide", this.dDraggDistSide);
			info.AddValue("DraggDistFront", this.dDraggDistFront);
			info.AddValue("IsCircaOverhang", this.bIsCircaOverhang);
			info.AddValue("CircaOverhang", this.dCircaOverhang);
			info.AddValue("FirstDistance", this.dFirstDistance);
			info.AddValue("CountTileRows", this.iCountTileRows);
		}

		/// <summary>
		/// The properties below store values as given with no range check, so negative distances or
		/// counts are accepted unchanged.
		/// </summary>
		public eDraggType DraggType {
			get {
				return this.draggType;
			}
			set {
				this.draggType = value;
			}
		}
		
		public double Overhang {
			get {
				return this.dOverhang;
			}
			set {
				this.dOverhang = value;
			}
		}
		
		public double DisToStart {
			get {
				return this.dDisToStart;
			}
			set {
				this.dDisToStart = value;
			}
		}
		
		public double DisToEnd {
			get {
				return this.dDisToEnd;
			}
			set {
				this.dDisToEnd = value;
			}
		}
		
		public bool IsTileRowLeft {
			get {
				return this.bIsTileRowLeft;
			}
			set {
				this.bIsTileRowLeft = value;
			}
		}
		
		public double DisTileRowLeft {
			get {
				return this.dDisTileRowLeft;
			}
			set {
				this.dDisTileRowLeft = value;
			}
		}
		
		public bool IsTileRowRight {
			get {
				return this.bIsTileRowRight;
			}
			set {
				this.bIsTileRowRight = value;
			}
		}
		
		public double DisTileRowRight {
			get {
				return this.dDisTileRowRight;
			}
			set {
				this.dDisTileRowRight = value;
			}
		}
		
		public double DraggDistSide {
			get {
				return this.dDraggDistSide;
			}
			set {
				this.dDraggDistSide = value;
			}
		}
		
		public double DraggDistFront {
			get {
				return this.dDraggDistFront;
			}
			set {
				this.dDraggDistFront = value;
			}
		}
		
		public bool IsCircaOverhang {
			get {
				return this.bIsCircaOverhang;
			}
			set {
				this.bIsCircaOverhang = value;
			}
		}
		
		public double CircaOverhang {
			get {
				return this.dCircaOverhang;
			}
			set {
				this.dCircaOverhang = value;
			}
		}
		
		public double FirstDistance {
			get {
				return this.dFirstDistance;
			}
			set {
				this.dFirstDistance = value;
			}
		}
		public double TempFirstDistance {
			get {
				return this.tempFirstDistance;
			}
			set {
				this.tempFirstDistance = value;
			}
		}

		public int CountTileRows {
			get {
				return this.iCountTileRows;
			}
			set {
				this.iCountTileRows = value;
			}
		}
	}
}
