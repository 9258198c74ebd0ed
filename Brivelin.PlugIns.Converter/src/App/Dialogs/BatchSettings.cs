/*
 * Holds the options of a conversion job (placement, height, scale, material adjustments, a Z
 * rotation, a document name and six company and product strings) and moves them between three
 * places. ReadDefaults and WriteDefaults move them to and from a configuration category, keyed by
 * fixed option names. CopyValuesTo copies them into another instance, and Clone and the copy
 * constructor are built on it. AddDialogPages hands this instance to a converter page as its data.
 * String fields start empty and their setters skip null, so no string field is null.
 */
namespace App.Dialogs
{
    using App.Dialogs;
    using Brivelin.PrilaZo.Configuration;
    using System;

    /// <summary>
    /// Apart from the null guards on strings, the properties check nothing. A field added here must
    /// also be handled in CopyValuesTo, ReadDefaults and WriteDefaults, or Clone and the stored
    /// defaults will leave it out.
    /// </summary>
    internal class BatchSettings : Brivelin.CyGUI.Base.CyDialogData, Brivelin.CyGUI.Base.ICyDialogDefaultsProvider, Brivelin.CyGUI.Base.ICyDialogPageProvider
    {
        /// <summary>
        /// Written to the configuration as an int. When the stored option holds null, ReadDefaults
        /// falls back to DropMode.Bottom.
        /// </summary>
        private Brivelin.CyVisu.Public.DropMode placeHeight;
        private double height;
        private string documentName = string.Empty;
        private string product = string.Empty;
        private string company = string.Empty;
        private string companyUrl = string.Empty;
        private string shownCompanyUrl = string.Empty;
        private string productUrl = string.Empty;
        private string shownProductUrl = string.Empty;
        /// <summary>
        /// The only numeric field with an initializer, so an instance built with readDefaults false
        /// has ScaleFactor 1.0 and every other number at 0.0.
        /// </summary>
        private double scaleFactor = 1.0;
        private bool twoSidedMat;
        /// <summary>
        /// Stays 0.0 after field initialization; only the constructor that reads defaults presets
        /// it to 1.0.
        /// </summary>
        private double diffuseFactor;
        private double specularRate;
        /// <summary>
        /// Each change flag sits beside its value, and this class stores and copies the two
        /// independently; setting a flag never touches its value.
        /// </summary>
        private bool changeSpecularRate;
        private bool changeDiffuseRate;
        private bool changeDiffuseRateIfZero;
        private double diffuseRateIfZero;
        private bool weldMaterials;
        /// <summary>
        /// Unlike most settings, a missing Shininess option sets this field to 1.0 instead of
        /// leaving it unchanged and failing the read.
        /// </summary>
        private double shininess;
        private bool changeShininess;
        private bool rotateZ;
        private double rotationZ;

        /// <summary>
        /// With readDefaults false, every field keeps its initializer: empty strings, ScaleFactor
        /// 1.0, and zero or false elsewhere, including DiffuseFactor at 0.0.
        /// </summary>
        internal BatchSettings(bool readDefaults)
        {
            if (readDefaults)
            {
                Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs args1 = new Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs();
                // The category is looked up by a name derived from this instance, so defaults are
                // only read when a matching category exists; a null category makes ReadDefaults
                // return false and reads no field.
                args1.ConfigCategory = Brivelin.PrilaZo.GlobalConfig.Categories[Brivelin.PrilaZo.GlobalConfig.GetCategoryName(CyConfigCategoryType.Defaults, this)];
                // The diffuse factor starts at 1.0 before the defaults are read, so a stored
                // value replaces it and without one it changes nothing.
                this.diffuseFactor = 1.0;
                // The bool result is dropped, so a missing option simply leaves that field at its
                // earlier value and the object is still usable.
                this.ReadDefaults(args1);
            }
        }

        /// <summary>
        /// All values come from source through CopyValuesTo. A null source makes that call throw
        /// NullReferenceException.
        /// </summary>
        internal BatchSettings(BatchSettings source)
        {
            source.CopyValuesTo(this);
        }

        /// <summary>
        /// Returns a separate instance with equal values. The string instances are shared, but
        /// strings are immutable and the setters replace references, so a later change to either
        /// object does not reach the other.
        /// </summary>
        public override object Clone()
        {
            return new BatchSettings(this);
        }

        /// <summary>
        /// Throws when destination is null or is not a BatchSettings, with the parameter name
        /// destinationProps. Four values go through property setters and the rest straight into
        /// fields; the DocumentName setter's null guard never applies here, because documentName is
        /// never null.
        /// </summary>
        public override void CopyValuesTo(Brivelin.CyGUI.Base.CyDialogData destination)
        {
            BatchSettings target = destination as BatchSettings;
            if (target == null)
            {
                throw new Brivelin.PrilaZo.BaseArgumentNullException("destinationProps");
            }
            target.PlaceHeight = this.placeHeight;
            target.Height = this.height;
            target.DocumentName = this.documentName;
            target.company = this.company;
            target.product = this.product;
            target.productUrl = this.productUrl;
            target.shownProductUrl = this.shownProductUrl;
            target.companyUrl = this.companyUrl;
            target.shownCompanyUrl = this.shownCompanyUrl;
            target.ScaleFactor = this.scaleFactor;
            target.twoSidedMat = this.twoSidedMat;
            target.diffuseFactor = this.diffuseFactor;
            target.specularRate = this.specularRate;
            target.changeSpecularRate = this.changeSpecularRate;
            target.shininess = this.shininess;
            target.changeDiffuseRate = this.changeDiffuseRate;
            target.changeShininess = this.changeShininess;
            target.changeDiffuseRateIfZero = this.changeDiffuseRateIfZero;
            target.diffuseRateIfZero = this.diffuseRateIfZero;
            target.weldMaterials = this.weldMaterials;
            target.rotateZ = this.rotateZ;
            target.rotationZ = this.rotationZ;
        }

        /// <summary>
        /// Returns false for null args and adds nothing. Otherwise it adds exactly one converter
        /// page and returns true.
        /// </summary>
        public bool AddDialogPages(Brivelin.CyGUI.Base.CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }
            Brivelin.PlugIns.Converter.ObjectConvertPage page1 = new Brivelin.PlugIns.Converter.ObjectConvertPage(true);
            // The page gets this instance itself as its data reference, not a clone.
            page1.SetDataReference(this);
            page1.ListImage = Brivelin.PlugIns.Converter.ResourceHelper.LoadBitmap("imgBatchSettings");
            // The page is nested under the parent node when one is given; otherwise it goes at the
            // top level of the page container.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(page1);
            }
            else
            {
                args.PageContainer.PageNodes.Add(page1);
            }
            return true;
        }

        /// <summary>
        /// Loads each setting from the option with the name shown. A missing option leaves its
        /// field unchanged and makes the result false. An option that exists but holds null sets
        /// the fallback written beside it, for example 1.0 for ScaleFactor and DropMode.Bottom for
        /// PlaceHeight.
        /// </summary>
        public bool ReadDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
            bool allRead = true;
            Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
            // With no category, nothing is read and every field keeps its current value.
            if (category == null)
            {
                return false;
            }
            Brivelin.PrilaZo.Configuration.CyConfigOption option = category.Options["PlaceHeight"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                // The cast unboxes, so a stored value of an unrelated type, such as a string,
                // throws InvalidCastException instead of falling back.
                this.placeHeight = option.Value != null ? ((Brivelin.CyVisu.Public.DropMode)option.Value) : Brivelin.CyVisu.Public.DropMode.Bottom;
            }
            option = category.Options["Height"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                // Each (double) cast unboxes, so the value must be a boxed double; a boxed int
                // such as 2 throws InvalidCastException rather than becoming 2.0.
                this.height = (option.Value != null) ? ((double)option.Value) : 0.0;
            }
            option = category.Options["ScaleFactor"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.scaleFactor = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            option = category.Options["twoSidedMat"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.twoSidedMat = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["Url"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.companyUrl = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            // ShownUrl and ShownProductUrl are looked up with the same two-argument indexer form
            // that WriteDefaults uses, unlike the other reads here.
            option = category.Options["ShownUrl", true];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.shownCompanyUrl = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            option = category.Options["ProductUrl"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.productUrl = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            option = category.Options["ShownProductUrl", true];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.shownProductUrl = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            option = category.Options["DocumentName"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.documentName = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            // The option name is the lowercase product, and WriteDefaults uses the same spelling.
            // The names in both methods must stay identical or a stored value is never found
            // again.
            option = category.Options["product"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.product = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            option = category.Options["Company"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.company = (option.Value != null) ? ((string)option.Value) : string.Empty;
            }
            option = category.Options["DiffuseFactor"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                // A null value gives 1.0, the same value the defaults-reading constructor presets,
                // so DiffuseFactor ends up 1.0 whether the stored value is null or was never read.
                this.diffuseFactor = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            option = category.Options["ChangeDiffuseRate"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.changeDiffuseRate = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["SpecularRate"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.specularRate = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            option = category.Options["ChangeSpecularRate"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.changeSpecularRate = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["DiffuseRateIfZero"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                // DiffuseRateIfZero and SpecularRate fall back to 1.0 on null, although their
                // field initial value is 0.0.
                this.diffuseRateIfZero = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            option = category.Options["ChangeDiffuseRateIfZero"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.changeDiffuseRateIfZero = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["WeldMaterials"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.weldMaterials = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["ChangeShininess"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.changeShininess = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["Shininess"];
            if (option == null)
            {
                // A missing Shininess option sets 1.0 and, unlike the options above, keeps allRead
                // true.
                this.shininess = 1.0;
            }
            else
            {
                this.shininess = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            option = category.Options["RotateZ"];
            if (option == null)
            {
                allRead = false;
            }
            else
            {
                this.rotateZ = (option.Value != null) ? ((bool)option.Value) : false;
            }
            option = category.Options["RotationZ"];
            if (option == null)
            {
                // RotationZ also becomes 1.0 when its option is missing, and it likewise leaves
                // allRead true.
                this.rotationZ = 1.0;
            }
            else
            {
                this.rotationZ = (option.Value != null) ? ((double)option.Value) : 1.0;
            }
            // True means every option except possibly Shininess and RotationZ was found. A found
            // option whose value is null still counts as read.
            return allRead;
        }

        /// <summary>
        /// Writes each setting into its option, which the indexer creates where it is missing.
        /// Returns the result of persisting the configuration, or false when there is no
        /// category.
        /// </summary>
        public bool WriteDefaults(Brivelin.CyGUI.Base.CyDialogDefaultsEventArgs eventArgs)
        {
            bool persisted = false;
            Brivelin.PrilaZo.Configuration.CyConfigCategory category = eventArgs.ConfigCategory;
            if (category != null)
            {
                Brivelin.PrilaZo.Configuration.CyConfigOption option = category.Options["PlaceHeight", true];
                if (option != null)
                {
                    // The enum is stored as its int value, not as the enum itself.
                    option.Value = (int)this.placeHeight;
                }
                option = category.Options["Height", true];
                if (option != null)
                {
                    option.Value = this.height;
                }
                option = category.Options["ScaleFactor", true];
                if (option != null)
                {
                    option.Value = this.scaleFactor;
                }
                option = category.Options["twoSidedMat", true];
                if (option != null)
                {
                    option.Value = this.twoSidedMat;
                }
                option = category.Options["Url", true];
                if (option != null)
                {
                    option.Value = this.companyUrl;
                }
                option = category.Options["ShownUrl", true];
                if (option != null)
                {
                    option.Value = this.shownCompanyUrl;
                }
                option = category.Options["ProductUrl", true];
                if (option != null)
                {
                    option.Value = this.productUrl;
                }
                option = category.Options["ShownProductUrl", true];
                if (option != null)
                {
                    option.Value = this.shownProductUrl;
                }
                option = category.Options["DocumentName", true];
                if (option != null)
                {
                    option.Value = this.documentName;
                }
                option = category.Options["product", true];
                if (option != null)
                {
                    option.Value = this.product;
                }
                option = category.Options["Company", true];
                if (option != null)
                {
                    option.Value = this.company;
                }
                option = category.Options["DiffuseFactor", true];
                if (option != null)
                {
                    option.Value = this.diffuseFactor;
                }
                option = category.Options["ChangeDiffuseRate", true];
                if (option != null)
                {
                    option.Value = this.changeDiffuseRate;
                }
                option = category.Options["SpecularRate", true];
                if (option != null)
                {
                    option.Value = this.specularRate;
                }
                option = category.Options["ChangeSpecularRate", true];
                if (option != null)
                {
                    option.Value = this.changeSpecularRate;
                }
                option = category.Options["DiffuseRateIfZero", true];
                if (option != null)
                {
                    option.Value = this.diffuseRateIfZero;
                }
                option = category.Options["ChangeDiffuseRateIfZero", true];
                if (option != null)
                {
                    option.Value = this.changeDiffuseRateIfZero;
                }
                option = category.Options["WeldMaterials", true];
                if (option != null)
                {
                    option.Value = this.weldMaterials;
                }
                option = category.Options["ChangeShininess", true];
                if (option != null)
                {
                    option.Value = this.changeShininess;
                }
                option = category.Options["Shininess", true];
                if (option != null)
                {
                    option.Value = this.shininess;
                }
                // The order of the writes does not matter: each option is set on its own before
                // the single persist below.
                option = category.Options["RotationZ", true];
                if (option != null)
                {
                    option.Value = this.rotationZ;
                }
                option = category.Options["RotateZ", true];
                if (option != null)
                {
                    option.Value = this.rotateZ;
                }
                // Every assignment above only changes the option in memory until this one call
                // persists the whole configuration.
                persisted = category.Configuration.PersistChanges();
            }
            return persisted;
        }

        /// <summary>
        /// Internal, like Height and DocumentName, while the remaining settings are public.
        /// </summary>
        internal Brivelin.CyVisu.Public.DropMode PlaceHeight
        {
            get
            {
                return this.placeHeight;
            }
            set
            {
                this.placeHeight = value;
            }
        }

        internal double Height
        {
            get
            {
                return this.height;
            }
            set
            {
                this.height = value;
            }
        }

        internal string DocumentName
        {
            get
            {
                return this.documentName;
            }
            set
            {
                // Null is ignored and the old value kept, so documentName is never null. The other
                // string setters below keep the same guard.
                if (value != null)
                {
                    this.documentName = value;
                }
            }
        }

        public string ProductUrl
        {
            get
            {
                return this.productUrl;
            }
            set
            {
                if (value != null)
                {
                    this.productUrl = value;
                }
            }
        }

        public string ShownProductUrl
        {
            get
            {
                return this.shownProductUrl;
            }
            set
            {
                if (value != null)
                {
                    this.shownProductUrl = value;
                }
            }
        }

        public string CompanyUrl
        {
            get
            {
                return this.companyUrl;
            }
            set
            {
                if (value != null)
                {
                    this.companyUrl = value;
                }
            }
        }

        public string ShownCompanyUrl
        {
            get
            {
                return this.shownCompanyUrl;
            }
            set
            {
                if (value != null)
                {
                    this.shownCompanyUrl = value;
                }
            }
        }

        public string Company
        {
            get
            {
                return this.company;
            }
            set
            {
                if (value != null)
                {
                    this.company = value;
                }
            }
        }

        public string Product
        {
            get
            {
                return this.product;
            }
            set
            {
                if (value != null)
                {
                    this.product = value;
                }
            }
        }

        /// <summary>
        /// No range check, so zero or negative values are stored as given.
        /// </summary>
        public double ScaleFactor
        {
            get
            {
                return this.scaleFactor;
            }
            set
            {
                this.scaleFactor = value;
            }
        }

        public bool TwoSidedMat
        {
            get
            {
                return this.twoSidedMat;
            }
            set
            {
                this.twoSidedMat = value;
            }
        }

        public bool CreateInfoChunk
        {
            get
            {
                // True when any of the six company and product strings is non-empty; DocumentName
                // is not considered. For example, all six empty except ProductUrl set to "a" gives
                // true, and all six empty gives false. The != compares string contents, and no
                // field can be null here.
                return (((((this.company != string.Empty) || (this.companyUrl != string.Empty)) || ((this.shownCompanyUrl != string.Empty) || (this.product != string.Empty))) || (this.productUrl != string.Empty)) || (this.shownProductUrl != string.Empty));
            }
        }

        public double DiffuseFactor
        {
            get
            {
                return this.diffuseFactor;
            }
            set
            {
                this.diffuseFactor = value;
            }
        }

        public bool ChangeDiffuseRate
        {
            get
            {
                return this.changeDiffuseRate;
            }
            set
            {
                this.changeDiffuseRate = value;
            }
        }

        public bool WeldMaterials
        {
            get
            {
                return this.weldMaterials;
            }
            set
            {
                this.weldMaterials = value;
            }
        }

        public double DiffuseRateIfZero
        {
            get
            {
                return this.diffuseRateIfZero;
            }
            set
            {
                this.diffuseRateIfZero = value;
            }
        }

        public bool ChangeDiffuseRateIfZero
        {
            get
            {
                return this.changeDiffuseRateIfZero;
            }
            set
            {
                this.changeDiffuseRateIfZero = value;
            }
        }

        public double SpecularRate
        {
            get
            {
                return this.specularRate;
            }
            set
            {
                this.specularRate = value;
            }
        }

        public bool ChangeSpecularRate
        {
            get
            {
                return this.changeSpecularRate;
            }
            set
            {
                this.changeSpecularRate = value;
            }
        }

        public double Shininess
        {
            get
            {
                return this.shininess;
            }
            set
            {
                this.shininess = value;
            }
        }

        public bool ChangeShininess
        {
            get
            {
                return this.changeShininess;
            }
            set
            {
                this.changeShininess = value;
            }
        }

        public bool RotateZ
        {
            get
            {
                return this.rotateZ;
            }
            set
            {
                this.rotateZ = value;
            }
        }

        /// <summary>
        /// Stored as given, with no range check. When the option is missing from the defaults it
        /// becomes 1.0, not 0.0.
        /// </summary>
        public double RotationZ
        {
            get
            {
                return this.rotationZ;
            }
            set
            {
                this.rotationZ = value;
            }
        }
    }
}
