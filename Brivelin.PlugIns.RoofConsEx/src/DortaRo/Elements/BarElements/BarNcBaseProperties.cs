using System;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTabControl;

using Brivelin.CyMath;
using Brivelin.CyMath.Collections;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyNcStruct;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;

using Brivelin.PlugIns.RoofConsEx;
using FenviVan.MelvaTix;
using FenviVan.MelvaTix.Elements;
using FenviVan.MelvaTix.Elements.Common;


namespace DortaRo.Elements.BarElements {
	/// <summary>
	/// Base class for basic beam properties
	/// </summary>
	[Serializable]
	public abstract class BarNcBaseProperties : ComponentBaseProperties, ICyDialogDefaultsProvider {
		/// <summary>
		/// we need a kind of backup field for the textBoxes. 
		/// </summary>
		public bool lenXEditable;
		/// <summary>
		/// Axis posture is held only in this field, not in the NC node, so it is serialized beside
		/// the node below.
		/// </summary>
		protected eAxisPosture mAxisPosture;
		protected NcNode mNode;
		protected BrivelinPreview preview3D;
		protected BarBaseElement previewObject;
		/// <summary>
		/// virtual method to be implemented by derived classes
		/// </summary>
		/// <returns>cloned object</returns>
		public abstract override object Clone();

		/// <summary>
		/// Sets the default values of the object with axis orientation 'default'.
		/// </summary>
		/// <param name="baseObjectType">The base object type.</param>
		/// <param name="subType">The sub type.</param>
		/// <param name="createDefaultMaterials">To create default materials.</param>
		public BarNcBaseProperties(System.Type baseObjectType, int subType, bool createDefaultMaterials)
			: base(baseObjectType, subType) {
			// The default beam is 1.0 long with a 0.1 by 0.2 cross-section, top-bottom posture and
			// an empty name, placed at an identity matrix.
			NcTree tr = new NcTree();
			this.Bough = tr.Root.CreateBeamNode(true, "", new Matrix34(),
				eAxisPosture.apTopbottom, 1.0, 0.1, 0.2, 1);
			if (createDefaultMaterials)
				this.CreateDefaultMaterials();
		}

		/// <summary>
		/// Creates an instant of this class.
		/// </summary>
		/// <param name="source">Source object</param>
		public BarNcBaseProperties(BarNcBaseProperties source)
			: base(source) {
			// Goes through CopyValuesFrom, which also runs the base copy and clones the source
			// node.
			this.CopyValuesFrom(source);
		}

		/// <summary>
		/// Creates an instant of this class.
		/// </summary>
		/// <param name="source">Source object</param>
		public BarNcBaseProperties(BarNcBaseProperties source, NcNode ncNode)
			: base(source) {
			// copyRef is false, so the source node is not cloned; the node is instead taken from
			// ncNode via a fresh tree below.
			CopyValues(this, source, false);
			NcTree tr = new NcTree();
			this.mNode = tr.Root.AddClient(ncNode);
		}

		// serialization support!!!
		/// <summary>
		/// Method to get the serialization information.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Serialization context.</param>
		/// <returns>-</returns>
		protected BarNcBaseProperties(System.Runtime.Serialization.SerializationInfo info,
									  System.Runtime.Serialization.StreamingContext context)
			: base(info, context) {
			// The key "ncNode" must match the one written in GetObjectData, otherwise loading
			// saved data fails.
			this.mNode = (NcNode)info.GetValue("ncNode", typeof(NcNode));
			// Data written before the posture was stored keeps the default posture.
			foreach (System.Runtime.Serialization.SerializationEntry e in info)
				if (e.Name == "axisPosture")
					this.mAxisPosture = (eAxisPosture)info.GetValue("axisPosture", typeof(eAxisPosture));
		}

		/// <summary>
		/// Method to put the serialization information.
		/// </summary>
		/// <param name="info">Serialization information.</param>
		/// <param name="context">Serialization context.</param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
										   System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("ncNode", this.mNode);
			info.AddValue("axisPosture", this.mAxisPosture);
		}

		#region operation overloading
		// Brivelin copying
		private static void CopyValues(BarNcBaseProperties a, BarNcBaseProperties b, bool copyRef) {
			// lenXEditable and the axis posture are always copied; the node only when copyRef is
			// set and the source has one, otherwise the destination keeps its own node.
			a.lenXEditable = b.lenXEditable;
			a.mAxisPosture = b.mAxisPosture;
			if (copyRef && b.mNode != null) {
				// The node is cloned rather than shared so that editing the copy leaves the source
				// geometry untouched, and the box-creation event announces the new element.
				a.mNode = (b.mNode.Clone() as NcNode);
				AECEvents.FireOnCreateBoxElement(a, new AECEventArgs(b.mNode.boxObject));
			}
		}

		private static void CopyValues(BarNcBaseProperties a, BarNcBaseProperties b) {
			BarNcBaseProperties.CopyValues(a, b, true);
		}
		#endregion // operation overloading

		#region ICyDialogData
		/// <summary>
		/// Copies the data of this to destination.
		/// </summary>
		/// <param name="destination">The data where to copy the data to.</param>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown, if destination is null.</exception>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentException">Thrown, if destination has not type 'BarNcBaseProperties'.</exception>
		public override void CopyValuesTo(CyDialogData destination) {
			// Null is rejected and copying onto itself does nothing; only a BarNcBaseProperties is
			// a valid target.
			if (object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (object.ReferenceEquals(destination, this))
				return;

			BarNcBaseProperties dp = (destination as BarNcBaseProperties);
			if (dp == null)
				throw new BaseArgumentException(
						"Parameter has not type 'BarNcBaseProperties'.", "destination");

			// Base data first, then the node clone, so the node copy is not overwritten by the
			// base copy.
			base.CopyValuesTo(destination);
			BarNcBaseProperties.CopyValues(dp, this);
		}

		/// <summary>
		/// Copies the data from source to this.
		/// </summary>
		/// <param name="source">The data to copy from.</param>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentNullException">Thrown, if source is null.</exception>
		/// <exception cref="Brivelin.CyUtil.BaseArgumentException">Thrown, if destination has not type 'BarNcBaseProperties'.</exception>
		public override void CopyValuesFrom(CyDialogData source) {
			// Same rules as CopyValuesTo, in the other direction.
			if (object.ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");
			if (object.ReferenceEquals(source, this))
				return;

			BarNcBaseProperties sp = (source as BarNcBaseProperties);
			if (sp == null)
				throw new BaseArgumentException(
						"Parameter has not type 'BarNcBaseProperties'.", "source");

			base.CopyValuesFrom(source);
			BarNcBaseProperties.CopyValues(this, sp);
		}
		#endregion ICyDialogData

		#region ICyDialogDefaultsProvider

		/// <summary>
		/// Method to read data from a property object configuration.
		/// </summary>
		/// <param name="eventArgs">The event arguments.</param>
		/// <returns>The result; <b>false</b> if no configuration category is given.</returns>
		public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs) {
			// The base must read its defaults before the bar values are set below.
			base.ReadDefaults(eventArgs); // always as first instruction in the method body

			bool status = true;

			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat != null) {
				// A missing or null option falls back to a fixed default: width 0.1, height 0.2,
				// length 1, empty name, centered axis.
				CyConfigOption option = cat.Options["Width"];
				if (option != null && option.Value != null) {
					// The stored value is cast straight to double, so an option holding another
					// type throws here.
					this.mNode.SetParaDouble("WY", (double)option.Value);
				} else
					this.mNode.SetParaDouble("WY", 0.1);

				option = cat.Options["Height"];
				if (option != null && option.Value != null) {
					this.mNode.SetParaDouble("HZ", (double)option.Value);
				} else
					this.mNode.SetParaDouble("HZ", 0.2);

				option = cat.Options["Length"];
				if (option != null && option.Value != null) {
					this.mNode.SetParaDouble("LX", (double)option.Value);
				} else
					this.mNode.SetParaDouble("LX", 1);

				option = cat.Options["Name"];
				if (option != null && option.Value != null) {
					this.mNode.Name = ((string)option.Value);
				} else
					this.mNode.Name = "";

				option = cat.Options["AxisPos"];
				if (option != null && option.Value != null) {
					// Unlike the constructor's top-bottom posture, the default posture read from
					// settings is centered.
					this.AxisPosture = (eAxisPosture)option.Value;
				} else
					this.AxisPosture = eAxisPosture.apCenter;
			} else
				status = false;

			return status;
		}

		/// <summary>
		/// Method to write data with a property object configuration.
		/// </summary>
		/// <param name="eventArgs">The event arguments.</param>
		/// <returns>The result; <b>false</b> if no configuration category is given.</returns>
		public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs) {
			// The base writes its defaults first, mirroring ReadDefaults.
			base.WriteDefaults(eventArgs); // always as first instruction in the method body

			bool status = true;

			CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat != null) {
				// Passing true to the indexer may create a missing option; a value is written
				// whenever the option exists.
				CyConfigOption option = cat.Options["Width", true];
				if (option != null) {
					option.Value = this.mNode.GetParaDouble("WY");
				}

				option = cat.Options["Height", true];
				if (option != null) {
					option.Value = this.mNode.GetParaDouble("HZ");
				}

				option = cat.Options["Length", true];
				if (option != null) {
					option.Value = this.mNode.GetParaDouble("LX");
				}

				option = cat.Options["Name", true];
				if (option != null) {
					option.Value = this.mNode.Name;
				}

				option = cat.Options["AxisPos", true];
				if (option != null) {
					option.Value = this.AxisPosture;
				}
			} else
				status = false;
			return status;
		}
		#endregion // ICyDialogDefaultsProvider

		#region properties
		/// <summary>
		/// Property to access the PreviewCtrl.
		/// </summary>
		public BrivelinPreview Preview3D {
			get { return this.preview3D; }
			set { this.preview3D = value; }
		}

		/// <summary>
		/// return a combo panel preview object
		/// </summary>
		public object PreviewObject {
			get { return this.previewObject; }
		}

		private ISceneNode InitVisualizationObject() {
			ISceneNode parent = null;
			parent = this.previewObject.CreateVisualizationObject();
			return parent;
		}

		/// <summary>
		/// create new preview object
		/// </summary>
		public void CreatePreviewObject() {
			if (this.preview3D != null) {
				if (this.previewObject == null) {
					// The preview bar is created once from these properties and reused; the Tag
					// lets the preview control reach it.
					this.previewObject = new BarBaseElement(null, this);
					this.preview3D.Tag = this.previewObject;
				}

				// create new scene with new bar
				this.preview3D.Scene.ClearScene();
				this.preview3D.Scene.AddObject(InitVisualizationObject());
				this.preview3D.ShowAll();
			}
		}

		/// <summary>
		/// update for preview object
		/// </summary>
		public void UpdatePreviewObject(CyDialogChangeEventArgs eventArgs) {
			try {
				if (this.preview3D != null) {
					if (this.previewObject == null) {
						this.previewObject = new BarBaseElement(null, this);
						this.preview3D.Tag = this.previewObject;
					} else {
						((BaseObject)this.previewObject).ApplyDataToObject(this, eventArgs);
					}

					// create new scene with new bar
					this.preview3D.Scene.ClearScene();
					this.preview3D.Scene.AddObject(InitVisualizationObject());
					this.preview3D.Refresh();
				}
			} catch (System.Exception e) {
				// Any failure while updating is swallowed, so a bad intermediate dialog value
				// leaves the previous preview instead of breaking the dialog.
				e.ToString();
			}
		}

		private void FrontX_OnObjectPicked(object sender, IObjectPickedEventArgs e) {
		}

		private void FrontZ_OnObjectPicked(object sender, IObjectPickedEventArgs e) {
		}
		#endregion

		#region configurable properties
		/// <summary>
		/// returns the movement for the profile (point) to move the profile axis to the given reference point.
		/// </summary>
		/// <param name="refPoint">reference point</param>
		/// <returns>collapsed coordinates of profile</returns>
		public Vector3 GetCrosssectionCenterMovement(int refPoint) {
			// b and h are half of width and height; a 0.1 by 0.2 profile gives b = 0.05 and h =
			// 0.1, so point 1 moves by (0, -0.05, 0.1).
			double b = this.Width * 0.5;//0.5 * profile width
			double h = this.Height * 0.5;//0.5 * profile height
			switch (refPoint) {
				case 0:
					return new Vector3(0, 0, 0);
				case 1:
					return new Vector3(0, -b, h);
				case 2:
					return new Vector3(0, b, h);
				case 3:
					return new Vector3(0, b, -h);
				case 4:
					return new Vector3(0, -b, -h);
				case 5:
					return new Vector3(0, 0, h);
				case 6:
					return new Vector3(0, b, 0);
				case 7:
					return new Vector3(0, 0, -h);
				case 8:
					return new Vector3(0, -b, 0);
				default:
					// Numbers outside 0 to 8 give a zero vector, the same as point 0.
					return new Vector3();
			}
		}

		/// <summary>
		/// Returns the profile information of the bars.
		/// </summary>
		/// <param name="refPoint">The reference point.</param>
		/// <param name="localAxisMatrix">local axis matrix</param>
		/// <returns>info found, or not</returns>
		public virtual bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix) {
			// refPoint stays -1 and the matrix null when the first solid is not a brick or its
			// origin matches no reference point.
			refPoint = -1;
			localAxisMatrix = null;
			try {
				NcNode bT = this.Bough;
				SolidBrick sBrick = bT.Solids[0] as SolidBrick;
				if (sBrick != null) {
					// Origins within 0.0001 of a corner, edge midpoint or center count as that
					// point; the numbering here is not the one used by
					// GetCrosssectionCenterMovement.
					double tol = 0.0001;
					Vector3 p = sBrick.Matrix.Origin;
					double b = 0.5 * this.Width;
					double h = 0.5 * this.Height;
					if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, 0, tol))
						refPoint = 0;

					if (Util.NearEqual(p.y, -b, tol) && Util.NearEqual(p.z, -h, tol))
						refPoint = 2;

					if (Util.NearEqual(p.y, b, tol) && Util.NearEqual(p.z, -h, tol))
						refPoint = 1;

					if (Util.NearEqual(p.y, b, tol) && Util.NearEqual(p.z, h, tol))
						refPoint = 4;

					if (Util.NearEqual(p.y, -b, tol) && Util.NearEqual(p.z, h, tol))
						refPoint = 3;

					if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, -h, tol))
						refPoint = 5;

					if (Util.NearEqual(p.y, b, tol) && Util.NearEqual(p.z, 0, tol))
						refPoint = 8;

					if (Util.NearEqual(p.y, 0, tol) && Util.NearEqual(p.z, h, tol))
						refPoint = 7;

					if (Util.NearEqual(p.y, -b, tol) && Util.NearEqual(p.z, 0, tol))
						refPoint = 6;

					// The matrix holds only the origin's y and z offset; x is always 0.
					localAxisMatrix = Matrix34.Translation(0.0, p.y, p.z);
					return (refPoint >= 0);
				}
				return false;
			} catch (System.Exception e) {
				Logging.Log(this, e.StackTrace, LoggingType.Error);
				return false;
			}
		}
		#endregion

		#region access to profile data

		/// <summary>
		/// Property to access the sub type code.
		/// </summary>
		public int SubTypeCode {
			get { return this.subType; }
		}

		/// <summary>
		/// Property to access bough.
		/// </summary>
		public NcNode Bough {
			get { return this.mNode; }
			set { this.mNode = value; }
		}

		/// <summary>
		/// Checks, if the axis of the bar is curved
		/// </summary>
		public bool WithCurvedAxis {
			get {
				try {
					// Only a spline-swept solid counts as curved; a missing node or solid list
					// reads as straight.
					if (Bough.Solids[0] is SolidPolyAlongSpline)
						return true;
					else
						return false;
				} catch {
					return false;
				}
			}
		}

		/// <summary>
		/// Property to access length.
		/// </summary>
		public double Length {
			get {
				try {
					// On failure the length reads as 0 and a write is dropped, with both logged
					// instead of thrown; Width and Height below behave the same way.
					return this.mNode.GetParaDouble("LX");
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
					return 0;
				}
			}
			set {
				try {
					this.mNode.SetParaDouble("LX", value);
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
				}
			}
		}

		/// <summary>
		/// Property to access width.
		/// </summary>
		public double Width {
			get {
				try {
					return this.mNode.GetParaDouble("WY");
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
					return 0;
				}
			}
			set {
				try {
					this.mNode.SetParaDouble("WY", value);
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
				}
			}
		}

		/// <summary>
		/// Property to access height.
		/// </summary>
		public double Height {
			get {
				try {
					return this.mNode.GetParaDouble("HZ");
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
					return 0;
				}
			}
			set {
				try {
					this.mNode.SetParaDouble("HZ", value);
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
				}
			}
		}

		/// <summary>
		/// Property to access name.
		/// </summary>
		public String Name {
			get {
				try {
					return this.mNode.Name;
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
					return "";
				}
			}
			set {
				try {
					this.mNode.Name = value;
				} catch (System.Exception e) {
					Logging.Log(this, e.StackTrace, LoggingType.Error);
				}
			}
		}

		/// <summary>
		/// Sets the comment.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="useInList">use this form in the appropriate list?</param>
		public void SetComment(string value, bool useInList) {
			try {
				this.mNode.Attributes.SetValue("WoodListComment",
					value, useInList);
			} catch (System.Exception e) {
				Logging.Log(this, e.StackTrace, LoggingType.Error);
			}
		}

		/// <summary>
		/// Gets the comment.
		/// </summary>
		/// <param name="comment">The comment.</param>
		/// <param name="useInList">use this object in the appropirate list?  This value will be modified in the function.</param>
		/// <returns>result</returns>
		public bool GetComment(ref string comment, ref bool useInList) {
			try {
				return this.mNode.Attributes.GetValue("WoodListComment",
					ref comment, ref useInList);
			} catch (System.Exception e) {
				Logging.Log(this, e.StackTrace, LoggingType.Error);
				// On failure false is returned, so callers can tell an error from success by the
				// result.
				return false;
			}
		}

		/// <summary>
		/// Property to access axis orientation.
		/// </summary>
		public eAxisPosture AxisPosture {
			get { return this.mAxisPosture; }
			set { this.mAxisPosture = value; }
		}
		#endregion
	}//BarNcBaseProperties
}//DortaRo.Elements
