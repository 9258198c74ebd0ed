using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.IO;
using Brivelin.PrilaZo.Serialization;
using System.Security.Policy;
using Brivelin.CyCore.Collections;
using System.Xml.Serialization;
using Util = Brivelin.PrilaZo.Serialization.Util;


namespace Brivelin.CyCore
{
	/// <summary>
	/// Base class for all BaseObject properties
    /// These objects usually define the default values of individual BaseObjects
    /// </summary>
	public abstract class BaseProperties : CyDialogData
	{
		// Members
		private bool disposed;

		protected string objectName = string.Empty;
		protected Type type;
		protected int subType;

		// Constructors

		public BaseProperties(Type baseObjectType, int subType)
		{
			type = baseObjectType;
			this.subType = subType;
		}

		public BaseProperties(BaseProperties source) : base(source)
		{
            type = source.type;
            subType = source.subType;            
			objectName = source.objectName;
		}

		protected BaseProperties(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			string instype = (string)info.GetValue("Type", typeof(string));
			type = Type.GetType(instype);
			subType = (int) info.GetValue("SubType", typeof(int));
			objectName = (string) info.GetValue("ObjectName", typeof(string));            
		}

		#region Properties
		
		// Disposal
        protected override void Dispose (bool disposing)
        {
			try
			{
				if (!this.disposed)
				{
				}
				this.disposed = true;
			}
			finally
			{
				base.Dispose (disposing);
			}

        }


		#region Members
		
		[Browsable(false)]
		public Type BaseObjectType
		{
			get { return type; }
		}

		[Browsable(false)]
		public int BaseObjectSubType
		{
			get { return subType; }
		}
		
		

		#endregion Members

		public virtual string ObjectName
		{
			get { return objectName; }
			set
			{
				if (value != null)
					objectName = value;
			}
		}

		public virtual string UniqueTypeDescription
		{
			get { return string.Format("{0}{1}{2}{1}{3}", type.FullName, CyConfig.DefaultTypeSubTypeSeparator, subType, this.GetType().FullName); }
		}
		#endregion Properties

		public virtual void OnReconstructReferences()
		{						
		}
		
		/// <summary>
		/// This EventHandler should be overwritten by derived classes that require a call after restoring from a file in order to
		/// reconstruct relationships.
		/// </summary>
		public virtual void OnDeserializationFinished()
		{			
		}

        /// <summary>
        /// Creates an instance of FileChunk that saves the properties data. 
        /// </summary>
        /// <returns></returns>
        public FileChunk CreateFileChunk()
        {
            FileChunk theChunk = null;
            try
            {
                theChunk = new FileChunk(BrivelinChunkIDs.CYG_CHUNK_ID_BASEPROPS);
                BinaryWriter bw = theChunk.OpenWrite();
                MemoryStream ms = new MemoryStream();

                Util.DefaultFormatter.Serialize(ms, this);
                bw.Write((int) ms.Length);
                bw.Write(ms.GetBuffer(), 0, (int) ms.Length);
                ms.Close();
                theChunk.Close();

                return theChunk;
            }
            catch (Exception e)
            {
                Logging.Log(this, e);
                if (theChunk != null)
                {
                    theChunk.Close();
                    theChunk.Dispose();
                }
                return null;
            }
        }




        /// <summary>
        /// This event is fired prior OnDefaultOk
        /// </summary>
        private static AddDialogPagesEventHandler addingDialogPages = null; 

        /// <summary>
        /// This event is fired prior OnDefaultOk and after AddingDialogPages
        /// </summary>
        private static AddDialogPagesEventHandler addedDialogPages = null;

        /// <summary>
        /// This event is fired prior OnDefaultOk by calling OnAddingDialogPages
        /// </summary>
        public static event AddDialogPagesEventHandler AddingDialogPages
		{
			add
			{
                addingDialogPages += value;
			}
			remove
			{
				addingDialogPages -= value;
			}
		}

        /// <summary>
        /// This event is fired after AddingDialogPages and prior OnDefaultOk by calling OnAddedDialogPages
        /// </summary>
        public static event AddDialogPagesEventHandler AddedDialogPages
        {
            add
            {
                addedDialogPages += value;
            }
            remove
            {
                addedDialogPages -= value;
            }

        }

        protected void FireAddingDialogPages(AddDialogPagesEventArgs e)
        {
            if (addingDialogPages != null)
                addingDialogPages(this, e);
        }

        protected void FireAddedDialogPages(AddDialogPagesEventArgs e)
        {
            if (addedDialogPages != null)
                addedDialogPages(this, e);
        }

        /// <summary>
        /// Override from CyDialogData base class; stores type, subtype and object name.
        /// </summary>
        /// <param name="info">Serialization information context data</param>
        /// <param name="context">Serialization streaming context</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Type", Util.GetSmartTypeDescription(type));
			info.AddValue("SubType", subType);
			info.AddValue("ObjectName", objectName);
		}

		#region CyDialogData overrides

        /// <summary>
        /// Override from CyDialogData base class; invokes owner object type name retrieval to display dialog title for properties edit dialog.  
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                    string objectName;
                    BaseObject ownerBaseObject = Parent as BaseObject;
                    if (ownerBaseObject != null)
                        objectName = ownerBaseObject.GetTypeName(TypeNameCase.LocalizedMediumCapitalized);
                    else
                        objectName = Application.GetRegisteredBaseObjectName(type);
                return objectName == null ? base.DialogTitle : string.Format(ResourceHelper.GetString("strBasePropertiesDialogTitle"), objectName);
            }
        }

        /// <summary>
        /// Override from CyDialogData base class; applies properties to all objects known to be parent as well as to all unreferenced (maintained in central storage) properties set objects.
        /// </summary>
        /// <param name="eventArgs">Dialog defaults setting event information container</param>
        protected override void OnWrittenDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            base.OnWrittenDefaults(eventArgs);
            BasePropertiesCollList globalPropsSet = Application.BaseProps.FindBasePropertiesList(type, subType);
            if (globalPropsSet == null)
                return;

            BaseProperties globalProps = globalPropsSet.GetTypedObject(this.GetType());

            if(globalProps != null)
                globalProps.CopyValuesFrom(this);
        }

        /// <summary>
        /// Override from CyDialogData base class; initiates displaying of properties dialog via central dialog system.
        /// </summary>
        /// <returns>CyDialog result code indicating value confirmation depending on user dialog answer</returns>
        public override DialogResult ShowDialog()
        {
            return base.ShowDialog(Application.MDIWindow, DialogCreateFlags.UpdateCurrentValues |
                                                   DialogCreateFlags.AutoTrackPrefixes |
                                                   DialogCreateFlags.IsModal |
                                                   DialogCreateFlags.ExtendStandardPages |
                                                   DialogCreateFlags.AddHelpPage);            
        }

        public override string GetCategoryName(CyConfigCategoryType categoryType)
        {            
            return GlobalConfig.GetCategoryName(categoryType, type, subType, this);
        }

		#endregion //CyDialogData overrides

        public static BaseProperties ReadBasePropertiesChunk(FileChunk theChunk)
        {
            try
            {   
                BinaryReader br = theChunk.OpenRead();
                int propsLength = br.ReadInt32();
                MemoryStream ms = new MemoryStream(br.ReadBytes(propsLength));
                BaseProperties theProps = 
                    (BaseProperties)Util.DefaultFormatter.Deserialize(ms);
                ms.Close();
                theChunk.Close();
                return theProps;
            }
            catch (Exception e)
            {
                Logging.Log(null, e);
                return null;
            }
            finally
            {
                theChunk.Close();
            }
        }
    }
}
