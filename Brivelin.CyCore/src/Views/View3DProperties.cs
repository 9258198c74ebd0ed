/*
 * Holds the settings of a 3D view, which here amount to the object name, and connects them to a
 * property dialog page and to stored configuration defaults. Copying, reading and writing defaults
 * all touch only objectName. Cloning goes through the copy constructor.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Views
{
    [Serializable]
    public class View3DProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        public View3DProperties() : base(typeof(BView3D), 0)
        {
        }

        /// <summary>
        /// After the base copy, the inherited CopyValuesFrom fills this object from the source.
        /// </summary>
        public View3DProperties(View3DProperties source) : base(source)
        {
            this.CopyValuesFrom(source);
        }

        protected View3DProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Null throws, a self-copy does nothing, and a destination that is not a View3DProperties
        /// throws. Otherwise only the object name is transferred.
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
            View3DProperties view3DProps = destination as View3DProperties;
            if (view3DProps == null)
            {
                throw new BaseArgumentException("Parameter has not type 'View3DProperties'.", "destination");
            }
            view3DProps.objectName = this.objectName;
        }

        /// <summary>
        /// Adds one page bound to this instance, nested under the parent node when one is given,
        /// otherwise at the container's top level. It returns false only for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }
            View3DPropertiesPage view3DPropertiesPage = new View3DPropertiesPage();
            view3DPropertiesPage.SetDataReference(this);
            view3DPropertiesPage.ListImage = ResourceHelper.LoadBitmap("imgViewProperties32");
            view3DPropertiesPage.TreeImage = ResourceHelper.LoadBitmap("imgViewProperties16");
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(view3DPropertiesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(view3DPropertiesPage);
            }
            return true;
        }

        /// <summary>
        /// A missing Name option or a null value resets the name to empty; otherwise the value is
        /// cast to string. A missing category returns false and leaves the name unchanged.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            CyConfigOption cyConfigOption = configCategory.Options["Name"];
            if (cyConfigOption != null && cyConfigOption.Value != null)
            {
                this.objectName = (string)cyConfigOption.Value;
            }
            else
            {
                this.objectName = string.Empty;
            }
            return true;
        }

        /// <summary>
        /// Writes the name into the Name option and returns the result of persisting the
        /// configuration. A missing category returns false with nothing written.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory configCategory = eventArgs.ConfigCategory;
            if (configCategory == null)
            {
                return false;
            }
            CyConfigOption cyConfigOption = configCategory.Options["Name", true];
            if (cyConfigOption != null)
            {
                cyConfigOption.Value = this.objectName;
            }
            return configCategory.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            return new View3DProperties(this);
        }
    }
}
