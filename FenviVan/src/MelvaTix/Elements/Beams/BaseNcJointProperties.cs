/*
 * Holds the editable properties of a beam-like joint element whose geometry lives in an NcNode,
 * and keeps that node in step with dialog copying, serialization and stored defaults. Width,
 * height, length, name and a list comment are read and written as node parameters and attributes,
 * so the node is the single store for them. Copying goes through CopyValuesFrom and CopyValuesTo,
 * which run the base class's copy first and then bring over a clone of the node. ReadDefaults and
 * WriteDefaults map the config options Width, Height and Name onto the node parameters WY, HZ and
 * the node name, after the base class has handled materials.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Windows.Forms;
using Brivelin.CyNcStruct;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Attributes;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using FenviVan.MelvaTix.Elements.Common;

namespace FenviVan.MelvaTix.Elements.Beams
{
	/// <summary>
	/// Description of BaseNcJointProperties.
	/// </summary>
	[Serializable]
	public abstract class BaseNcJointProperties: ComponentBaseProperties, 
	ICyDialogDefaultsProvider, ICloneable, ISerializable
	{
		#region attributes
		/// <summary>
		/// Node carrying the element's parameters, which every property below reads or writes. The
		/// properties catch and log failures, but ReadDefaults and WriteDefaults call it directly,
		/// so it must be set before they run.
		/// </summary>
		protected NcNode mNode;
		
		#endregion

		public abstract override object Clone();

		public BaseNcJointProperties(System.Type baseObjectType, 
		                             int subType, bool createDefaultMaterials) 
			: base(baseObjectType, subType) 
		{
			// Each new instance gets its own NcTree, and the beam node created under its root is
			// stored through Bough. Default materials are created only when requested.
			NcTree tree = new NcTree();
			Bough = tree.Root.CreateBeamNode(true, "", new Matrix34(),
			                                 eAxisPosture.aisYPosM, 1.0, 0.1, 0.2, 1);
			if (createDefaultMaterials)
				CreateDefaultMaterials();
		}

		public BaseNcJointProperties(BaseNcJointProperties source) : base(source) 
		{
			// CopyValuesFrom takes a Clone of the source's node when the source has one. If the
			// source node is null, mNode stays null.
			CopyValuesFrom(source);
		}
		
		public BaseNcJointProperties(BaseNcJointProperties source, 
		                             NcNode ncNode) : base(source) 
		{
			ncValuesFromTo(this, source, false);
			
			// The passed node is attached as a client of a fresh tree's root, and mNode holds the
			// value returned by AddClient.
			NcTree tree = new NcTree();
			mNode = tree.Root.AddClient(ncNode);
		}


		#region Serializing
		protected BaseNcJointProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Reads back the node stored under the same "ncNode" key that GetObjectData writes.
			// The base class restores its own fields first.
			mNode = (NcNode)info.GetValue("ncNode", typeof(NcNode));
		}
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData(info, context);
			info.AddValue("ncNode", mNode);
		}
		#endregion


		#region storing values
		/// <summary>
		/// dest gets the Clone of the source node only when writeValues is true and the source has
		/// a node. Otherwise dest keeps its current node.
		/// </summary>
		private static void ncValuesFromTo(BaseNcJointProperties dest, 
		                                   BaseNcJointProperties source, 
		                                   bool writeValues)
		{
			if (writeValues)
			{
				
				if (source.mNode != null)
					dest.mNode = source.mNode.Clone() as NcNode;
			}
		}
		
		private static void ncValuesFromTo(BaseNcJointProperties dest, 
		                                   BaseNcJointProperties source)
		{
			ncValuesFromTo(dest, source, true);
		}
		
		/// <summary>
		/// Rejects null and non-BaseNcJointProperties targets and returns at once when asked to
		/// copy onto itself. It then copies base values, followed by a clone of this node.
		/// </summary>
		public override void CopyValuesTo(CyDialogData destination)
		{
			if (Object.ReferenceEquals(destination, null))
				throw new BaseArgumentNullException("destination");
			if (Object.ReferenceEquals(destination, this))
				return;
			
			BaseNcJointProperties f = destination as BaseNcJointProperties;
			if (f == null )
				throw new BaseArgumentException("Parameter has not type 'BaseNcJointProperties'.", "destination");

			base.CopyValuesTo(destination);
			
			ncValuesFromTo(f, this);
		}

		/// <summary>
		/// Counterpart of CopyValuesTo, with the same null, self and type checks. Base values are
		/// copied first, then the source node's clone into this object.
		/// </summary>
		public override void CopyValuesFrom(CyDialogData source)
		{
			if (Object.ReferenceEquals(source, null))
				throw new BaseArgumentNullException("source");
			if (Object.ReferenceEquals(source, this))
				return;
			
			BaseNcJointProperties f = source as BaseNcJointProperties;
			if (f == null )
				throw new BaseArgumentException("Parameter has not type 'BaseNcJointProperties'.", "source");
			
			base.CopyValuesFrom(f);
			
			ncValuesFromTo(this, f);
		}
		#endregion
		
		#region defaults
		#region ICyDialogDefaultsProvider Member
		/// <summary>
		/// Returns false only when no category is supplied, and in that case the node is left
		/// unchanged.
		/// </summary>
		public override bool ReadDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			base.ReadDefaults(eventArgs);
			
			CyConfigCategory category = eventArgs.ConfigCategory;
			bool result = true;
			if (category != null)
			{
				CyConfigOption option = category.Options["Width"];
				// A missing or null option falls back to a fixed value: Width 0.1, Height 0.2,
				// Name empty. A present value is unboxed as double, so it must have been stored as
				// a double, as WriteDefaults does.
				if (option!=null && option.Value!=null)
					mNode.SetParaDouble("WY", (double)option.Value);
				else
					mNode.SetParaDouble("WY", 0.1);
				
				option = category.Options["Height"];
				if (option!=null && option.Value!=null)
					mNode.SetParaDouble("HZ", (double)option.Value);
				else
					mNode.SetParaDouble("HZ", 0.2);

				option = category.Options["Name"];
				if (option!=null && option.Value!=null)
					mNode.Name = (string)option.Value;
				else
					mNode.Name = String.Empty;
			}
			else
				result = false;
			
			return result;
		}

		public override bool WriteDefaults( CyDialogDefaultsEventArgs eventArgs )
		{
			base.WriteDefaults(eventArgs);
			
			// Returns false when no category is supplied. The base call stores the first material
			// before these node values are written.
			bool result = true;

			CyConfigCategory category = eventArgs.ConfigCategory;
			if( category != null )
			{
				// An option is written whether it is new or already holds a value.
				CyConfigOption option = category.Options["Width", true];
				if (option!=null)
					option.Value = mNode.GetParaDouble("WY");
				
				option = category.Options["Height", true];
				if (option!=null)
					option.Value = mNode.GetParaDouble("HZ");

				option = category.Options["Name", true];
				if (option!=null)
					option.Value = mNode.Name;
			}
			else
				result = false;
			
			return result;

		}
		#endregion
		#endregion

		
		#region properties
		/// <summary>
		/// Read-only view of the inherited subType.
		/// </summary>
		public int Typ
		{
			get
			{
				return subType;
			}
		}
		public NcNode Bough
		{
			set
			{
				mNode = value;
			}
			get
			{
				return mNode;
			}
		}
		/// <summary>
		/// Length, Width and Height map to the node parameters LX, WY and HZ. Any exception, such
		/// as from a null node, is logged with its stack trace; the setter then drops the value and
		/// the getter returns 0.0.
		/// </summary>
		public double Length
		{
			set
			{
				try
				{
					mNode.SetParaDouble("LX", value);
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
				}
			}
			get
			{
				try
				{
					return mNode.GetParaDouble("LX");
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
					return 0.0;
				}
			}
		}
		public double Width
		{
			set
			{
				try
				{
					mNode.SetParaDouble("WY", value);
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
				}
			}
			get
			{
				try
				{
					return mNode.GetParaDouble("WY");
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
					return 0.0;
				}

			}
		}

		public double Height
		{
			set
			{
				try
				{
					mNode.SetParaDouble("HZ", value);
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
				}
			}
			get
			{
				try
				{
					return mNode.GetParaDouble("HZ");
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
					return 0.0;
				}
			}
		}
		/// <summary>
		/// As with the sizes, a failure is logged and the getter falls back to an empty string.
		/// </summary>
		public string Name
		{
			set
			{
				try
				{
					mNode.Name = value;
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
				}
			}
			get
			{
				try
				{
					return mNode.Name;
				}
				catch(Exception ex)
				{
					Logging.Log(this, ex.StackTrace, LoggingType.Error);
					return String.Empty;
				}
			}
		}
		#endregion
		
		#region structure comments
		/// <summary>
		/// The comment and its useInList flag are stored together as the node attribute
		/// "WoodListComment". Failures are only logged.
		/// </summary>
		public void SetComment(string value, bool useInList)
		{
			try
			{
				mNode.Attributes.SetValue("WoodListComment", value, useInList);
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
			}
		}
		/// <summary>
		/// Returns the result of the attribute lookup. If an exception is thrown, it is logged and
		/// true is returned.
		/// </summary>
		public bool GetComment(ref string comment, ref bool useInList)
		{
			try
			{
				return mNode.Attributes.GetValue("WoodListComment", ref comment,
				                                 ref useInList);
			}
			catch(Exception ex)
			{
				Logging.Log(this, ex.StackTrace, LoggingType.Error);
				return true;
			}
		}
		#endregion
	}
}
