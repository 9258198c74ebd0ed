/*
 * Stores two on/off settings for child texts, automatic placement and automatic text, both on by
 * default, and moves them between the object, a dialog page, configuration defaults and
 * serialization. Property setters raise a change event only when the value really changes, whereas
 * copying, reading defaults and deserialization write the fields directly and raise no events.
 * AddDialogPages binds a ChildTextPropertiesPage to this object, and that page reads and writes
 * the two properties.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Serialization;

using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Text
{
    [
    Serializable()
    ]
    public class ChildTextProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        private bool
            autoPlace;
        private bool
            autoText;

        public ChildTextProperties(Type baseObjectType, int subType)
            : base(baseObjectType, subType)
        {
            autoPlace = true;
            autoText = true;
        }

        public ChildTextProperties(ChildTextProperties source)
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'ChildTextProperties' object using a null reference.");
            }

            // With a ChildTextProperties argument, overload resolution picks the private typed
            // CopyValuesTo, so the copy raises no change events.
            source.CopyValuesTo(this);
        }

        // deserialization
        protected ChildTextProperties(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // These key names must match those written in GetObjectData.
            autoPlace = (bool)info.GetValue("AutoPlace", typeof(Boolean));
            autoText = (bool)info.GetValue("AutoText", typeof(Boolean));
        }

        #region Events
        
        public event EventHandler   AutoPlaceChanged;
        public event EventHandler   AutoTextChanged;
        
        /// <summary>
        /// Checking for null first avoids invoking an event that has no subscribers.
        /// </summary>
        private void InvokeAutoPlaceChanged()
        {
            if (AutoPlaceChanged != null)
            {
                AutoPlaceChanged.Invoke(this, EventArgs.Empty);
            }
        }

        private void InvokeAutoTextChanged()
        {
            if (AutoTextChanged != null)
            {
                AutoTextChanged.Invoke(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Properties

        public bool         AutoPlace
        {
            get { return this.autoPlace; }
            set
            {
                // Assigning the current value again does nothing and fires no AutoPlaceChanged.
                if (autoPlace != value)
                {
                    autoPlace = value;
                    InvokeAutoPlaceChanged();
                }
            }
        }
        
        public bool         AutoText
        {
            get { return this.autoText; }
            set
            {
                if (autoText != value)
                {
                    autoText = value;
                    InvokeAutoTextChanged();
                }
            }
        }

        #endregion

        /// <summary>
        /// Copying onto itself returns at once; a null destination or one of another type throws,
        /// and otherwise the private overload copies both flags.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                return;
            }

            ChildTextProperties
                cs = destination as ChildTextProperties;
            if (cs == null)
            {
                throw new BaseArgumentException("Parameter 'destination' is not of type 'ChildTextProperties'!");
            }

            CopyValuesTo(cs);
        }

        #region ICyDialogPageProvider Members

        /// <summary>
        /// Returns false for null args; otherwise the new page is bound to this object and added
        /// under the parent page node if one is given, else at the top of the page container.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            ChildTextPropertiesPage
                childTextPropertiesPage = new ChildTextPropertiesPage();
            childTextPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgChildText32");
            childTextPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgChildText16");
            childTextPropertiesPage.SetDataReference(this);

            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(childTextPropertiesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(childTextPropertiesPage);
            }
            return true;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        /// <summary>
        /// Each flag is taken only if its option exists and holds a value, so missing entries keep
        /// the current setting, while a value that is not a bool makes the unboxing cast throw.
        /// Returns false when the event carries no category.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory
                category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            CyConfigOption
                option;

            option = category.Options["AutoPlace"];
            if ((option != null) && (option.Value != null))
            {
                this.autoPlace = (bool)option.Value;
            }

            option = category.Options["AutoText"];
            if ((option != null) && (option.Value != null))
            {
                this.autoText = (bool)option.Value;
            }
            
            return true;
        }

        /// <summary>
        /// Passes true to the option indexer, unlike ReadDefaults, then writes both flags and
        /// returns whatever PersistChanges reports.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory
                category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            CyConfigOption
                option;
            
            option = category.Options["AutoPlace", true];
            if (option != null)
            {
                option.Value = this.autoPlace;
            }

            option = category.Options["AutoText", true];
            if (option != null)
            {
                option.Value = this.autoText;
            }
            
            return category.Configuration.PersistChanges();
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Produces a separate copy through the copy constructor; event subscribers are not carried
        /// over.
        /// </summary>
        public override object Clone()
        {
            return new ChildTextProperties(this);
        }

        #endregion

        #region ISerializable Members

        // serialization
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base state is written first, then both flags under the keys the deserialization
            // constructor reads.
            base.GetObjectData(info, context);

            // The values are serialized and stored in info.
            info.AddValue("AutoPlace", this.autoPlace);
            info.AddValue("AutoText", this.autoText);
        }

        #endregion

        private void CopyValuesTo(ChildTextProperties destination)
        {
            destination.autoPlace = this.autoPlace;
            destination.autoText = this.autoText;
        }

    }

}
