/*
 * Serializable dialog data holding its own clone of a frame element and a subtype: 0 for a
 * mullion, 1 for a transom and 2 for anything else, which ElementTypeName labels as an extension.
 * It adds one ElementPropertiesPage bound to itself and copies its element into another
 * ElementProperties' element on CopyValuesTo. It serializes the element together with a
 * description of its type, so the deserialization constructor can read it back as that type.
 */
using System;
using System.Runtime.Serialization;

using Brivelin.CyAEC.Elements.OpeningConstruction;
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.PrilaZo.Serialization;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    [Serializable]
    public class ElementProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        private readonly ElementBase element;

        /// <summary>
        /// The subtype comes from the argument's runtime type before cloning; for example, an
        /// ElementFrameTransom gives 1.
        /// </summary>
        public ElementProperties(ElementBase element) 
            : base(typeof(ElementObject), TypeToSubType(element))
        {
            this.element = (ElementBase)element.Clone();
        }

        /// <summary>
        /// Makes a new mullion for 0 or a new transom for 1 on the construction's frame; every
        /// other subtype, including 2, throws, so extensions can't be created this way.
        /// </summary>
        internal ElementProperties(Construction construction, int subType)
            : base(typeof(ElementObject), subType)
        {
            switch (subType)
            {
                case 0:
                    // Element mullion.
                    this.element = new ElementFrameMullion(construction.Frame);
                    break;
                case 1:
                    // Element transom.
                    this.element = new ElementFrameTransom(construction.Frame);
                    break;
                default:
                    throw new BaseArgumentOutOfRangeException("subType");    
            }
        }

        public ElementProperties(ElementProperties source) 
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'ElementProperties' object using a null reference.");
            }

            this.element = (ElementBase)source.element.Clone();
        }

        /// <summary>
        /// Resolves the type description written by GetObjectData and reads the element as that
        /// type. Any failure, such as a name that Type.GetType cannot resolve, is logged and leaves
        /// element null, so Element can be null after deserialization.
        /// </summary>
        protected ElementProperties(SerializationInfo info, StreamingContext context) 
            : base(info, context)
        {
            string elementType = info.GetString("elementType");
            try
            {
                var type = System.Type.GetType(elementType);
                this.element = (ElementBase) info.GetValue("element", type);
            }
            catch (Exception ex)
            {
                Logging.Log(this, "Deserialization constructor.", ex, LoggingType.Error);
                this.element = null;
            }
        }

        public ElementBase Element
        {
            get { return this.element; }
        }

        /// <summary>
        /// Uses the stored subtype, not the element's current type; every value other than 0 and 1
        /// is named as an extension.
        /// </summary>
        public string ElementTypeName
        {
            get
            {
                if (base.subType == 0)
                {
                    return ResourceHelper.GetString("strElementFrameMullion");
                }
                else if (base.subType == 1)
                {
                    return ResourceHelper.GetString("strElementFrameTransom");
                }
                else
                {
                    return ResourceHelper.GetString("strElementFrameExtension");
                }
            }
        }

        /// <summary>
        /// Copies into the destination's own element; copying onto itself does nothing, and another
        /// dialog data type throws.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (Object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }

            if (Object.ReferenceEquals(destination, this))
            {
                // Destination already references common objects.
                return;
            }

            // Convert generic dialog data to more specific type.
            ElementProperties data = destination as ElementProperties;
            if (data == null)
            {
                // While the object is technically not 'null' it is still invalid in this context.
                throw new BaseArgumentException("Parameter 'destination' is not of type 'ElementProperties'!");
            }

            this.element.CopyValuesTo(data.element);
        }

        /// <summary>
        /// The single page goes under the parent node when there is one, otherwise at the
        /// container's top level; returns false only for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Common page.
            ElementPropertiesPage page = new ElementPropertiesPage();
            page.ListImage = ResourceHelper.LoadBitmap("imgElement32");
            page.TreeImage = ResourceHelper.LoadBitmap("imgElement16");
            page.SetDataReference(this);

            // Add pages to the object hierarchy.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page);
            }

            return true;
        }

        /// <summary>
        /// Only checks that a category exists; no element values are read from it.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes no options of its own; it only persists the configuration and returns that
        /// result.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Access the configuration category of the calling object.
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            return category.Configuration.PersistChanges();
        }

        public override object Clone()
        {
            return new ElementProperties(this);
        }

        /// <summary>
        /// The keys and their order match the deserialization constructor, which needs the type
        /// description before it can read the element.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Reuse existing implementation to store common values.
            base.GetObjectData(info, context);

            info.AddValue("elementType", Util.GetSmartTypeDescription(this.element.GetType()));
            info.AddValue("element", this.element);
        }

        /// <summary>
        /// Anything that is neither a mullion nor a transom maps to 2.
        /// </summary>
        private static int TypeToSubType(ElementBase element)
        {
            if (element is ElementFrameMullion)
            {
                return 0;
            }
            else if (element is ElementFrameTransom)
            {
                return 1;
            }

            // Extension.
            return 2;
        }
    }
}
