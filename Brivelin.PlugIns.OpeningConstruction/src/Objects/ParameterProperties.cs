/*
 * Holds one construction parameter for dialog editing, for stored defaults and for serialization.
 * The public constructor and the copy constructor store a clone of the given parameter. The
 * subtype passed to the base is derived from the parameter's class. AddDialogPages attaches an
 * editing page bound to this object, and ReadDefaults and WriteDefaults move the name, length and
 * distance between the parameter and a configuration category. GetObjectData writes the
 * parameter's type description ahead of the parameter, so the deserialization constructor can
 * resolve the type before reading the parameter.
 */
#region Using Directives

using System;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;

#endregion

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
	[Serializable]
	public class ParameterProperties: BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
	{
		#region Constructors & Destructors

		public ParameterProperties(Parameter parameter): 
			base(typeof(ParameterObject), GetParameterSubType(parameter))
		{
			this.parameter = (Parameter)parameter.Clone();
		}

		/// <summary>
		/// Creates a default parameter for the given subtype, named from the strParameter resource,
		/// with a fixed set of arguments for each subtype. Any value outside the three known
		/// subtypes throws.
		/// </summary>
		internal ParameterProperties(Construction construction, int subType): base(typeof(ParameterObject), subType)
		{
			switch((ParameterSubType)subType)
			{
				case ParameterSubType.Raster:
				{
					this.parameter = new ParameterRaster(construction,
						(String)ResourceHelper.GetString("strParameter"),
						0, 0,
						0, 1, -1, -1,
						1.0, 0.5);
					break;
				}
				case ParameterSubType.RasterRefined:
				{
					this.parameter = new ParameterRaster(construction,
						(String)ResourceHelper.GetString("strParameter"),
						0, 2,
						0, 0, 0, 2,
						2.0, 0.5);
					break;
				}
				case ParameterSubType.Frame:
				{
					this.parameter = new ParameterFrame(construction,
						(String)ResourceHelper.GetString("strParameter"),
						0, 0, 0, 0, -1, -1,
						1.0, 0.5);
					break;
				}
				default:
				{
					throw new BaseArgumentOutOfRangeException("subType");
				}
			}
		}

		public ParameterProperties(ParameterProperties source): base(source)
		{
			if(source == null)
				throw new BaseArgumentNullException("source", "Trying to initialize a 'ParameterProperties' object using a null reference.");

			this.parameter = (Parameter)source.parameter.Clone();
		}

		/// <summary>
		/// Reads the type description written by GetObjectData and resolves it with Type.GetType.
		/// Any failure, including a type that cannot be resolved, is logged and leaves the
		/// parameter null instead of failing deserialization.
		/// </summary>
		protected ParameterProperties(SerializationInfo info, StreamingContext context): base(info, context)
		{
			String parameterTypeFound = info.GetString("parameterType");

			try
			{
				Type parameterType = Type.GetType(parameterTypeFound);
				this.parameter = (Parameter)info.GetValue("parameter", parameterType);
			}
			catch(Exception e)
			{
				Logging.Log(this, "Deserialization constructor.", e);

				this.parameter = null;
			}
		}

		#endregion

		#region Properties

		public Parameter Parameter
		{
			get
			{
				return this.parameter;
			}
		}

		#endregion

		#region Class Methods

		/// <summary>
		/// Copies into another ParameterProperties by handing off to the parameter's own
		/// CopyValuesTo. Copying into itself does nothing, and a null or differently typed
		/// destination throws.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if(Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");

			if(Object.ReferenceEquals(destination, this))
				return;

			var newProperties = destination as ParameterProperties;
			if(newProperties == null)
				throw new BaseArgumentException("Parameter 'destination' is not of type 'ParameterProperties'!");

			this.parameter.CopyValuesTo(newProperties.parameter);
		}

		public bool AddDialogPages(CyDialogPageArgs args)
		{
			if(args == null)
				return false;

			ParameterPropertiesPage page = new ParameterPropertiesPage();
			page.ListImage = ResourceHelper.LoadBitmap("imgParameter32");
			page.TreeImage = ResourceHelper.LoadBitmap("imgParameter16");
			page.SetDataReference(this);

			// The page is nested under the parent node when one is given; otherwise it is added at
			// the top level of the container.
			if(args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);

			return true;
		}

		public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory defaultsCategory = eventArgs.ConfigCategory;
			if(defaultsCategory == null)
				return false;

			// Each option is applied only when it exists and has a value, so keys missing from the
			// category leave those fields unchanged. The method returns true even if none were
			// found.
			CyConfigOption option = defaultsCategory.Options["name"];
			if(option != null && option.Value != null)
				this.parameter.Name = (String)option.Value;

			option = defaultsCategory.Options["length"];
			if(option != null && option.Value != null)
				this.parameter.Length = (Double)option.Value;

			option = defaultsCategory.Options["distance"];
			if(option != null && option.Value != null)
				this.parameter.Distance = (Double)option.Value;

			return true;
		}

		public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
		{
			CyConfigCategory defaultsCategory = eventArgs.ConfigCategory;
			if(defaultsCategory == null)
				return false;

			CyConfigOption option = defaultsCategory.Options["name", true];
			if(option != null)
				option.Value = this.parameter.Name;

			option = defaultsCategory.Options["length", true];
			if(option != null)
				option.Value = this.parameter.Length;

			option = defaultsCategory.Options["distance", true];
			if(option != null)
				option.Value = this.parameter.Distance;

			// The return value is whatever the configuration reports when persisting the changes.
			return defaultsCategory.Configuration.PersistChanges();
		}

		public override object Clone()
		{
			return new ParameterProperties(this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			string parameterTypeDescription = Brivelin.PrilaZo.Serialization.Util.GetSmartTypeDescription(this.parameter.GetType());

			info.AddValue("parameterType", parameterTypeDescription);
			info.AddValue("parameter", this.parameter);
		}

		/// <summary>
		/// A raster parameter without Node2 maps to Raster, and one with Node2 maps to
		/// RasterRefined. A frame parameter maps to Frame, and any other class falls back to
		/// Raster.
		/// </summary>
		private static int GetParameterSubType(Parameter parameter)
		{
			if(parameter is ParameterRaster)
			{
				if((parameter as ParameterRaster).Node2 == null)
					return (int)ParameterSubType.Raster;
				else
					return (int)ParameterSubType.RasterRefined;
			}
			else if(parameter is ParameterFrame)
				return (int)ParameterSubType.Frame;

			return (int)ParameterSubType.Raster;
		}

		#endregion

		#region Private Members

		private readonly Parameter parameter;

		#endregion
	}
}
