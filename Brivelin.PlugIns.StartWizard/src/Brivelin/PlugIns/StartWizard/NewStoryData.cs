/*
 * Holds the wizard's list of StoryInfo entries and gives the wizard a NewStoryPage whose data
 * reference is this same object, so the page edits this list in place. Copying and cloning both go
 * through one static helper, which gives the target its own list holding the same StoryInfo
 * objects.
 */
#region Using Directives
using System.Collections.Generic;
using System.Windows.Forms;

using Brivelin.CyGUI.Base;
using Brivelin.CyAEC.Model;
#endregion


namespace Brivelin.PlugIns.StartWizard
{
    public class NewStoryData : CyDialogData, ICyWizardPageProvider
    {
        /// <summary>
        /// Set by every constructor: the default one creates an empty list and the cloning one
        /// assigns a copy. The StoryData setter can still assign any value.
        /// </summary>
        List<StoryInfo>  storyData;

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public NewStoryData()
        {
            storyData = new List<StoryInfo>();
        }

        private NewStoryData(NewStoryData cloneSource)
        {
            Clone(cloneSource, this);
        }

        #endregion

        public override void CopyValuesTo(CyDialogData destination)
        {
            NewStoryData nhd = destination as NewStoryData;
            // A destination of any other type is ignored without error.
            if (nhd == null)
                return;

            Clone(this, nhd);
        }

        public override object Clone()
        {
            return new NewStoryData(this);
        }

        public bool AddWizardPages(CyWizardPageArgs args)
        {
            if (args == null)
                return false;

            NewStoryPage page = new NewStoryPage(); 
            page.SetDataReference(this);
            args.WizardDialog.AddWizardPage(page);

            return true;
        }

        #region Properties

        internal List<StoryInfo> StoryData
        {
            get
            {
                return storyData;
            }
            set
            {
                storyData = value;
            }
        }

        #endregion

        private static void Clone(NewStoryData source, NewStoryData destinantion)
        {
            // Adding or removing entries in one list leaves the other unchanged, but a change to a
            // shared StoryInfo object shows in both.
            destinantion.storyData = new List<StoryInfo>(source.storyData);
        }
			
    }
}
