/*
 * Dialog data holding its own clone of a Construction, so the dialog pages edit that copy and
 * CopyValuesTo pushes it into another ConstructionProperties' copy. It adds a common page and a
 * profiles page, both bound to itself. It stores the construction's profiles as defaults in a
 * configuration category: one ProfileCount option, plus ProfileWidth{i} and ProfileDepth{i} for
 * each index i from 0.
 */
using Brivelin.CyCore;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Configuration;
using Brivelin.CyAEC.Elements.OpeningConstruction;
using System;
using MathUtil = Brivelin.CyMath.Util;

namespace Brivelin.PlugIns.OpeningConstruction.Objects
{
    public class ConstructionProperties : BaseProperties, ICyDialogPageProvider, ICyDialogDefaultsProvider
    {
        private readonly Construction construction;

        /// <summary>
        /// The base gets no object type and subtype 0. The dialog works on the clone, not on the
        /// argument, and a null argument fails on the Clone call.
        /// </summary>
        public ConstructionProperties(Construction construction) 
            : base(null, 0)
        {
            this.construction = (Construction)construction.Clone();
        }
        
        /// <summary>
        /// Gives the copy its own clone of the source's construction so the two can be edited
        /// apart; Clone relies on this.
        /// </summary>
        public ConstructionProperties(ConstructionProperties source) 
            : base(source)
        {
            if (source == null)
            {
                throw new BaseArgumentNullException("source", "Trying to initialize a 'ConstructionProperties' object using a null reference.");
            }

            this.construction = (Construction)source.construction.Clone();
        }

        public Construction Construction
        {
            get { return this.construction; }
        }

        public override string DialogTitle
        {
            get { return ResourceHelper.GetString("strConstructionPropertiesTitle"); }
        }

        /// <summary>
        /// Copies values into the destination's own construction rather than sharing the object;
        /// copying onto itself does nothing, and any other dialog data type throws.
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
            ConstructionProperties data = destination as ConstructionProperties;
            if (data == null)
            {
                // While the object is technically not 'null' it is still invalid in this context.
                throw new BaseArgumentException("Parameter 'destination' is not of type 'ConstructionProperties'!");
            }

            this.construction.CopyValuesTo(data.construction);
        }

        /// <summary>
        /// Both pages get this object as their data. They go under the parent node when there is
        /// one, otherwise at the container's top level, with the common page first. Returns false
        /// only for null args.
        /// </summary>
        public bool AddDialogPages(CyDialogPageArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Common page.
            ConstructionCommonPage commonPage = new ConstructionCommonPage();
            commonPage.ListImage = ResourceHelper.LoadBitmap("imgRectangle32");
            commonPage.TreeImage = ResourceHelper.LoadBitmap("imgRectangle16");
            commonPage.SetDataReference(this);

            // Profiles page.
            ConstructionProfilesPage profilesPage = new ConstructionProfilesPage();
            profilesPage.ListImage = ResourceHelper.LoadBitmap("imgProfile32");
            profilesPage.TreeImage = ResourceHelper.LoadBitmap("imgProfile16");
            profilesPage.SetDataReference(this);

            // Add pages to the object hierarchy.
            if (args.ParentPageNode != null)
            {
                args.ParentPageNode.PageNodes.Add(commonPage);
                args.ParentPageNode.PageNodes.Add(profilesPage);
            }
            else
            {
                args.PageContainer.PageNodes.Add(commonPage);
                args.PageContainer.PageNodes.Add(profilesPage);
            }

            return true;
        }

        /// <summary>
        /// Existing profiles are cleared only when ProfileCount is above zero; each index then
        /// yields a profile if both its width and depth are non-zero. Whatever the options hold,
        /// the list ends with at least two profiles: ProfileCount 1 with width 60 and depth 80
        /// gives that profile plus a default one, and ProfileCount 0 on an empty list gives two
        /// defaults.
        /// </summary>
        public bool ReadDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            int temp = 0;
            CyConfigOption option = category.Options["ProfileCount"];
            if (option != null && option.Value != null)
            {
                // The stored value is unboxed as int, so an option holding another numeric type
                // makes this cast throw.
                temp = (int)option.Value;
            }

            if (temp > 0)
            {
                this.construction.Profiles.Clear();
            }

            for (int i = 0; i < temp; i++)
            {
                double width = 0.0;
                double depth = 0.0;

                option = category.Options[String.Format("ProfileWidth{0}", i)];
                if (option != null && option.Value != null)
                {
                    width = (double)option.Value;
                }

                option = category.Options[String.Format("ProfileDepth{0}", i)];
                if (option != null && option.Value != null)
                {
                    depth = (double)option.Value;
                }

                // A width or depth near zero, which includes an option that is missing and so
                // stays 0.0, skips that index without stopping the loop.
                if (!MathUtil.NearZero(width) && !MathUtil.NearZero(depth))
                {
                    Profile profile = new Profile();
                    profile.Width = width;
                    profile.Depth = depth;
                    this.construction.Profiles.Add(profile);
                }
            }

            if (this.construction.Profiles.Count < 1)
            {
                // Use default profile as fallback.
                this.construction.Profiles.Add(new Profile());
            }

            // The second profile added here is a new default Profile, not a copy of the first one.
            if (this.construction.Profiles.Count < 2)
            {
                // Duplicate profile settings in case there is only one profile.
                this.construction.Profiles.Add(new Profile());
            }

            return true;
        }

        /// <summary>
        /// Writes the count and one width/depth pair per profile, then persists the whole
        /// configuration and returns that result. Options for indices beyond a shorter new list
        /// stay in the category, but they are not read back because ReadDefaults stops at
        /// ProfileCount.
        /// </summary>
        public bool WriteDefaults(CyDialogDefaultsEventArgs eventArgs)
        {
            // Access the configuration category of the calling object.
            CyConfigCategory category = eventArgs.ConfigCategory;
            if (category == null)
            {
                return false;
            }

            CyConfigOption option = category.Options["ProfileCount", true];
            if (option != null)
            {
                option.Value = this.construction.Profiles.Count;
            }

            for (int i = 0; i < this.construction.Profiles.Count; i++)
            {
                option = category.Options[String.Format("ProfileWidth{0}", i), true];
                if (option != null)
                {
                    option.Value = this.construction.Profiles[i].Width;
                }

                option = category.Options[String.Format("ProfileDepth{0}", i), true];
                if (option != null)
                {
                    option.Value = this.construction.Profiles[i].Depth;
                }
            }

            return category.Configuration.PersistChanges();
        }

        /// <summary>
        /// Uses the copy constructor, so the clone carries its own construction copy.
        /// </summary>
        public override object Clone()
        {
            return new ConstructionProperties(this);
        }
    }
}
