using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;

namespace Brivelin.CyAEC.Elements.Layer
{
	/// <summary>
	/// The build-up of a wall, ceiling or floor: its layers from the left (or top) face to the right
	/// (or bottom) face. The element's thickness is the sum of the layers' widths.
	/// </summary>
	[Serializable]
	public class BaseLayoutProperties : AECProperties, ICyDialogDefaultsProvider
	{
		private List<BaseLayer> layers;
		private double bearingDepth;
		private bool instance;

		[NonSerialized]
		private ThicknessChangedFunc thicknessChanged;

		/// <summary>
		/// A build-up of one load-bearing layer as thick as the element type's default thickness.
		/// </summary>
		/// <param name="baseObjectType">The element type the build-up belongs to.</param>
		/// <param name="subType">The element's sub type, e.g. a <see cref="WallType"/>.</param>
		/// <param name="instance">True for the build-up of one element or tool, false for the
		/// defaults registered with the program.</param>
		public BaseLayoutProperties(Type baseObjectType, int subType, bool instance)
			: base(baseObjectType, subType)
		{
			this.instance = instance;
			layers = new List<BaseLayer>();
			layers.Add(new BaseLayer(ResourceHelper.GetString("strLayerCore"), DefaultThickness(baseObjectType, subType), true));
		}

		public BaseLayoutProperties(BaseLayoutProperties source)
			: base(source)
		{
			if (source == null)
				throw new BaseArgumentNullException("source");
			layers = new List<BaseLayer>();
			source.CopyValuesTo(this);
			instance = source.instance;
		}

		protected BaseLayoutProperties(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			layers = new List<BaseLayer>((BaseLayer[])info.GetValue("Layers", typeof(BaseLayer[])));
			bearingDepth = info.GetDouble("BearingDepth");
			instance = info.GetBoolean("Instance");
		}

		/// <summary>
		/// Raised with the new thickness whenever a layer's width changes.
		/// </summary>
		public event ThicknessChangedFunc ThicknessChanged
		{
			add { thicknessChanged += value; }
			remove { thicknessChanged -= value; }
		}

		public List<BaseLayer> Layers
		{
			get { return layers; }
		}

		/// <summary>
		/// The sum of the layers' widths.
		/// </summary>
		public double Thickness
		{
			get
			{
				double sum = 0.0;
				foreach (BaseLayer layer in layers)
					sum += layer.Width;
				return sum;
			}
		}

		/// <summary>
		/// How deep a ceiling lying on the element reaches into it.
		/// </summary>
		public double BearingDepth
		{
			get { return bearingDepth; }
			set { bearingDepth = value; }
		}

		/// <summary>
		/// Sets the total thickness: the load-bearing layers (all layers when none bears load)
		/// take up the difference in proportion to their widths.
		/// </summary>
		public void AdjustLayout(double thickness)
		{
			if (thickness <= 0.0)
				throw new BaseArgumentOutOfRangeException("thickness", thickness, "A build-up must be thicker than zero.");
			double bearing = 0.0;
			int bearingCount = 0;
			foreach (BaseLayer layer in layers)
			{
				if (layer.LoadBearing)
				{
					bearing += layer.Width;
					bearingCount++;
				}
			}
			bool all = bearingCount == 0;
			double adjustable = all ? Thickness : bearing;
			double others = Thickness - adjustable;
			double target = thickness - others;
			if (target <= 0.0)
				throw new BaseArgumentOutOfRangeException("thickness", thickness, "The layers that do not bear load are thicker than the build-up.");
			int count = all ? layers.Count : bearingCount;
			foreach (BaseLayer layer in layers)
			{
				if (!all && !layer.LoadBearing)
					continue;
				layer.Width = adjustable > 0.0 ? layer.Width * target / adjustable : target / count;
			}
			UpdateLayoutChanges();
		}

		/// <summary>
		/// Inserts a copy of the layer at the index, with the same width, at the target index (the
		/// index itself puts it before the layer, the next index after it).
		/// </summary>
		public void InsertLayerFromIndex(int index, int targetIndex)
		{
			if (index < 0 || index >= layers.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "No layer at this index.");
			if (targetIndex < 0 || targetIndex > layers.Count)
				throw new BaseArgumentOutOfRangeException("targetIndex", targetIndex, "No place for a layer at this index.");
			layers.Insert(targetIndex, new BaseLayer(layers[index]));
			UpdateLayoutChanges();
		}

		/// <summary>
		/// Swaps the layers at the two indices.
		/// </summary>
		public void SwapLayer(int index, int otherIndex)
		{
			if (index < 0 || index >= layers.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "No layer at this index.");
			if (otherIndex < 0 || otherIndex >= layers.Count)
				throw new BaseArgumentOutOfRangeException("otherIndex", otherIndex, "No layer at this index.");
			BaseLayer layer = layers[index];
			layers[index] = layers[otherIndex];
			layers[otherIndex] = layer;
			UpdateLayoutChanges();
		}

		/// <summary>
		/// Removes the layer at the index; the last layer stays.
		/// </summary>
		public void RemoveLayer(int index)
		{
			if (layers.Count <= 1)
				throw new BaseInvalidOperationException("A build-up keeps at least one layer.");
			if (index < 0 || index >= layers.Count)
				throw new BaseArgumentOutOfRangeException("index", index, "No layer at this index.");
			layers.RemoveAt(index);
			UpdateLayoutChanges();
		}

		/// <summary>
		/// Tells the listeners the new thickness after layers changed.
		/// </summary>
		public void UpdateLayoutChanges()
		{
			Changed = true;
			if (thicknessChanged != null)
				thicknessChanged(Thickness);
		}

		/// <summary>
		/// The thickness of a new element of the type.
		/// </summary>
		public static double DefaultThickness(Type baseObjectType, int subType)
		{
			if (baseObjectType != null && typeof(BaseWall).IsAssignableFrom(baseObjectType))
				return Wall.BaseWallProperties.DefaultThickness((WallType)subType);
			return 0.2;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			bearingDepth = cat.GetValue<double>("BearingDepth", bearingDepth);
			double thickness = cat.GetValue<double>("Thickness", Thickness);
			if (thickness > 0.0 && layers.Count == 1)
				layers[0].Width = thickness;
			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			Brivelin.PrilaZo.Configuration.CyConfigCategory cat = eventArgs.ConfigCategory;
			if (cat == null)
				return false;
			cat.SetValue("BearingDepth", bearingDepth);
			cat.SetValue("Thickness", Thickness);
			return true;
		}

		public override void CopyValuesTo(CyDialogData destination)
		{
			if (ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (ReferenceEquals(destination, this))
				return;
			BaseLayoutProperties props = destination as BaseLayoutProperties;
			if (props == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'BaseLayoutProperties'.");
			props.objectName = objectName;
			props.layers.Clear();
			foreach (BaseLayer layer in layers)
				props.layers.Add(new BaseLayer(layer));
			props.bearingDepth = bearingDepth;
			props.UpdateLayoutChanges();
		}

		public override object Clone()
		{
			return new BaseLayoutProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Layers", layers.ToArray());
			info.AddValue("BearingDepth", bearingDepth);
			info.AddValue("Instance", instance);
		}
	}
}
