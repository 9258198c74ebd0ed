/*
 * Holds a single setting, the parallel distance, for the wall distance dialog, and carries it
 * through copying, cloning, serialization and stored configuration defaults. The serialization
 * constructor reads back the "ParallelDistance" entry that GetObjectData writes, so both keys must
 * stay the same. ReadDefaults loads the value from the dialog's configuration category and falls
 * back to 1. WriteDefaults stores the value and persists the configuration.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
    /// <summary>
    /// ToolData for the wall tools
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "T"), System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface"), Serializable]
    public class WallToolData : CyDialogData, ICyDialogDefaultsProvider
    {
        #region private variables
        /// <summary>
        /// Starts at 1, the same value ReadDefaults falls back to when no stored value or no
        /// category is available.
        /// </summary>
        double parallelDistance = 1;
        #endregion

        #region Konstruktoren

        public WallToolData()
            : base() { }

        public WallToolData(WallToolData source)
            : base(source)
        {
            CopyValuesFrom(source);
        }

        public WallToolData(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // SerializationInfo.GetValue throws when the key is missing, so data written without
            // this entry cannot be deserialized.
            parallelDistance = (double)info.GetValue("ParallelDistance", typeof(double));
        }

        #endregion

        #region Public functions

        public double ParallelDistance
        {
            get { return parallelDistance; }
            set { parallelDistance = value; }
        }

        public override System.Type DialogType
        {
            get { return typeof(WallDistanceDialog); }
        }

        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strWallToolParallel"); }
        }

        #endregion

        #region Operators and overlays

        /// <summary>
        /// Copies the values of this object to an other ToolData-object.
        /// </summary>
        /// <param name="destination">The object that takes the values of this object.</param>
        public override void CopyValuesTo(CyDialogData destination)
        {
            if (destination == null)
            {
                throw new BaseArgumentNullException("destination");
            }

            // Copying onto itself has nothing to change, so it returns before the type check.
            if (object.ReferenceEquals(destination, this))
            {
                return;
            }

            WallToolData dest = destination as WallToolData;
            if (dest == null)
            {
                // A destination of any other CyDialogData type is rejected rather than partly
                // filled.
                throw new BaseInvalidOperationException("Copy values to object with wrong type.");
            }

            dest.parallelDistance = parallelDistance;
        }

        #endregion

        #region ICyDialogDefaultsProvider Members

        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                Brivelin.PrilaZo.Configuration.CyConfigOption fillConfigOption = category.Options["ParallelDistance"];
                if (fillConfigOption != null && fillConfigOption.Value != null)
                {
                    // The stored value is unboxed directly to double, so a value boxed as another
                    // type, such as an int, throws InvalidCastException.
                    this.parallelDistance = (double)fillConfigOption.Value;
                }
                else
                {
                    this.parallelDistance = 1;
                }
                // Returns true whenever a category exists, even if the fallback of 1 was used.
                return true;
            }
            else
            {
                this.parallelDistance = 1;
                // False reports that no category was available, but the distance is still reset to
                // 1.
                return false;
            }
        }

        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                Brivelin.PrilaZo.Configuration.CyConfigOption option = category.Options["ParallelDistance", true];
                if (option != null)
                {
                    option.Value = this.parallelDistance;
                }
                // The persist result becomes the return value; when the option is null, nothing is
                // set but the configuration is still persisted.
                return category.Configuration.PersistChanges();
            }
            else
            {
                return false;
            }
        }

        #endregion

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("ParallelDistance", parallelDistance);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the new object gets the base data and
            // the parallel distance.
            return new WallToolData(this);
        }
    }
}
