/*
 * Holds the settings of a valley board beam element. Height and width are set when the object is
 * built. The two values CutAlong and EditionHeight are not kept in fields but as named attributes
 * on the base node. CopyValuesTo and CopyValuesFrom check the argument's type, then let the base
 * class copy before the local copy step. Clone goes through the copy constructor, which runs that
 * same path. ReadDefaults and WriteDefaults move the two attribute values to and from a
 * configuration category, using the same keys the properties use, and dialog page requests only
 * raise the base events.
 */
namespace FenviVan.MelvaTix.Elements.Beams
{
    using Brivelin.CyGUI.Base;
    using Brivelin.PrilaZo;
    using Brivelin.PrilaZo.Configuration;
    using Brivelin.CyNcStruct;
    using Brivelin.CyMath;
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class BeamValleyBoardProperties : AECNcNodeElementProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        /// <summary>
        /// Starts from a height of 0.3 and a width of about 0.06, and passes 0 as the second base
        /// argument.
        /// </summary>
        public BeamValleyBoardProperties(Type baseObjectType, bool createDefaultMaterials) : base(baseObjectType, 0, createDefaultMaterials)
        {
            this.Height = 0.3;
            this.Width = 0.059999999999999998;
        }

        /// <summary>
        /// The base copy runs first, then CopyValuesFrom copies the values again, so the new object
        /// gets both the base values and this class's own step.
        /// </summary>
        public BeamValleyBoardProperties(BeamValleyBoardProperties source) : base(source)
        {
            this.CopyValuesFrom(source);
        }

        /// <summary>
        /// Unlike the other copy constructor, this one does not call CopyValuesFrom, so only what
        /// the base constructor takes from source and the node is carried over.
        /// </summary>
        public BeamValleyBoardProperties(BeamValleyBoardProperties source, NcNode ncNode) : base(source, ncNode)
        {
        }

        /// <summary>
        /// Reads nothing beyond the base data, matching GetObjectData, which writes nothing of its
        /// own.
        /// </summary>
        protected BeamValleyBoardProperties(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Goes through the copy constructor, so a clone gets the same base copy followed by
        /// CopyValuesFrom.
        /// </summary>
        public override object Clone()
        {
            return new BeamValleyBoardProperties(this);
        }

        private static void CopyFields(BeamValleyBoardProperties destination, BeamValleyBoardProperties source, bool copyAll)
        {
        }

        private static void CopyFields(BeamValleyBoardProperties destination, BeamValleyBoardProperties source)
        {
            CopyFields(destination, source, true);
        }

        /// <summary>
        /// Checks run in a fixed order. A null argument throws, and copying onto itself returns
        /// with no change. A destination of any other type throws before anything is copied. Only
        /// after these checks are the base values copied, and then this class's step.
        /// </summary>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (object.ReferenceEquals(destination, null))
            {
                throw new BaseArgumentNullException("destination");
            }
            if (!object.ReferenceEquals(destination, this))
            {
                BeamValleyBoardProperties target = destination as BeamValleyBoardProperties;
                if (target == null)
                {
                    throw new BaseArgumentException("Parameter has not type 'BeamValleyBoardProperties'.", "destination");
                }
                base.CopyValuesTo(destination);
                CopyFields(target, this);
            }
        }

        /// <summary>
        /// Mirrors CopyValuesTo with the roles swapped: null throws, the same instance is a no-op,
        /// and a wrong type throws before the base copy starts.
        /// </summary>
        public override void CopyValuesFrom(CyDialogData source)
        {
            if (object.ReferenceEquals(source, null))
            {
                throw new BaseArgumentNullException("source");
            }
            if (!object.ReferenceEquals(source, this))
            {
                BeamValleyBoardProperties sourceProperties = source as BeamValleyBoardProperties;
                if (sourceProperties == null)
                {
                    throw new BaseArgumentException("Parameter has not type 'BeamValleyBoardProperties'.", "source");
                }
                base.CopyValuesFrom(source);
                CopyFields(this, sourceProperties);
            }
        }

        /// <summary>
        /// Sets CutAlong and EditionHeight from the category and falls back to false and 0.0 when
        /// an option is missing or holds another type. For example, an EditionHeight stored as an
        /// int is not converted and gives 0.0. Returns false when the category is null, which
        /// leaves both values untouched, or when an exception is logged.
        /// </summary>
        public override bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                base.ReadDefaults(eventArgs);
                CyConfigCategory configCategory = eventArgs.ConfigCategory;
                bool result = true;
                if (configCategory != null)
                {
                    // The plain indexer is used here, unlike WriteDefaults, so reading does not
                    // ask for a missing option to be created.
                    CyConfigOption option = configCategory.Options["CutAlong"];
                    if ((option != null) && (option.Value != null) && (option.Value is bool))
                    {
                        this.CutAlong = (bool) option.Value;
                    }
                    else
                    {
                        this.CutAlong = false;
                    }
                    option = configCategory.Options["EditionHeight"];
                    if ((option != null) && (option.Value != null) && (option.Value is double))
                    {
                        this.EditionHeight = (double) option.Value;
                    }
                    else
                    {
                        this.EditionHeight = 0.0;
                    }
                }
                else
                {
                    result = false;
                }
                return result;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Options are asked for with the flag set to true, so a missing option is created and
        /// written. Returns false with no category or after a logged exception.
        /// </summary>
        public override bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            try
            {
                base.WriteDefaults(eventArgs);
                bool result = true;
                CyConfigCategory configCategory = eventArgs.ConfigCategory;
                if (configCategory != null)
                {
                    CyConfigOption option = configCategory.Options["CutAlong", true];
                    if (option != null)
                    {
                        option.Value = this.CutAlong;
                    }
                    option = configCategory.Options["EditionHeight", true];
                    if (option != null)
                    {
                        option.Value = this.EditionHeight;
                    }
                }
                else
                {
                    result = false;
                }
                return result;
            }
            catch (Exception exception)
            {
                Logging.Log(this, exception.StackTrace, LoggingType.Error);
                return false;
            }
        }

        /// <summary>
        /// Adds no pages of its own. It wraps the arguments once and raises the base adding and
        /// added events with that same object, then returns true.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            AddDialogPagesEventArgs e = new AddDialogPagesEventArgs(args);
            base.FireAddingDialogPages(e);
            base.FireAddedDialogPages(e);
            return true;
        }

        /// <summary>
        /// Reports that no cross-section data is available: the result is false, refPoint is -1 and
        /// the matrix is null, so callers must check the result before using either out value.
        /// </summary>
        public override bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix)
        {
            refPoint = -1;
            localAxisMatrix = null;
            return false;
        }

        /// <summary>
        /// Backed by the node attribute named CutAlong, the same key the config option uses. Reads
        /// as false when the attribute is absent or reading throws, so a stored false looks the
        /// same as a missing value. A failing write is only logged.
        /// </summary>
        public bool CutAlong
        {
            get
            {
                try
                {
                    bool cutAlong = false;
                    if (base.mNode.Attributes.GetValue("CutAlong", ref cutAlong))
                    {
                        return cutAlong;
                    }
                    return false;
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                    return false;
                }
            }
            set
            {
                try
                {
                    base.mNode.Attributes.SetValue("CutAlong", value, false);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                }
            }
        }

        /// <summary>
        /// Backed by the node attribute named EditionHeight. Reads as 0.0 when the attribute is
        /// absent or reading throws, and a failing write is only logged, so the caller is not told.
        /// </summary>
        public double EditionHeight
        {
            get
            {
                try
                {
                    double height = 0.0;
                    if (base.mNode.Attributes.GetValue("EditionHeight", ref height))
                    {
                        return height;
                    }
                    return 0.0;
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                    return 0.0;
                }
            }
            set
            {
                try
                {
                    base.mNode.Attributes.SetValue("EditionHeight", value, false);
                }
                catch (Exception exception)
                {
                    Logging.Log(this, exception.StackTrace, LoggingType.Error);
                }
            }
        }
    }
}
