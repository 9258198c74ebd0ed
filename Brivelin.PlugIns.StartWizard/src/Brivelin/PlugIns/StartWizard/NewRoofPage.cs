using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using Brivelin.CyAEC;
using Brivelin.CyAEC.Elements;
using Brivelin.CyAEC.Elements.Roof;
using Brivelin.CyAEC.Materials;
using Brivelin.CyAEC.Model;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Brivelin.CyMath.Geo2D;
using Brivelin.CyMath.Geo3D;
using Brivelin.CyNcStruct.Solids;
using Brivelin.CyNcStruct;
using Brivelin.CyVisu;
using Brivelin.CyVisu.Public;
using Brivelin.Preview;
using Brivelin.CyGUI.Controls;

using Brivelin.PlugIns.RoofConstruction;

using Brivelin.PrilaZo;
using FenviVan.MelvaTix.Elements.Roof;
using FenviVan.MelvaTix;
using App.Planning;


namespace Brivelin.PlugIns.StartWizard
{
    /// <summary>
    /// The page keeps its working state in fields that live across events: planData and storyData
    /// are looked up again on each activation, roofData is taken from Data, and
    /// _RoofStyleProperties holds the section list from which both the preview and
    /// roofData.SectionPropertiesList are built.
    /// </summary>
    public sealed class NewRoofPage : CyWizardPage
    {
        /// <summary>
        /// Scene nodes that currently carry the highlight material after a pick. OnObjectPicked
        /// puts originalMaterial back on each of them before clearing the list, and leaving section
        /// mode in UpdateDialogData clears it as well.
        /// </summary>
        private readonly List<Brivelin.CyVisu.Public.ISceneNode> highlightedNodes;
        /// <summary>
        /// Found by exact type among Data.DialogDataObjects in OnPageActivated. While it is null,
        /// CreatePreviewObject returns at once and draws nothing.
        /// </summary>
        private NewPlanData planData;
        /// <summary>
        /// Set to null at the start of each activation and filled only when a NewStoryData object
        /// is among the dialog's data, so every use checks it for null first.
        /// </summary>
        private NewStoryData storyData;
        private NewRoofData roofData;
        /// <summary>
        /// The roof section picked in the preview while section mode is on; null means no side is
        /// picked. UpdateDialogData edits this section directly instead of re-applying a whole-roof
        /// type.
        /// </summary>
        private RoofSection selectedSection;
        /// <summary>
        /// Only one material is saved here, the one the last picked node had before it was
        /// highlighted, and it is put back on every node in highlightedNodes.
        /// </summary>
        private Brivelin.CyVisu.Public.IMaterial originalMaterial;
        /// <summary>
        /// Created on the first successful pick as a green material with 0.1 transparency and
        /// reused for every later pick.
        /// </summary>
        private Brivelin.CyVisu.Public.IMaterial highlightMaterial;
        /// <summary>
        /// Index of the edited side, used both into _RoofStyleProperties.RoofSections and into
        /// roofData.SectionPropertiesList; set by a pick or by ApplyRoofType, and shown one-based
        /// in the settings group title.
        /// </summary>
        private int selectedSectionIndex;
        /// <summary>
        /// Index of the crease inside the edited section, taken from the m_currentCreases combo
        /// box; it starts at 0, the first crease.
        /// </summary>
        private int currentCreaseIndex;
        /// <summary>
        /// Section whose first crease feeds the relative height editor after a type change;
        /// ApplyRoofType sets it to the first gable section, or 0 when there is none.
        /// </summary>
        private int heightSectionIndex;
        /// <summary>
        /// Copy of the preview camera taken before the scene is cleared, so that the rebuilt scene
        /// is shown from the same view.
        /// </summary>
        private ICameraNode lastCamera;
        /// <summary>
        /// Roof type last chosen by a radio button or the section combo box. UpdateDialogData
        /// compares it with roofData.RoofType to decide whether the type changed.
        /// </summary>
        private RoofWizardType currentRoofType;
        /// <summary>
        /// Cached copy of the roof's style properties with its section list. Setting it to null
        /// makes the next CreatePreviewObject build a fresh roof shape from the outline.
        /// </summary>
        private RoofStyleProperties _RoofStyleProperties;
        /// <summary>
        /// Set by the first user edit of the roof height and reset on activation and on a section
        /// type change. While set, CreatePreviewObject places the roof by the height editor and the
        /// ceiling editor is disabled.
        /// </summary>
        private bool heightChangedByUser;
        /// <summary>
        /// True only between the first user edit of the roof height and the next preview build,
        /// which clears it.
        /// </summary>
        private bool heightChangePending;
        /// <summary>
        /// Roof height editor value seen last, so that each edit adds only its own difference to
        /// roofOffset.
        /// </summary>
        private double lastRoofHeight;
        /// <summary>
        /// Running sum of the user's roof height edits. It is carried inside the ceiling height
        /// editor value and reset to 0 on each activation.
        /// </summary>
        private double roofOffset;
        /// <summary>
        /// First crease height of the reference section recorded by ApplyRoofType; after a type
        /// change it fills the ceiling, relative height and roofData.Height values.
        /// </summary>
        private double sectionHeight;
        /// <summary>
        /// True only while OnPageActivated builds the first preview. ApplyRoofType then skips the
        /// purlin and eaves shifts, except for an attika roof.
        /// </summary>
        private bool activating;
        /// <summary>
        /// Sum of the story heights below the roof. The ceiling height editor shows an absolute
        /// height, so this sum is taken out of and put back into that editor whenever it is
        /// recomputed.
        /// </summary>
        private double storiesHeight;
        /// <summary>
        /// Alignment in degrees that the north arrow currently carries, so a later change rotates
        /// it only by the difference.
        /// </summary>
        private int northArrowAlignment;
        /// <summary>
        /// Null until the preview has drawn walls once; OnAlignment_Changed does nothing while it
        /// is null.
        /// </summary>
        private ISceneNode northArrow;
        /// <summary>
        /// Group node created for each preview build that holds the walls, the floor and finally
        /// the roof node.
        /// </summary>
        private IGroupNode sceneGroup;
        /// <summary>
        /// Built from the rotated outline whenever the section cache is empty; its child sections
        /// seed _RoofStyleProperties.
        /// </summary>
        private FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx roofShape;
        /// <summary>
        /// A new copy of the base roof shape properties, made on every preview build for a roof
        /// that is neither flat nor attic.
        /// </summary>
        private FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties newRoofProps;
        /// <summary>
        /// Side chosen with the turn button, always in the range 0 to 3. It decides which side of a
        /// pitch roof is hipped and which sections of a rectangular gable roof are gables.
        /// </summary>
        private int rotationStep;
        /// <summary>
        /// Section of a pitch roof that is made hipped. It persists between calls, so ApplyRoofType
        /// reads the previous side's height before choosing the new one.
        /// </summary>
        private int pitchSectionIndex;
        /// <summary>
        /// True only while BtnTurnRight_Click runs UpdateDialogData, so ApplyRoofType can tell a
        /// turn from a type change.
        /// </summary>
        private bool turning;

        /// <summary>
        /// Builds the designer controls, routes the editors' change events to the shared
        /// OnWizardPageChanged handler and gives each roof type radio button its RoofWizardType
        /// tag.
        /// </summary>
        public NewRoofPage()
        {
            highlightedNodes = new List<ISceneNode>();

            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // The handlers are attached after InitializeComponent, so the values the designer sets
            // while building the controls do not reach them.
            m_selectedStory.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);
            m_ceilingHeight.ValueChanged += new EventHandler(OnWizardPageChanged);
            m_pitch.ValueChanged += new EventHandler(OnWizardPageChanged);
            m_overhang.ValueChanged += new EventHandler(OnWizardPageChanged);
            m_rafterDistance.ValueChanged += new EventHandler(OnWizardPageChanged);
            m_userDefinedPitch.CheckedChanged += new EventHandler(OnWizardPageChanged);
            m_roofSectionType.SelectedIndexChanged += new EventHandler(OnWizardPageChanged);

            this.Dock = DockStyle.Fill;

            // The section type combo box is filled first, because selecting index 0 needs the
            // entries to exist.
            m_roofSectionType.InitializeContent();
            m_roofSectionType.SelectedIndex = 0;

            // The tags are assigned after InitializeComponent, which overwrites the string "0" the
            // designer puts on m_hippedRoof. Casting Tag to RoofWizardType in OnCheckedChanged
            // would fail on a string.
            m_hippedRoof_H.Tag = RoofWizardType.HippedGableEndWithHole;
            m_gableEndRoof.Tag = RoofWizardType.GableEnd;
            m_hippedGableEndRoof.Tag = RoofWizardType.HippedGableEnd;
            m_hippedRoof.Tag = RoofWizardType.Hipped;
            m_mansardRoof.Tag = RoofWizardType.Mansard;
            m_optMansardEx.Tag = RoofWizardType.MansardEx;
            m_pitchRoof.Tag = RoofWizardType.Pitch;
            m_flatRoof.Tag = RoofWizardType.Flat;
            // OnCheckedChanged, SelectRoofTypeButton and GetSelectedRoofType all cast these tags
            // to RoofWizardType, so every radio button in grpRoofType needs one; the attika check
            // box in the same group is not a RadioButton and is skipped by them.
            m_optAttic.Tag = RoofWizardType.Attic;


            // The construction material option, the relative height editor and the attika box also
            // refresh the page when they change.
            this.m_optSubStructureMaterial.ValueChanged += new EventHandler(OnWizardPageChanged);
            this.numRelativeSectionHeight.ValueChanged += new EventHandler(OnWizardPageChanged);
            this.m_attikaRoof.CheckedChanged += new EventHandler(OnWizardPageChanged);

            currentCreaseIndex = 0;
        }

        /// <summary>
        /// Null until the first preview for a roof that is neither flat nor attic has been built;
        /// after that it is the copy made by the latest build.
        /// </summary>
        internal FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties NewRoofProps
        {
            get { return newRoofProps; }
        }

        /// <summary>
        /// Runs once when the dialog is set up: it puts the page number in front of the title and
        /// fills the alignment list.
        /// </summary>
        protected override void OnInitDialogPage(object sender, CyInitDialogEventArgs e)
        {
            // The index is zero-based, so one is added; the third of five data objects gives the
            // numbers 3 and 5 for the format string.
            this.Text = string.Format(ResourceHelper.GetString("strTitlePages"), Data.DialogDataObjects.IndexOf(Data) + 1, Data.DialogDataObjects.Count) + this.Text;

            // Fill alignment.
            m_layoutDirection.Items.Clear();
            // The list is filled in 5-degree steps, giving 72 entries, so an entry's index times 5
            // is its angle in degrees. Alignment is stored as degrees and converted back with
            // Alignment / 5, so the step here must match both places. For example, index 9 stands
            // for 45 degrees.
            for (int i = 0; i < 360; i += 5)
            {
                m_layoutDirection.Items.Add(StartWizard.GetCompassDirectionText(Brivelin.CyMath.Util.DegreesToRadians(i)));
            }
            // Index 0 stands for 0 degrees, the first compass entry.
            m_layoutDirection.SelectedIndex = 0;
        }

        /// <summary>
        /// Works in two directions: with true it reads the controls into roofData, rebuilds the
        /// preview and the section list; with false it writes roofData into the controls. It
        /// returns Failed when Data is not a NewRoofData.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // While updating the dialog data some events will occur (which are implicitly occurring whenever the dialog data is updated).
            // E.g. the user defined pitch is set to checked state. This will lead to an update of the dialog data, and so on. Thus we need
            // to prevent this.
            if (updatingDialogData)
                return UpdateDialogDataResult.Ok; // Nothing happened.

            // The "as" cast gives null for any other data type, which is caught just below before
            // the guard is raised.
            roofData = Data as NewRoofData;

            if (this.roofData == null)
                return UpdateDialogDataResult.Failed;

            // This flag stays set until UpdateControlStates clears it at the end of this method.
            // No return path lies between the two.
            this.updatingDialogData = true;

            UpdateDialogDataResult result;

            // Read from Dialog
            if (updateDialogData)
            {
                // Index 0 of the option set means a wooden construction, any other index means not
                // wooden.
                roofData.IsWoodenConstruction = m_optSubStructureMaterial.CheckedIndex == 0;
                // Cleared here and filled again from the cached sections after the preview has
                // been rebuilt.
                roofData.SectionPropertiesList.Clear();

                roofData.RafterDistance = m_rafterDistance.Value;
                // The running user offset is stored with the data so later pages see the same
                // height shift.
                roofData.RoofOffset = roofOffset;

                // Collects whether the roof has to be rebuilt as a new type rather than only
                // re-pitched.
                bool typeChanged = false;
                // Hall construction is being switched on, which forces a gable end below.
                if (!roofData.IsHallConstruction && m_chbUpGable.Checked)
                {
                    // Only a roof that was not already a gable end counts as a type change here.
                    if (roofData.RoofType != RoofWizardType.GableEnd)
                        typeChanged = true;


                    // Turning on hall construction loads the separate hall pitch into the editor.
                    m_pitch.Value = roofData.HallPitch;
                }
                else if (!m_chbUpGable.Checked && roofData.IsHallConstruction)
                {
                    // Turning off hall construction puts back the attika pitch or the normal
                    // pitch.
                    m_pitch.Value = (roofData.AttikaRoof ? roofData.AttikaRoofPitch : roofData.Pitch);
                }

                // Stored after the two checks above, which compare against the previous hall
                // state.
                roofData.IsHallConstruction = m_chbUpGable.Checked;

                if (!roofData.GlobalType)
                {
                    // In section mode the combo box index is cast straight to RoofWizardType, so
                    // the entry order has to follow the enum values.
                    currentRoofType = (RoofWizardType)m_roofSectionType.SelectedIndex;
                }

                if (roofData.IsHallConstruction)
                {
                    roofData.RoofType = RoofWizardType.GableEnd;
                    // The radio buttons are updated to show the forced gable end;
                    // SelectRoofTypeButton keeps the update guard raised.
                    SelectRoofTypeButton(roofData.RoofType);
                }

                if (roofData.GlobalType && !typeChanged)
                {
                    // In global mode a new type, turning off user-defined pitch, or toggling the
                    // attika box counts as a type change.
                    typeChanged = roofData.RoofType != currentRoofType || (roofData.GlobalType == m_userDefinedPitch.Checked && !m_userDefinedPitch.Checked) || roofData.AttikaRoof != m_attikaRoof.Checked;
                }
                else
                {
                    // In section mode the type has changed when no section is picked or when the
                    // combo box differs from the section's type.
                    typeChanged = selectedSection == null || (int)selectedSection.Type != m_roofSectionType.SelectedIndex;
                }

                // Global mode is the inverse of the user-defined box. It is stored only now, so
                // the type checks above still see the previous mode.
                roofData.GlobalType = !m_userDefinedPitch.Checked;

                double heightDelta;
                if (roofData.GlobalType)
                {
                    // The checked radio button decides the type, or hipped when none is checked.
                    roofData.RoofType = GetSelectedRoofType();
                    // A toggle of the attika box only switches the mode. The editor's pitch is
                    // stored only when the mode is unchanged, so a pitch belonging to one mode is
                    // not written into the other.
                    if (roofData.AttikaRoof != m_attikaRoof.Checked)
                    {
                        roofData.AttikaRoof = m_attikaRoof.Checked;
                    }
                    else if (roofData.AttikaRoof)
                    {
                        roofData.AttikaRoofPitch = m_pitch.Value;
                    }
                    else if (roofData.IsHallConstruction)
                    {
                        roofData.HallPitch = m_pitch.Value;
                    }
                    else
                    {
                        roofData.Pitch = m_pitch.Value;
                    }

                    // An attika roof has no overhang, so its editor is disabled.
                    m_overhang.Enabled = !roofData.AttikaRoof;

                    currentRoofType = roofData.RoofType;

                    // Leaving section mode drops the picked side: its highlighted nodes are made
                    // opaque again and forgotten.
                    if (selectedSection != null)
                    {
                        foreach (ISceneNode node in highlightedNodes)
                            node.Transparent = false;
                        selectedSection = null;
                        highlightedNodes.Clear();
                    }
                }
                else if (selectedSection != null)
                {
                    // Editing one side marks the whole roof as user-defined, and the combo box
                    // index is cast to RoofSectionType for that side.
                    roofData.RoofType = RoofWizardType.UserDefined;
                    selectedSection.Type = (RoofSectionType) m_roofSectionType.SelectedIndex;

                    if (typeChanged)
                    {
                        // On a type change the section is moved so that its first crease matches
                        // the roof height. Otherwise it is moved so that it matches the ceiling
                        // editor minus the story heights.
                        heightDelta = roofData.Height - selectedSection.RoofCreases[0].Height;
                    }
                    else
                    {
                        heightDelta = m_ceilingHeight.Value - storiesHeight - selectedSection.RoofCreases[0].Height;
                    }

                    // Purlin support and eaves move by the same delta. For example, with
                    // roofData.Height 3.0 and a first crease at 2.5, both rise by 0.5.
                    selectedSection.InferiorPurlin.SuppHeight += heightDelta;
                    selectedSection.RoofCreases[0].EavesHeight += heightDelta;

                    // Same order as in ApplyRoofType: the creases are rebuilt from the moved
                    // heights, their parents are set, and only then are they recalculated.
                    selectedSection.InitCreasesOfSection();
                    selectedSection.SetParents();
                    selectedSection.CalcCreases();

                    if (typeChanged) // selectedSection depends on roof style change only
                    {
                        // After a new section type the editors are reloaded from the section, and
                        // a roof height set by hand no longer applies.
                        heightChangedByUser = false;
                        m_pitch.Value = selectedSection.RoofCreases[0].Pitch;
                        m_overhang.Value = selectedSection.RoofCreases[0].Overhang;
                        m_ceilingHeight.Value = selectedSection.RoofCreases[currentCreaseIndex].Height + storiesHeight;
                        numRelativeSectionHeight.Value = selectedSection.RoofCreases[heightSectionIndex].Height;
                    }
                    else
                    {
                        // Without a type change the editor values are written into the crease
                        // being edited.
                        selectedSection.RoofCreases[currentCreaseIndex].Pitch = m_pitch.Value;
                        selectedSection.RoofCreases[currentCreaseIndex].Overhang = m_overhang.Value;
                        selectedSection.RoofCreases[currentCreaseIndex].Height = roofData.Height;
                    }
                }
                else if (!typeChanged)
                {
                    // In global mode without a type change the ceiling editor is set to the roof
                    // height plus the stories below it.
                    m_ceilingHeight.Value = roofData.Height + storiesHeight;
                }

                // The trailing list entry gives an index equal to the story count, which means the
                // roof sits on top of all stories.
                roofData.StoryIndex = this.m_selectedStory.SelectedIndex;

                // The ceiling editor holds an absolute height. The old stories sum is removed
                // here, recomputed below, and added back, so the value survives a change of the
                // selected story.
                m_ceilingHeight.Value = m_ceilingHeight.Value - storiesHeight;
                // For attic, flat or attika roofs every story is summed, otherwise only those
                // below the selected entry. With stories of 2.75 and 2.75 and index 1, the sum is
                // 2.75.
                storiesHeight = 0;

                // Sum up the heights of the stories below the roof
                for (int i = (currentRoofType == RoofWizardType.Attic || currentRoofType == RoofWizardType.Flat || roofData.AttikaRoof) ? storyData.StoryData.Count :  m_selectedStory.SelectedIndex, ctr = 0; ctr < i; ctr++)
                {
                    // The selected index can point at the trailing list entry, which lies past the
                    // last story, so reads beyond the count are skipped.
                    if (storyData.StoryData.Count > ctr)
                    {
                        StoryInfo _storyInfo = storyData.StoryData[ctr];
                        storiesHeight += _storyInfo.Height;
                    }
                }

                // The new stories sum is added back, so the ceiling editor again shows an absolute
                // height.
                m_ceilingHeight.Value += storiesHeight;
                // The rebuild may replace _RoofStyleProperties when the type changed in global
                // mode, so the section list is read only afterwards.
                CreatePreviewObject(roofData, typeChanged);

                // The list is rebuilt from the section properties after the preview. For an attika
                // roof, crease heights are written as 0.
                roofData.SectionPropertiesList.Clear();
                // Flat and attic roofs have no sections, so their list stays empty.
                if (roofData.RoofType != RoofWizardType.Flat && roofData.RoofType != RoofWizardType.Attic)
                {
                    foreach (RoofSection rS in _RoofStyleProperties.RoofSections)
                    {
                        RoofCreaseSet creaseSet = new RoofCreaseSet(rS.Type, false);
                        foreach (RoofCrease roofCrease in rS.RoofCreases)
                        {
                            CreaseInfo creaseInfo = new CreaseInfo(roofCrease.Pitch, roofCrease.Overhang, roofData.AttikaRoof ? 0 : roofCrease.Height);
                            creaseSet.CreaseInfoList.Add(creaseInfo);
                        }
                        roofData.SectionPropertiesList.Add(creaseSet);
                    }
                }
                // Tells the caller that data went from the page into the dialog data.
                result = UpdateDialogDataResult.FromPageToDialogData;
            }
            else
            {
                // Present Data
                m_optSubStructureMaterial.CheckedIndex = roofData.IsWoodenConstruction ? 0 : 1;
                // The section list may hold fewer entries than the selected index, for example
                // when it is empty for a flat roof or an attic, so the plain pitch is used
                // instead.
                if (roofData.SectionPropertiesList.Count > selectedSectionIndex)
                {
                    // The overhang comes from the crease at currentCreaseIndex of the selected
                    // side.
                    m_overhang.Value = roofData.SectionPropertiesList[selectedSectionIndex].CreaseInfoList[currentCreaseIndex].Overhang;

                    if (roofData.IsHallConstruction)
                    {
                        // For a hall construction the separate hall pitch is shown instead of the
                        // side's pitch.
                        m_pitch.Value = roofData.HallPitch;
                    }
                    else
                    {
                        m_pitch.Value = roofData.SectionPropertiesList[selectedSectionIndex].CreaseInfoList[currentCreaseIndex].Pitch;
                    }
                }

                else
                {
                    // Without a matching side the plain pitch is shown, or the hall pitch for a
                    // hall construction.
                    m_pitch.Value = roofData.IsHallConstruction ? roofData.HallPitch : roofData.Pitch;
                }

                if (roofData.GlobalType)
                {
                    // In global mode the roof type is shown by the radio buttons, in section mode
                    // by the combo box.
                    SelectRoofTypeButton(roofData.RoofType);
                }
                else if (selectedSection != null)
                {
                    m_roofSectionType.SelectedIndex = (int)selectedSection.Type;
                }

                // These assignments can raise control events, but while the guard is still up any
                // UpdateDialogData call they cause returns at once.
                this.m_userDefinedPitch.Checked = !roofData.GlobalType;
                this.m_selectedStory.SelectedIndex = roofData.StoryIndex;
                this.m_rafterDistance.Value = roofData.RafterDistance;
                this.m_layoutDirection.SelectedIndex = roofData.Alignment / 5;
                this.m_chbUpGable.Checked = roofData.IsHallConstruction;

                result = UpdateDialogDataResult.FromDialogDataToPage;
            }

            // UpdateControlStates ends by lowering the guard that was raised above.
            UpdateControlStates(roofData);
            return result;
        }

        public override void OnPageDeactivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
        }

        /// <summary>
        /// Resets the page each time it is shown: guard up, preview attached, stories listed,
        /// defaults set, first preview built with activating set, section list filled, guard down
        /// and data presented.
        /// </summary>
        public override void OnPageActivated(CyWizard sender, CyWizardPageSelectionCancelEventArgs cea)
        {
            // The guard stays up while controls and data are reset, so none of those changes
            // starts an update.
            this.updatingDialogData = true;

            // The preview control is put into the panel only when the panel holds no controls.
            if (m_panelPreview.Controls.Count == 0)
            {
                m_panelPreview.Controls.Add(preview);
            }

            // Each numeric editor is refreshed for the current unit settings before values are
            // loaded into it.
            m_roofHeight.OnUnitSettingsChanged();
            m_overhang.OnUnitSettingsChanged();
            m_rafterDistance.OnUnitSettingsChanged();
            numRelativeSectionHeight.OnUnitSettingsChanged();
            m_ceilingHeight.OnUnitSettingsChanged();

            // Cleared first, so story data from an earlier activation is not kept when the dialog
            // holds none now; planData is not cleared.
            storyData = null;
            foreach (CyDialogData dData in Data.DialogDataObjects)
            {
                // The exact type is compared, so subclasses of these data types are not picked up.
                if (dData.GetType() == typeof (NewPlanData))
                {
                    planData = (NewPlanData) dData;
                }
                else if (dData.GetType() == typeof (NewStoryData))
                {
                    storyData = (NewStoryData) dData;
                }
            }

            // Only the last entry from the designer resources is kept. The stories are inserted in
            // front of it, so that entry always stays last.
            while (m_selectedStory.Items.Count > 1)
            {
                m_selectedStory.Items.RemoveAt(0);
            }

            if (storyData != null)
            {
                // When the trailing entry is selected and the list already holds more entries than
                // there are stories, an attic story is added with the height of the top story.
                if (m_selectedStory.Items.Count > storyData.StoryData.Count &&
                    m_selectedStory.SelectedIndex == storyData.StoryData.Count)
                {
                    // The attic takes the top story's height and is added to the story data
                    // itself.
                    storyData.StoryData.Add(new StoryInfo(ResourceHelper.GetString("strAttic"), storyData.StoryData[storyData.StoryData.Count - 1].Height));
                }
                else
                {
                    foreach (StoryInfo si in storyData.StoryData)
                    {
                        // Each story is inserted before the trailing entry, in story order;
                        // stories A and B with trailing entry T give A, B, T.
                        m_selectedStory.Items.Insert(m_selectedStory.Items.Count - 1, si.Name);
                    }
                }
            }

            // A direct cast, so a Data object of another type throws here.
            roofData = (NewRoofData)Data;

            if (planData != null)
            {
                // The default roof is a gable end for U-shaped plans or hall constructions, and
                // hipped otherwise.
                roofData.RoofType = planData.RoomType == RoomType.UShaped || roofData.IsHallConstruction ? RoofWizardType.GableEnd : RoofWizardType.Hipped;
                // The hall construction box is offered only for rectangular plans.
                m_chbUpGable.Visible = planData.RoomType == RoomType.Rectangle;
            }

            // Each activation starts in whole-roof mode with freshly built section properties.
            roofData.GlobalType = true;
            // With the cache cleared, the preview below builds a fresh roof shape.
            _RoofStyleProperties = null;

            if (storyData != null)
                roofData.StoryIndex = storyData.StoryData.Count;
            roofOffset = 0;
            storiesHeight = 0;
            heightChangedByUser = false;
            rotationStep = 0;

            // The stories sum starts as the height of all stories.
            if (storyData != null)
                foreach (StoryInfo si in storyData.StoryData)
                    storiesHeight += si.Height;

            activating = true;

            try
            {
                // The list is emptied before the preview and refilled from the new sections after
                // it.
                roofData.SectionPropertiesList.Clear();
                // This forces a full rebuild, because _RoofStyleProperties was just cleared.
                CreatePreviewObject(roofData, true);

                // Draw the objects
                preview.ShowAll();

                // The section data is copied crease by crease, with pitch, overhang and height as
                // the preview left them.
                foreach (RoofSection rS in _RoofStyleProperties.RoofSections)
                {
                    RoofCreaseSet creaseSet = new RoofCreaseSet(rS.Type, false);

                    foreach (RoofCrease roofCrease in rS.RoofCreases)
                    {
                        CreaseInfo creaseInfo = new CreaseInfo(roofCrease.Pitch, roofCrease.Overhang, roofCrease.Height);
                        creaseSet.CreaseInfoList.Add(creaseInfo);
                    }

                    roofData.SectionPropertiesList.Add(creaseSet);
                }

            }
            finally
            {
                // Cleared in finally, so ApplyRoofType does not keep skipping its shifts after a
                // failed build.
                this.activating = false;
            }
            // The guard is lowered only after the preview is built, so the final
            // UpdateDialogData(false) can run.
            this.updatingDialogData = false;
            UpdateDialogData(false);
        }

        /// <summary>
        /// Rebuilds the whole preview scene: the roof from the plan outline, moved up onto the
        /// stories, then floor, walls, optional top band and north arrow, and finally the saved
        /// camera. Each of its two phases logs an exception and carries on.
        /// </summary>
        public void CreatePreviewObject(NewRoofData roofData, bool typeChanged)
        {
            // Without plan data there is no outline, so nothing is drawn and the scene is left as
            // it was.
            if (planData == null) return;

            /* Save last camera view  */
            double storyHeight = 0;
            // The camera is cloned before ClearScene so the view can be restored at the end, when
            // the scene is rebuilt.
            lastCamera = (ICameraNode)preview.Camera.Clone();

            // The scene is emptied and a new group is made for the walls built below.
            preview.ClearScene();
            sceneGroup = preview.CreateGroup();

            // Sums the stories below roofData.StoryIndex; with an index of 2 and stories of 2.75
            // each, storyHeight is 5.5.
            if (storyData!=null)
            {
                for (int i = 0; i < roofData.StoryIndex; i++)
                {
                    StoryInfo _storyInfo = storyData.StoryData[i];
                    storyHeight += _storyInfo.Height;
                }
            }
            // Stays null for flat and attic roofs, so no roof node is added at the end.
            ISceneNode node = null;
            if (roofData.RoofType != RoofWizardType.Attic && roofData.RoofType != RoofWizardType.Flat)
            {
                // The stored base properties of the roof shape type are used when found, otherwise
                // a default set.
                FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties props = (FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties)Brivelin.CyCore.Application.BaseProps.FindBaseProperties(typeof(FenviVan.MelvaTix.Elements.Roof.BaseRoofShape), 0);

                if (props == null)
                {
                    props = new FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties();
                }

                // The page works on a copy, so the stored base properties are not changed by the
                // preview.
                newRoofProps = new FenviVan.MelvaTix.Elements.Roof.RoofShapeProperties(props);

                // The story data is looked up again from the dialog's data objects.
                foreach (CyDialogData dialogData in Data.DialogDataObjects)
                {
                    if (dialogData.GetType() == typeof(NewStoryData))
                    {
                        storyData = (NewStoryData)dialogData;
                        break;
                    }
                }

                // Outer wall lines
                Poly2 outline = planData.BuildOutline(false);

                // For an attika roof the outline is shrunk by the wall depth, so the roof lies
                // inside the walls.
                if (m_attikaRoof.Checked)
                {
                    outline.Inflate(-planData.WallDepth);
                }

                try
                {
                    // The roof shape is made on the current story of the active document's current
                    // building.
                    BEnvironment _environment = AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument);
                    BStory _story = _environment.CurrentBuilding.CurrentStory;

                    // A type change in global mode discards the cached properties, so the roof
                    // shape is rebuilt below.
                    if (typeChanged && roofData.GlobalType)
                    {
                        _RoofStyleProperties = null;
                    }

                    if (roofData.RoofType != RoofWizardType.Flat && roofData.RoofType != RoofWizardType.Attic)
                    {
                        // The roof outline is a 3D copy of the plan outline lying at z = 0.
                        Poly3 roofOutline = new Poly3();
                        // The points are copied in reverse order, which flips the outline's
                        // winding for the roof shape.
                        for (int j = outline.PointCount - 1; j > -1; j--)
                        {
                            roofOutline.Points.Add(new Vector3(outline.Points[j].x, outline.Points[j].y, 0));
                        }

                        // The outline is turned about its own centre around the z axis by the
                        // plan's rotation.
                        roofOutline.Rotate(roofOutline.GetCenter(), Vector3.unitZ, roofData.PolyRotation);

                        // A new roof shape is built only when the cache is empty, that is after
                        // activation or after a type change in global mode.
                        if (_RoofStyleProperties == null)
                        {
                            roofShape = new FenviVan.MelvaTix.Elements.Roof.BaseRoofShapeEx(null, _story, roofOutline, props);

                            _RoofStyleProperties = null;

                            // Materials and surfaces are brought up to date before the insert
                            // event is fired for the new shape.
                            roofShape.UpdateVisuMaterials();
                            roofShape.RebuildSurfaces();
                            AECEvents.FireOnInsertBaseObject(this.roofShape, new AECEventArgs(null, eAECEventArgsDescription.typeBaseCommand_Element_Insert));
                            // These are a copy of the shape's properties. The section list is
                            // refilled from the shape's child sections, not taken from the copy.
                            _RoofStyleProperties = new RoofStyleProperties(roofShape.RoofProps as RoofStyleProperties);
                            _RoofStyleProperties.RoofSections.Clear();

                            // Each child roof section of the shape contributes its section data to
                            // the cached list.
                            BaseObjectCollList bObjs = roofShape.FindChildren(typeof(BaseRoofSection), false);
                            foreach (IBaseObject baseObj in bObjs)
                            {
                                BaseRoofSection roofSection = (BaseRoofSection)baseObj;
                                _RoofStyleProperties.RoofSections.Add(roofSection.SectionProperties.Data);
                            }
                        }

                        // Only global mode reshapes all sections here; in section mode the picked
                        // side was already edited by UpdateDialogData.
                        if (roofData.GlobalType)
                        {
                            ApplyRoofType(planData.RoomType, typeChanged);
                        }

                        // The rafter distance from the page is given to every crease of every
                        // section.
                        foreach (RoofSection rS in _RoofStyleProperties.RoofSections)
                        {
                            foreach (RoofCrease roofCrease in rS.RoofCreases)
                            {
                                roofCrease.Rafter.MaxDistance = roofData.RafterDistance;
                            }
                        }

                        // Material slot 1 gets the common ceiling material for an attika roof and
                        // the roof cladding material otherwise.
                        if (roofData.AttikaRoof)
                        {
                            _RoofStyleProperties.Materials[1] = AECManager.MaterialDatabase.FindMaterial(
                                AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatCeilingCommon"));
                        }
                        else
                        {
                            _RoofStyleProperties.Materials[1] = AECManager.MaterialDatabase.FindMaterial(
                                AECManager.MaterialDatabase.GetDefaultMaterialName("aecMatRoofCladding"));
                        }

                        {
                            // A roof is built from the cached properties and rebuilt to get the
                            // scene node shown in the preview.
                            BaseRoof _baseRoof = new BaseRoof(_RoofStyleProperties, true);

                            _baseRoof.Rebuild();


                            node = _baseRoof.GetVisualizationObject();
                            // The top of the roof's bounds is read before the roof is moved up.
                            double roofTop = node.WorldBounds.BoxMax.z;

                            // With a height set by hand, the roof is moved so that its top meets
                            // the editor value; an editor value of 8.5 and a roof top of 3.0 give
                            // a shift of 5.5.
                            if (heightChangedByUser)
                            {
                                if (this.heightChangePending)
                                {
                                    this.heightChangePending = false;
                                }

                                // The default section and crease take the roof height from the
                                // data.
                                _RoofStyleProperties.DefaultSection.InferiorPurlin.SuppHeight = roofData.Height;
                                _RoofStyleProperties.DefaultCrease.Height = roofData.Height;

                                foreach (RoofSection rS in _RoofStyleProperties.RoofSections)
                                {
                                    foreach (RoofCrease roofCrease in rS.RoofCreases)
                                    {
                                        roofCrease.Rafter.MaxDistance = roofData.RafterDistance;
                                    }
                                }

                                // The story offset is chosen so that the roof's top lands at the
                                // height the user entered.
                                storyHeight = this.m_roofHeight.Value - roofTop;

                            }

                            // Child nodes are not removed while the loop walks ChildCount, because
                            // that would shift the indices being iterated. Their indices are
                            // collected and removed afterwards.
                            var ctrsToRemove = new List<int>();
                            // Walks the roof's child nodes, refreshing transparent materials and
                            // marking solids that belong to no section.
                            for (int i = 0; i < node.ChildCount; i++)
                            {
                                ISceneNode child = node.GetChild(i);
                                // Transparent children get a fresh material. Solid children not
                                // tied to a roof section are marked for removal.
                                if (child.Material.HasTransparency)
                                {
                                    // A transparent child gets a new material from the preview.
                                    child.Material = preview.CreateMaterial();

                                }
                                else
                                {
                                    SolidObj so = child.Tag as SolidObj;
                                    // A solid whose tag is not a section is marked so that only
                                    // the roof sections stay in the preview.
                                    if (so != null && !(so.Tag is FenviVan.MelvaTix.IxreTia.Section))
                                    {
                                        ctrsToRemove.Add(i);
                                    }
                                }

                                // Every child, kept or marked, gets the diffuse intensity 0.9 that
                                // AddVertices also uses.
                                child.Material.DiffuseIntensity = 0.9;
                            }


                            // The roof is moved up by the height of the stories below it, or by
                            // the shift worked out from the user's height.
                            double moveHeight = storyHeight;
                            // For an attika roof the node is moved further by half its z position
                            // minus half its height.
                            if (roofData.AttikaRoof)
                            {
                                // With the roof's position at z 4.0 and its height 2.0, the extra
                                // move is 2.0 - 1.0 = 1.0.
                                double heightDef = node.GetWorldPosition().z / 2;
                                double _worldExtends = node.GetWorldExtends().z;
                                moveHeight += heightDef - _worldExtends / 2;
                            }

                            // The move is relative to the roof's current position.
                            node.TransformControl.MoveBy(0, 0, moveHeight);

                            // After the move, storyHeight is the bottom of the roof node's bounds,
                            // and the walls below are built up to it.
                            storyHeight = node.GetWorldPosition().z - node.GetWorldExtends().z / 2;

                            // Indices are collected in ascending order, and each removal shifts
                            // every later child down by one. For that reason the remaining indices
                            // are decremented after each removal. For example, removing [2, 5]
                            // removes child 2 first, and the old child 5 then sits at index 4.
                            for (int i = 0; i < ctrsToRemove.Count; i++)
                            {
                                // Looked up by the index as adjusted for the removals already
                                // made.
                                ISceneNode child = node.GetChild(ctrsToRemove[i]);
                                node.RemoveChild(child);

                                if (i < ctrsToRemove.Count - 1)
                                {
                                    // The next node idx will be decreased by one.
                                    for (int k = i + 1; k < ctrsToRemove.Count; k++)
                                    {
                                        ctrsToRemove[k]--;
                                    }
                                }
                            }

                            // It was not changed by the user.
                            if (!heightChangedByUser)
                            {
                                // When the user has not set the height, the editor shows the top
                                // of the roof's bounds, and that value becomes the base for later
                                // user edits.
                                this.m_roofHeight.Value = node.GetWorldPosition().z + node.GetWorldExtends().z / 2;
                                // The data height is the ceiling editor less the stories and the
                                // user offset; a ceiling of 8.0, stories of 5.5 and an offset of
                                // 0.5 give 2.0.
                                roofData.Height = m_ceilingHeight.Value - storiesHeight - roofOffset;

                                // Taken as the base for the next user edit, which then counts only
                                // its own change.
                                this.lastRoofHeight = this.m_roofHeight.Value;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure while building the roof is logged, and the walls below are still
                    // drawn.
                    Brivelin.PrilaZo.Logging.Log(this, ex);
                }
            }

            // Without roof section type

            if (roofData.AttikaRoof || roofData.RoofType == RoofWizardType.Attic ||
                roofData.RoofType == RoofWizardType.Flat)
            {
                // Attic, flat and attika roofs take their height from the relative-height editor
                // and sit on the full stories height.
                roofData.Height = numRelativeSectionHeight.Value;
                // These roofs sit on all stories, so the stories sum replaces the height worked
                // out above.
                storyHeight = storiesHeight;
            }

            // Draw roof walls      
            try
            {
                // Floor, walls and north arrow are drawn only when there is some height below the
                // roof.
                if (storyHeight > 0)
                {
                    // The outline is built again, and a copy is kept for the inner wall line made
                    // further down.
                    Poly2 p2Shape = planData.BuildOutline(false);

                    Poly2 poly2_temp = new Poly2(p2Shape);

                    Poly3 poly = new Poly3(p2Shape);
                    // The floor polygon's point order is reversed before it is drawn.
                    poly.Revert();

                    //--- floor
                    AddVertices(sceneGroup, poly);

                    // The base height is kept before the walls are raised, so the cap of a flat or
                    // attic roof can be placed there.
                    double hOffset = storyHeight;

                    // The walls rise 0.002 above storyHeight. For an attic or attika roof they
                    // also rise by the roof height.
                    storyHeight += (roofData.RoofType != RoofWizardType.Attic) && !roofData.AttikaRoof
                                       ? 0.002
                                       : roofData.Height + 0.002;

                    //--- floor-wall connect
                    for (int i = 0; i < poly.PointCount; i++)
                    {
                        // Each edge becomes a four-point face from the two outline points up to
                        // the raised height; the last edge runs back to point 0.
                        Vector3 p = poly.Points[i];

                        Poly3 polyBase = new Poly3();
                        polyBase.Points.Add(new Vector3(p));
                        // The last edge wraps to point 0, which closes the ring.
                        polyBase.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));

                        polyBase.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));
                        polyBase.Points[polyBase.Points.Count - 1].z = storyHeight;

                        polyBase.Points.Add(new Vector3(p));
                        polyBase.Points[polyBase.Points.Count - 1].z = storyHeight;

                        // Each wall face is added as its own geometry node under the group.
                        AddVertices(sceneGroup, polyBase);
                    }

                    //--- wall planking
                    if (roofData.RoofType == RoofWizardType.Flat || roofData.RoofType == RoofWizardType.Attic)
                    {
                        // The floor's point order is reversed back before the polygon is moved up
                        // to the base height and drawn as the top of a flat or attic roof.
                        poly.Revert();
                        poly.Translate(0, 0, hOffset);
                        AddVertices(sceneGroup, poly);
                    }

                    // Draw the side
                    poly = new Poly3(p2Shape);

                    // Outer wall faces are drawn again with counterclockwise winding, so they face
                    // the other way from the first ring.
                    for (int i = 0; i < poly.PointCount; i++)
                    {
                        Vector3 p = poly.Points[i];

                        Poly3 polyRoof = new Poly3();
                        polyRoof.Points.Add(new Vector3(p));
                        polyRoof.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));

                        polyRoof.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));
                        polyRoof.Points[polyRoof.Points.Count - 1].z = storyHeight;

                        polyRoof.Points.Add(new Vector3(p));
                        polyRoof.Points[polyRoof.Points.Count - 1].z = storyHeight;

                        // Reverse the faces
                        polyRoof.Winding = Util.WindingRule.CounterClockwise;

                        // Each side face is added as its own geometry node.
                        AddVertices(sceneGroup, polyRoof);
                    }

                    // The inner wall line lies 0.01 inside the wall depth.
                    poly2_temp.Inflate(-(0.01 + planData.WallDepth));

                    // The shrunk copy of the outline gives the inner wall line.
                    poly = new Poly3(poly2_temp);

                    // Inner wall faces use clockwise winding.
                    for (int i = 0; i < poly.PointCount; i++)
                    {
                        Vector3 p = poly.Points[i];

                        Poly3 polyBase = new Poly3();
                        polyBase.Points.Add(new Vector3(p));
                        polyBase.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));

                        polyBase.Points.Add(new Vector3(poly.Points[(i < poly.PointCount - 1) ? (i + 1) : 0]));
                        polyBase.Points[polyBase.Points.Count - 1].z = storyHeight;

                        polyBase.Points.Add(new Vector3(p));
                        polyBase.Points[polyBase.Points.Count - 1].z = storyHeight;

                        // Reverse the faces
                        polyBase.Winding = Util.WindingRule.Clockwise;

                        AddVertices(sceneGroup, polyBase);
                    }

                    // Only attic and attika roofs get a top band joining the outer and inner wall
                    // lines.
                    if (roofData.RoofType == RoofWizardType.Attic || roofData.AttikaRoof)
                    {
                        //--- roof-wall connect
                        for (int i = 0; i < poly2_temp.PointCount; i++)
                        {
                            // Edge i joins point i to the next point, wrapping from the last point
                            // back to point 0.
                            int nextIndex = (i < poly2_temp.PointCount - 1) ? (i + 1) : 0;
                            Poly3 polyRoofSide = new Poly3();
                            polyRoofSide.Points.Add(new Vector3(p2Shape.Points[i]));
                            polyRoofSide.Points.Add(new Vector3(p2Shape.Points[nextIndex]));

                            polyRoofSide.Points.Add(new Vector3(poly2_temp.Points[nextIndex]));
                            polyRoofSide.Points.Add(new Vector3(poly2_temp.Points[i]));

                            // Move up to the projected plane.
                            polyRoofSide.Translate(0, 0, storyHeight);

                            // Each band face joins an outer edge to the matching inner edge at the
                            // top height.
                            AddVertices(sceneGroup, polyRoofSide);
                        }
                    }

                    // Place the north arrow
                    Vector3 v = sceneGroup.GetWorldExtends();

                    // The north arrow model is loaded from the application data folder.
                    string m_strFilePath = Path.Combine(GlobalConfig.AppDataPath, "NorthArrow.cyg");
                    northArrow = preview.AddObject(m_strFilePath);

                    // The arrow is turned by the stored alignment, and that alignment is recorded
                    // as the one the arrow carries.
                    northArrow.TransformControl.RotateZ(Brivelin.CyMath.Util.DegreesToRadians(roofData.Alignment));
                    northArrowAlignment = roofData.Alignment;

                    Vector3 vp = sceneGroup.GetWorldPosition();
                    // The arrow is centred on the scene in x and y and lifted by half its own
                    // height.
                    northArrow.TransformControl.MoveTo(vp.x, vp.y, northArrow.GetWorldExtends().z / 2);
                    // The arrow sits one unit outside the scene's half-extent in x and y.
                    northArrow.TransformControl.MoveBy(-v.x / 2 - 1.0, -v.y / 2 - 1.0, 0);

                }
                // The roof node is added to the group only after walls and arrow.
                if (node != null)
                    sceneGroup.AddChild(node);

                // The view saved before the scene was cleared is restored, so a rebuild keeps the
                // user's camera.
                preview.Camera.CopyFrom(lastCamera, false, false);
                preview.Redraw();
                // The new group becomes the preview's current object.
                preview.CurrentObject = sceneGroup;
            }
            catch (Exception ex)
            {
                // Failures while drawing walls and arrow are logged and the method ends.
                Brivelin.PrilaZo.Logging.Log(null, ex);
            }
        }

        /// <summary>
        /// Turns one polygon into one face of a new geometry node with its own material and parents
        /// it under the given group. Exceptions are logged.
        /// </summary>
        private void AddVertices(IGroupNode parent, Poly3 poly3)
        {
            // The work is done on a copy of the polygon passed in.
            Poly3 p_poly3 = new Poly3(poly3);

            IGeometryNode bar = preview.CreateConstructor();

            // Every point of the polygon becomes one vertex of the same face.
            for (int i = 0; i < p_poly3.PointCount; i++)
            {
                // The two extra values are each point's x/y offset from the first point.
                bar.AddVertex(p_poly3.Points[i].x, p_poly3.Points[i].y, p_poly3.Points[i].z,
                                 p_poly3.Points[0].x - p_poly3.Points[i].x,
                                 p_poly3.Points[0].y - p_poly3.Points[i].y);

            }
            try
            {
                // Each call creates a separate material for its face.
                IMaterial mat = preview.CreateMaterial();
                bar.Material = mat;
                bar.Material.DiffuseIntensity = 0.9;
                // The face is made from all vertices added above.
                bar.AddFace();

                // Setting Parent puts the geometry into the given group.
                bar.Parent = parent;

                // Normals are computed before texture coordinates, and the preview caches are
                // invalidated afterwards.
                bar.RecalcNormals();
                bar.RecalcTexcoords(TextureMode.None);
                preview.InvalidateCaches();

            }
            catch (Exception ex)
            {
                // A failure is logged, and the remaining faces are still built by their own calls.
                Brivelin.PrilaZo.Logging.Log(this, ex);
            }
        }

        /// <summary>
        /// Handles a click in the preview: it removes any highlight, and in section mode picks the
        /// clicked roof side, highlights it and shows its values.
        /// </summary>
        private void OnObjectPicked(object sender, IObjectPickedEventArgs e)
        {
            if (highlightedNodes != null)
            {
                // Each highlighted node gets back the single saved material.
                foreach (ISceneNode currentNode in highlightedNodes)
                {
                    currentNode.Material = originalMaterial;
                }
                highlightedNodes.Clear();
            }

            // In global mode a click only removes the highlight.
            if (!this.m_userDefinedPitch.Checked)
            {
                return;
            }
            // Picking a section is ignored in user-defined type mode, and a pick of empty space
            // clears the selection.
            if (e.SubNode == null || e.SubNode.Tag == null || currentRoofType == RoofWizardType.UserDefined)
            {
                selectedSection = null;
            }
            else
            {
                // A click on geometry that is not a solid, or a solid without a roof section,
                // returns without highlighting or updating.
                SolidObj solidObj2 = e.SubNode.Tag as SolidObj;
                if (solidObj2 == null)
                {
                    return;
                }
                selectedSection = (solidObj2.Tag as RoofSection);
                if (selectedSection == null)
                {
                    return;
                }
                // The picked side's index in the cached list; IndexOf gives -1 when the section is
                // not in it.
                selectedSectionIndex = _RoofStyleProperties.RoofSections.IndexOf(selectedSection);

                // The radio buttons are set to show the current roof type.
                SelectRoofTypeButton(currentRoofType);
                highlightedNodes.Add(e.SubNode);
                // The highlight material is made once and shared by every later pick.
                if (highlightMaterial == null)
                {
                    highlightMaterial = preview.CreateMaterial();
                    highlightMaterial.BaseColor = new Color4(Color.Green);
                    highlightMaterial.Transparency = 0.1;
                }
            }
            // If the pick carries no tag, the page neither updates nor highlights.
            if (e.SubNode == null || e.SubNode.Tag == null) return;

            if (e.SubNode != null)
            {
                // The node's material is saved so the next click can put it back.
                originalMaterial = e.SubNode.Material;
                e.SubNode.Material = highlightMaterial;
            }

            // Shows the picked side's pitch and overhang in the editors.
            UpdateDialogData(false);
            preview.Refresh();
        }

        /// <summary>
        /// Reshapes the cached sections for the chosen whole-roof type and plan shape: which
        /// sections become gables or the hipped side, their pitch, heights and overhang, then
        /// shifts purlins and eaves, and after a type change reloads the editors.
        /// </summary>
        private void ApplyRoofType(RoomType _roomType, bool typeChanged)
        {
            // Turning a hall construction is handled like a change of roof type, so the sections
            // are rebuilt rather than only re-pitched.
            if (this.turning && this.roofData.IsHallConstruction)
                typeChanged = true;

            // A new type starts again at the first side, unless the call comes from a turn.
            if (typeChanged && !this.turning)
            {
                this.rotationStep = 0;
            }

            // Indices of sections that become gables, or the hipped side for a pitch roof.
            List<int> creases = new List<int>();

            // Starts at the first side; the branches below may move it.
            this.selectedSectionIndex = 0;
            double baseHeight = 0.0;

            if (roofData == null)
            {
                return;
            }
            // Hipped and mansard roofs treat every section alike.
            if (this.roofData.RoofType == RoofWizardType.Hipped || this.roofData.RoofType == RoofWizardType.Mansard || roofData.RoofType == RoofWizardType.MansardEx)
            {
                baseHeight = this._RoofStyleProperties.RoofSections[0].RoofCreases[0].Height;
                foreach (RoofSection roofSection in this._RoofStyleProperties.RoofSections)
                {
                    if (typeChanged)
                    {
                        // The wizard type is cast to the section type by its integer value.
                        roofSection.Type = (RoofSectionType)roofData.RoofType;
                    }

                    this.sectionHeight = this._RoofStyleProperties.RoofSections[0].RoofCreases[0].Height;
                    // Every section takes the whole-roof pitch.
                    roofSection.RoofCreases[0].Pitch = roofData.Pitch;

                    if (!typeChanged)
                    {
                        // Without a type change, overhang and height come from the editors; a
                        // ceiling of 8.0, stories of 5.5 and no offset give a height of 2.5.
                        roofSection.RoofCreases[0].Overhang = m_overhang.Value;
                        roofSection.RoofCreases[0].Height = m_ceilingHeight.Value - this.storiesHeight - roofOffset;
                    }
                }

            }

            else if (this.roofData.RoofType == RoofWizardType.GableEnd || this.roofData.RoofType == RoofWizardType.HippedGableEnd || this.roofData.RoofType == RoofWizardType.HippedGableEndWithHole)
            {
                // The reference height is the first crease height of a section chosen by plan
                // shape; during a turn it is not read and stays 0.
                if (!this.turning)
                {
                    switch (_roomType)
                    {
                        case RoomType.LShapedRight:
                            baseHeight = this._RoofStyleProperties.RoofSections[2].RoofCreases[0].Height;
                            break;
                        case RoomType.Rectangle:
                            // For a rectangle wider in its first dimension, section 1 is the
                            // reference, otherwise section 0.
                            baseHeight = (planData.CurrentDimensions[0] > planData.CurrentDimensions[1]) ? this._RoofStyleProperties.RoofSections[1].RoofCreases[0].Height : this._RoofStyleProperties.RoofSections[0].RoofCreases[0].Height;
                            break;
                        case RoomType.LShapedLeft:
                            baseHeight = this._RoofStyleProperties.RoofSections[0].RoofCreases[0].Height;
                            break;
                        case RoomType.Porched:
                            baseHeight = this._RoofStyleProperties.RoofSections[2].RoofCreases[0].Height;
                            break;
                        case RoomType.UShaped:
                            baseHeight = this._RoofStyleProperties.RoofSections[0].RoofCreases[0].Height;
                            break;
                        default:
                            break;
                    }
                }
                // A type change first resets all sections to hipped, zero height, a pitch of 45
                // degrees or the hall pitch, and 0.5 overhang; the gable sections get their type
                // below.
                if (typeChanged)
                {
                    foreach (RoofSection roofSection2 in this._RoofStyleProperties.RoofSections)
                    {
                        roofSection2.Type = RoofSectionType.Hipped;
                        roofSection2.RoofCreases[0].Height = 0.0;
                        // 0.7853981633974483 is pi/4 radians, which is 45 degrees.
                        roofSection2.RoofCreases[0].Pitch = roofData.IsHallConstruction ? roofData.HallPitch : 0.7853981633974483;
                        roofSection2.RoofCreases[0].Overhang = 0.5;
                    }
                }
                // Chooses the gable sections per plan shape; a rectangle wider than deep with
                // rotationStep 0 makes sections 1 and 3 gables.
                switch (_roomType)
                {
                    case RoomType.LShapedRight:
                        creases.Add(2);
                        creases.Add(5);
                        this.sectionHeight = this._RoofStyleProperties.RoofSections[2].RoofCreases[0].Height;
                        break;
                    case RoomType.Rectangle:
                        if (planData.CurrentDimensions[0] > planData.CurrentDimensions[1])
                        {
                            // Turning such a rectangle to step 1 or 3 moves the gables to sections
                            // 0 and 2.
                            if (this.rotationStep == 1 || this.rotationStep == 3)
                            {
                                this.selectedSectionIndex = 1;
                                creases.Add(0);
                                creases.Add(2);
                            }
                            else
                            {
                                creases.Add(1);
                                creases.Add(3);
                            }
                        }
                        else
                        {
                            this.selectedSectionIndex = 1;
                            creases.Add(0);
                            creases.Add(2);
                        }
                        break;
                    case RoomType.LShapedLeft:
                        this.selectedSectionIndex = 1;
                        creases.Add(0);
                        creases.Add(3);
                        break;
                    case RoomType.Porched:
                        this.selectedSectionIndex = 1;
                        creases.Add(2);
                        creases.Add(5);
                        creases.Add(7);
                        break;
                    case RoomType.UShaped:
                        this.selectedSectionIndex = 1;
                        creases.Add(0);
                        creases.Add(4);
                        break;
                }
                // On a type change the gable sections take the roof type and the first one gives
                // the section height; otherwise, unless attika, their height comes from the
                // relative height editor, or a fixed value for a hall construction.
                for (int i = 0; i < creases.Count; i++)
                {
                    if (typeChanged)
                    {
                        this._RoofStyleProperties.RoofSections[creases[i]].Type = (RoofSectionType)roofData.RoofType;
                        if (i == 0)
                        {
                            this.sectionHeight = this._RoofStyleProperties.RoofSections[creases[i]].RoofCreases[0].Height;
                        }
                    }
                    else if (!roofData.AttikaRoof)
                    {
                        this._RoofStyleProperties.RoofSections[creases[i]].RoofCreases[0].Height = roofData.IsHallConstruction ? 1.4687 : numRelativeSectionHeight.Value;
                    }
                }
                // Every section that is not a gable takes the attika pitch, the hall pitch or the
                // normal pitch, in that order of precedence.
                for (int j = 0; j < this._RoofStyleProperties.RoofSections.Count; j++)
                {
                    if (!creases.Contains(j))
                    {
                        this._RoofStyleProperties.RoofSections[j].RoofCreases[0].Pitch = roofData.AttikaRoof ? roofData.AttikaRoofPitch : (roofData.IsHallConstruction ? roofData.HallPitch : roofData.Pitch);
                    }
                }

                // An attika roof has no overhang and no crease height on any section.
                if (roofData.AttikaRoof)
                {
                    foreach (RoofSection roofSection2 in this._RoofStyleProperties.RoofSections)
                    {
                        roofSection2.RoofCreases[0].Overhang = 0;
                        roofSection2.RoofCreases[0].Height = 0;
                    }
                }
            }

            else if (this.roofData.RoofType == RoofWizardType.Pitch)
            {
                // This reads the height from the pitch section chosen on the previous call, before
                // the switch below picks the section for the current rotationStep.
                baseHeight = this._RoofStyleProperties.RoofSections[this.pitchSectionIndex].RoofCreases[0].Height;
                // Maps the plan shape and rotationStep to the hipped side; an L-shaped right plan
                // at step 2 gives section 2.
                switch (_roomType)
                {
                    case RoomType.LShapedRight:
                        if (this.rotationStep == 0)
                        {
                            this.pitchSectionIndex = 4;
                        }
                        else if (this.rotationStep == 1)
                        {
                            this.pitchSectionIndex = 5;
                        }
                        else if (this.rotationStep == 2)
                        {
                            this.pitchSectionIndex = 2;
                        }
                        else
                        {
                            this.pitchSectionIndex = 3;
                        }
                        break;
                    case RoomType.Rectangle:
                        if (planData.CurrentDimensions[0] > planData.CurrentDimensions[1])
                        {
                            // For a rectangle wider than deep the step is the section index
                            // itself.
                            this.pitchSectionIndex = this.rotationStep;
                        }
                        else
                        {
                            // When the rectangle is not wider than it is deep, the hipped side is
                            // shifted by one, wrapping step 3 back to 0.
                            this.pitchSectionIndex = ((this.rotationStep == 3) ? 0 : (this.rotationStep + 1));
                        }
                        break;
                    case RoomType.LShapedLeft:
                        if (this.rotationStep == 0)
                        {
                            this.pitchSectionIndex = 4;
                        }
                        else if (this.rotationStep == 1)
                        {
                            this.pitchSectionIndex = 5;
                        }
                        else if (this.rotationStep == 2)
                        {
                            this.pitchSectionIndex = 0;
                        }
                        else
                        {
                            this.pitchSectionIndex = 3;
                        }
                        break;
                    case RoomType.Porched:
                        if (this.rotationStep == 0)
                        {
                            this.pitchSectionIndex = 2;
                        }
                        else if (this.rotationStep == 1)
                        {
                            this.pitchSectionIndex = 5;
                        }
                        else if (this.rotationStep == 2)
                        {
                            this.pitchSectionIndex = 6;
                        }
                        else
                        {
                            this.pitchSectionIndex = 7;
                        }
                        break;
                    case RoomType.UShaped:
                        if (this.rotationStep == 0)
                        {
                            this.pitchSectionIndex = 4;
                        }
                        else if (this.rotationStep == 1)
                        {
                            this.pitchSectionIndex = 7;
                        }
                        else if (this.rotationStep == 2)
                        {
                            this.pitchSectionIndex = 6;
                        }
                        else
                        {
                            this.pitchSectionIndex = 5;
                        }
                        break;
                }
                // The selected side is offset by the rotation and wrapped into the section range.
                // Only one wrap is done, so this relies on pitchSectionIndex + rotationStep being
                // less than twice the section count. For example, with 6 sections, index 5 and
                // step 3 give 8 - 6 = 2.
                this.selectedSectionIndex = this.pitchSectionIndex + this.rotationStep;
                if (this.selectedSectionIndex > this._RoofStyleProperties.RoofSections.Count - 1)
                {
                    this.selectedSectionIndex = this.pitchSectionIndex + this.rotationStep - this._RoofStyleProperties.RoofSections.Count;
                }
                // On a type change or a turn every side becomes a plain pitch side before the
                // chosen one is made hipped.
                if (typeChanged || this.turning)
                {
                    foreach (RoofSection roofSection3 in this._RoofStyleProperties.RoofSections)
                    {
                        roofSection3.Type = RoofSectionType.Pitch;
                    }
                    if (typeChanged)
                    {
                        // After a type change the pitch editor shows the attika pitch or the
                        // normal pitch.
                        m_pitch.Value = roofData.AttikaRoof ? roofData.AttikaRoofPitch : roofData.Pitch;
                    }
                }
                // The chosen side becomes the hipped side.
                this._RoofStyleProperties.RoofSections[this.pitchSectionIndex].Type = RoofSectionType.Hipped;
                if (typeChanged)
                {
                    m_overhang.Value = this._RoofStyleProperties.RoofSections[this.pitchSectionIndex].RoofCreases[0].Overhang;
                }
                // The hipped side takes the editor pitch, and a height of the ceiling less the
                // stories, or 0 for an attika roof.
                this._RoofStyleProperties.RoofSections[this.pitchSectionIndex].RoofCreases[0].Pitch = m_pitch.Value;
                this._RoofStyleProperties.RoofSections[this.pitchSectionIndex].RoofCreases[0].Height = (roofData.AttikaRoof ? 0.0 : (m_ceilingHeight.Value - storiesHeight));
                creases.Add(this.pitchSectionIndex);
                // All sides share one overhang, 0 for an attika roof.
                foreach (RoofSection roofSection4 in this._RoofStyleProperties.RoofSections)
                {
                    roofSection4.RoofCreases[0].Overhang = (roofData.AttikaRoof  ? 0.0 : m_overhang.Value);
                }
            }
            // The purlin and eaves shifts run only after activation and outside a turn, except for
            // an attika roof, which always takes them. Each affected section is moved by its
            // height difference to baseHeight, and for an attika roof the purlin support height is
            // zeroed instead.
            if ((!this.activating && !this.turning) || roofData.AttikaRoof)
            {
                // Walks all sections, but a pitch roof only shifts its hipped side.
                for (int k = 0; k < this._RoofStyleProperties.RoofSections.Count; k++)
                {
                    if (this.roofData.RoofType != RoofWizardType.Pitch || k == this.pitchSectionIndex)
                    {
                        RoofSection roofSection5 = this._RoofStyleProperties.RoofSections[k];
                        // Gable sections are shifted, and for hipped, mansard and attika roofs
                        // every section is.
                        if (creases.Contains(k) || this.roofData.RoofType == RoofWizardType.Hipped || this.roofData.RoofType == RoofWizardType.Mansard ||
                            this.roofData.RoofType == RoofWizardType.MansardEx || roofData.AttikaRoof)
                        {
                            // A section at height 3.0 with a reference height of 2.5 moves its
                            // purlin support and eaves up by 0.5.
                            double heightAboveBase = roofSection5.RoofCreases[0].Height - baseHeight;
                            roofSection5.InferiorPurlin.SuppHeight += roofData.AttikaRoof ?
                                -roofSection5.InferiorPurlin.SuppHeight
                                : heightAboveBase;
                            roofSection5.RoofCreases[0].EavesHeight += heightAboveBase;
                            // The creases are re-initialised and recalculated after the heights
                            // change so that they follow the new support height.
                            roofSection5.InitCreasesOfSection();

                            roofSection5.SetParents();
                            roofSection5.CalcCreases();
                        }
                    }
                }
            }

            // After a type change the editors are reloaded from the sections. heightSectionIndex
            // is taken from the first gable crease, or 0 if there is none.
            if (typeChanged) // Section loaded... Fill the nummeric editors.
            {
                this.heightSectionIndex = 0;
                if (creases.Count > 0)
                {
                    this.heightSectionIndex = creases[0];
                }

                m_overhang.Value = this._RoofStyleProperties.RoofSections[this.heightSectionIndex].RoofCreases[0].Overhang;
                // The ceiling editor shows an absolute height: stories + section height + the
                // user's roof offset.
                m_ceilingHeight.Value = this.storiesHeight + this.sectionHeight + roofOffset;
                // An attika roof shows a fixed relative height; other types show the section
                // height.
                numRelativeSectionHeight.Value = roofData.AttikaRoof ? 0.8 : this.sectionHeight;

                roofData.Height = this.sectionHeight;

                // The pitch comes from the selected side, the overhang from the height section.
                m_pitch.Value = this._RoofStyleProperties.RoofSections[this.selectedSectionIndex].RoofCreases[0].Pitch;
                m_overhang.Value = this._RoofStyleProperties.RoofSections[this.heightSectionIndex].RoofCreases[0].Overhang;
            }
        }




        /// <summary>
        /// Handles a roof type radio button: the type is read from its tag and the page is
        /// refreshed.
        /// </summary>
        private void OnCheckedChanged(object sender, EventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            // Only the button that became checked acts. The one being unchecked raises the same
            // event and is skipped.
            if (radioButton != null && radioButton.Checked)
            {
                // The cast needs a RoofWizardType in Tag, which the constructor assigns.
                currentRoofType = (RoofWizardType)radioButton.Tag;
                OnWizardPageChanged(sender, e);
            }
        }

        /// <summary>
        /// Records which crease is edited; the editors are filled with it on the next update.
        /// </summary>
        private void OnPageChanged(object sender, EventArgs e)
        {
            this.currentCreaseIndex = m_currentCreases.SelectedIndex;
        }

        /// <summary>
        /// Handles a user edit of the roof height by turning it into a change of roofOffset and
        /// refreshing the page.
        /// </summary>
        private void OnHeightValueChanged(object sender, EventArgs e)
        {
            // Changes made by the page itself while the guard is up, such as CreatePreviewObject
            // writing the measured roof top, are ignored here.
            if (this.updatingDialogData)
                return;

            // heightChangePending is set only on the first user edit, when heightChangedByUser is
            // still false.
            this.heightChangePending = !this.heightChangedByUser;
            this.heightChangedByUser = true;
            // The ceiling height carries the accumulated roof offset. The old offset is taken out,
            // the offset grows by the change in roof height, and the new offset is put back in.
            // For example, with the last roof height 8.0, the new one 8.5 and an offset of 0, the
            // offset becomes 0.5 and the ceiling height rises by 0.5.
            this.m_ceilingHeight.Value -= this.roofOffset;
            this.roofOffset += m_roofHeight.Value - this.lastRoofHeight;
            this.m_ceilingHeight.Value += this.roofOffset;
            // This remembers the shown value so that the next edit adds only its own difference to
            // roofOffset.
            this.lastRoofHeight = m_roofHeight.Value;
            // Refreshes the page so the preview moves the roof to the new height.
            OnWizardPageChanged(sender, e);
        }

        /// <summary>
        /// Runs when the wizard finishes: it adds the attic story where one is needed, stores the
        /// ridge height and disposes the preview.
        /// </summary>
        private void NewRoofPage_FinishingWizardPage(object sender, CyFinishDialogEventArgs cea)
        {
            // Without story data there is nothing to add and nothing else is done.
            if (storyData == null)
                return;

            NewRoofData _roofData = (NewRoofData)Data;

            // Attic and attika roofs add an attic story and end here.
            if (_roofData.RoofType == RoofWizardType.Attic || roofData.AttikaRoof)
            {
                BEnvironment _environment = AECManager.GetEnvironment(Brivelin.CyCore.Application.ActiveDocument);
                BStory _story = _environment.CurrentBuilding.CurrentStory;

                // The attic story's height is the relative section height plus the floor height
                // preset, less 0.01.
                storyData.StoryData.Add(new StoryInfo(ResourceHelper.GetString("strAttic"), this.numRelativeSectionHeight.Value + _story.Props.FloorHeightPreset - 0.01));
                if (roofData.AttikaRoof)
                {
                    // For an attika roof each section's first crease height is set to the floor
                    // height preset.
                    foreach (RoofCreaseSet creaseSet in roofData.SectionPropertiesList)
                    {
                        creaseSet.CreaseInfoList[0].Height = _story.Props.FloorHeightPreset;
                    }
                }
                // This return skips the ridge height and the preview disposal below.
                return;
            }

            else if (_roofData.RoofType == RoofWizardType.Flat)
            {
                // A flat roof adds nothing and also leaves the preview as it is.
                return;
            }

            // The trailing list entry lies one past the last story. Selecting it adds an attic
            // whose height is the roof height minus all story heights. For example, with a roof
            // height of 8.5 and stories of 2.75 + 2.75, the attic gets 3.0.
            if (this.m_selectedStory.SelectedIndex == storyData.StoryData.Count)
            {
                double totalStoryHeight = 0;
                for (int i = 0; i < storyData.StoryData.Count; i++)
                {
                    StoryInfo _info = storyData.StoryData[i];
                    totalStoryHeight += _info.Height;
                }
                storyData.StoryData.Add(new StoryInfo(ResourceHelper.GetString("strAttic"), this.m_roofHeight.Value - totalStoryHeight));
            }

            // The ridge height is the roof height editor's value.
            roofData.RidgeHeight = m_roofHeight.Value;

            preview.ClearScene();
            // The preview is disposed here, so this page cannot draw again after finishing.
            this.preview.Dispose();
        }

        /// <summary>
        /// Sets which controls are enabled and visible from the roof type, the mode and the hall
        /// state, updates the group title and labels, and tells the wizard how many pages to skip.
        /// </summary>
        private void UpdateControlStates(NewRoofData data)
        {
            // This ends the re-entry guard that UpdateDialogData raised. Control changes made here
            // do not trigger another update.
            updatingDialogData = true;
            // Overhang is off for attic, flat and attika roofs, and rafter distance, crease
            // choice, story choice and roof height follow it.
            m_overhang.Enabled = data.RoofType != RoofWizardType.Attic && data.RoofType != RoofWizardType.Flat && !roofData.AttikaRoof;
            // Pitch is off only for attic and flat roofs, so an attika roof still has a pitch.
            m_pitch.Enabled = data.RoofType != RoofWizardType.Attic && data.RoofType != RoofWizardType.Flat;
            m_rafterDistance.Enabled = m_overhang.Enabled;
            m_currentCreases.Enabled = m_overhang.Enabled;
            m_selectedStory.Enabled = m_overhang.Enabled;
            m_roofHeight.Enabled = m_overhang.Enabled;
            // The section type combo box works only in section mode and only with a section
            // picked.
            m_roofSectionType.Enabled = !data.GlobalType && selectedSection != null;
            // Roof types can be chosen only in global mode without hall construction, and section
            // mode is not offered for a hall.
            grpRoofType.Enabled = data.GlobalType && !data.IsHallConstruction;
            grpUserDefindef.Enabled = !data.IsHallConstruction;
            lblRafterDistance.Visible = !data.IsHallConstruction;
            m_rafterDistance.Visible = !data.IsHallConstruction;
            // The turn button is shown for pitch roofs and hall constructions, the two cases
            // ApplyRoofType turns by rotationStep.
            btnTurnRight.Visible = data.RoofType == RoofWizardType.Pitch || data.IsHallConstruction;
            // The ceiling height cannot be edited for flat and gable-family roofs, or once the
            // user has set the roof height directly.
            m_ceilingHeight.Enabled = data.RoofType != RoofWizardType.Flat && !heightChangedByUser && data.RoofType != RoofWizardType.GableEnd && data.RoofType != RoofWizardType.HippedGableEnd && data.RoofType != RoofWizardType.HippedGableEndWithHole;
            updatingDialogData = false;

            // Shows whole-roof settings, or the side number one-based; selectedSectionIndex 2
            // gives side 3.
            grpRoofSettings.Text = data.GlobalType ? ResourceHelper.GetString("strSettingsWholeRoof") : ResourceHelper.GetString("strSettingsRoofSide") + (selectedSectionIndex + 1);
            // The relative height editor is shown for attic, the two hipped gable end types and
            // attika roofs, with a label matching the type.
            lblRelativeSectionHeight.Visible = currentRoofType == RoofWizardType.Attic || currentRoofType == RoofWizardType.HippedGableEnd || currentRoofType == RoofWizardType.HippedGableEndWithHole || roofData.AttikaRoof;
            numRelativeSectionHeight.Visible = lblRelativeSectionHeight.Visible;
            lblRelativeSectionHeight.Text = currentRoofType == RoofWizardType.Attic || roofData.AttikaRoof
                                                ? ResourceHelper.GetString("strAtticHeight")
                                                : currentRoofType == RoofWizardType.HippedGableEnd
                                                      ? ResourceHelper.GetString("strHippedGableEndHeight")
                                                      : ResourceHelper.GetString("strHippedGableEndWithHoleHeight");

            if (roofData.RoofType != RoofWizardType.Attic && roofData.RoofType != RoofWizardType.Flat && !roofData.AttikaRoof)
            {
                // Attic, flat and attika roofs skip one following wizard page.
                ParentWizard.PagesToSkipCount = 0;
            }
            else
            {
                ParentWizard.PagesToSkipCount = 1;
            }

            // The attika option can be used only for gable end and pitch roofs.
            m_attikaRoof.Enabled = roofData.RoofType == RoofWizardType.GableEnd || roofData.RoofType == RoofWizardType.Pitch;
            // The attika option exists only for gable-end and pitch roofs. For other types it is
            // forced off.
            if (!m_attikaRoof.Enabled)
            {
                m_attikaRoof.Checked = false;
            }
            updatingDialogData = false;
        }

        /// <summary>
        /// Checks the radio button whose tag matches the type and unchecks the others.
        /// </summary>
        private void SelectRoofTypeButton(RoofWizardType type)
        {
            // The previous flag value is restored, not cleared, so that calling this from inside
            // UpdateDialogData keeps that method's guard in place.
            bool wasUpdating = updatingDialogData;
            updatingDialogData = true;
            // Only direct children of exactly the RadioButton type are touched, so the attika
            // check box is left alone.
            foreach (Control control in grpRoofType.Controls)
            {
                if (control.GetType() == typeof(RadioButton))
                {
                    RadioButton radioButton = (RadioButton)control;
                    radioButton.Checked = (RoofWizardType)radioButton.Tag == type;
                }
            }
            updatingDialogData = wasUpdating;
        }

        /// <summary>
        /// Returns the tag of the first checked radio button in the roof type group.
        /// </summary>
        private RoofWizardType GetSelectedRoofType()
        {
            foreach (Control control in grpRoofType.Controls)
            {
                if (control.GetType() == typeof(RadioButton))
                {
                    RadioButton radioButton = (RadioButton)control;
                    if (radioButton.Checked)
                    {
                        return (RoofWizardType)radioButton.Tag;
                    }
                }
            }
            // When no radio button is checked, the result falls back to a hipped roof.
            return RoofWizardType.Hipped;
        }

        private void OnUserDefinedCheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is disposed here; the base call disposes the
            // control and its child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewRoofPage));
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            this.panelRoof = new System.Windows.Forms.Panel();
            this.grpUserDefindef = new System.Windows.Forms.GroupBox();
            this.m_roofSectionType = new Brivelin.PlugIns.RoofConstruction.RoofSectionTypeComboBox();
            this.m_userDefinedPitch = new System.Windows.Forms.CheckBox();
            this.grpRoofSettings = new System.Windows.Forms.GroupBox();
            this.lblRelativeSectionHeight = new System.Windows.Forms.Label();
            this.numRelativeSectionHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblHeight = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_ceilingHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_pitch = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_overhang = new Brivelin.CyGUI.Controls.NumericEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.grpCommon = new System.Windows.Forms.GroupBox();
            this.lblSubStructure = new System.Windows.Forms.Label();
            this.btnTurnRight = new System.Windows.Forms.Button();
            this.m_optSubStructureMaterial = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.m_chbUpGable = new System.Windows.Forms.CheckBox();
            this.lblAlignment = new System.Windows.Forms.Label();
            this.m_layoutDirection = new System.Windows.Forms.ComboBox();
            this.m_rafterDistance = new Brivelin.CyGUI.Controls.NumericEditor();
            this.lblRafterDistance = new System.Windows.Forms.Label();
            this.m_roofHeight = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_roofHeight1 = new System.Windows.Forms.Label();
            this.m_labelUpperStory = new System.Windows.Forms.Label();
            this.m_selectedStory = new System.Windows.Forms.ComboBox();
            this.grpRoofType = new System.Windows.Forms.GroupBox();
            this.m_attikaRoof = new System.Windows.Forms.CheckBox();
            this.m_optAttic = new System.Windows.Forms.RadioButton();
            this.m_flatRoof = new System.Windows.Forms.RadioButton();
            this.m_pitchRoof = new System.Windows.Forms.RadioButton();
            this.m_hippedRoof_H = new System.Windows.Forms.RadioButton();
            this.m_mansardRoof = new System.Windows.Forms.RadioButton();
            this.m_hippedGableEndRoof = new System.Windows.Forms.RadioButton();
            this.m_gableEndRoof = new System.Windows.Forms.RadioButton();
            this.m_hippedRoof = new System.Windows.Forms.RadioButton();
            this.m_optMansardEx = new System.Windows.Forms.RadioButton();
            this.m_lblCurrentSide = new System.Windows.Forms.Label();
            this.m_currentCreases = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_roofHeight3 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_pitch2 = new Brivelin.CyGUI.Controls.NumericEditor();
            this.m_panelPreview = new System.Windows.Forms.Panel();
            this.preview = new Brivelin.Preview.BrivelinPreview();
            this.panelRoof.SuspendLayout();
            this.grpUserDefindef.SuspendLayout();
            this.grpRoofSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRelativeSectionHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ceilingHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_overhang)).BeginInit();
            this.grpCommon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_optSubStructureMaterial)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rafterDistance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_roofHeight)).BeginInit();
            this.grpRoofType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_roofHeight3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pitch2)).BeginInit();
            this.m_panelPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelRoof
            // 
            this.panelRoof.BackColor = System.Drawing.Color.Transparent;
            this.panelRoof.Controls.Add(this.grpUserDefindef);
            this.panelRoof.Controls.Add(this.grpRoofSettings);
            this.panelRoof.Controls.Add(this.grpCommon);
            this.panelRoof.Controls.Add(this.grpRoofType);
            resources.ApplyResources(this.panelRoof, "panelRoof");
            this.panelRoof.Name = "panelRoof";
            // 
            // grpUserDefindef
            // 
            resources.ApplyResources(this.grpUserDefindef, "grpUserDefindef");
            this.grpUserDefindef.Controls.Add(this.m_roofSectionType);
            this.grpUserDefindef.Controls.Add(this.m_userDefinedPitch);
            this.grpUserDefindef.Name = "grpUserDefindef";
            this.grpUserDefindef.TabStop = false;
            // 
            // m_roofSectionType
            // 
            this.m_roofSectionType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.m_roofSectionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_roofSectionType.FormattingEnabled = true;
            resources.ApplyResources(this.m_roofSectionType, "cboRoofSectionType");
            this.m_roofSectionType.Name = "cboRoofSectionType";
            // 
            // m_userDefinedPitch
            // 
            resources.ApplyResources(this.m_userDefinedPitch, "chkUserDefined");
            this.m_userDefinedPitch.Name = "chkUserDefined";
            this.m_userDefinedPitch.UseVisualStyleBackColor = true;
            this.m_userDefinedPitch.CheckedChanged += new System.EventHandler(this.OnUserDefinedCheckedChanged);
            // 
            // grpRoofSettings
            // 
            resources.ApplyResources(this.grpRoofSettings, "grpRoofSettings");
            this.grpRoofSettings.Controls.Add(this.lblRelativeSectionHeight);
            this.grpRoofSettings.Controls.Add(this.numRelativeSectionHeight);
            this.grpRoofSettings.Controls.Add(this.lblHeight);
            this.grpRoofSettings.Controls.Add(this.label3);
            this.grpRoofSettings.Controls.Add(this.m_ceilingHeight);
            this.grpRoofSettings.Controls.Add(this.m_pitch);
            this.grpRoofSettings.Controls.Add(this.m_overhang);
            this.grpRoofSettings.Controls.Add(this.label2);
            this.grpRoofSettings.Name = "grpRoofSettings";
            this.grpRoofSettings.TabStop = false;
            // 
            // lblRelativeSectionHeight
            // 
            resources.ApplyResources(this.lblRelativeSectionHeight, "lblRelativeSectionHeight");
            this.lblRelativeSectionHeight.BackColor = System.Drawing.Color.Transparent;
            this.lblRelativeSectionHeight.Name = "lblRelativeSectionHeight";
            // 
            // numRelativeSectionHeight
            // 
            this.numRelativeSectionHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.numRelativeSectionHeight, "numRelativeSectionHeight");
            this.numRelativeSectionHeight.MaxValue = 1000;
            this.numRelativeSectionHeight.Name = "numRelativeSectionHeight";
            this.numRelativeSectionHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblHeight
            // 
            this.lblHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.Name = "lblHeight";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Name = "label3";
            // 
            // m_ceilingHeight
            // 
            this.m_ceilingHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_ceilingHeight, "numSectionHeight");
            this.m_ceilingHeight.MaxValue = 1000;
            this.m_ceilingHeight.Name = "numSectionHeight";
            this.m_ceilingHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // m_pitch
            // 
            this.m_pitch.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_pitch, "numPitch");
            this.m_pitch.MaxValue = 1000;
            this.m_pitch.MinValue = 0.001;
            this.m_pitch.Name = "numPitch";
            this.m_pitch.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            // 
            // m_overhang
            // 
            this.m_overhang.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_overhang, "numOverhang");
            this.m_overhang.MaxValue = 1000;
            this.m_overhang.Name = "numOverhang";
            this.m_overhang.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // grpCommon
            // 
            resources.ApplyResources(this.grpCommon, "grpCommon");
            this.grpCommon.Controls.Add(this.lblSubStructure);
            this.grpCommon.Controls.Add(this.btnTurnRight);
            this.grpCommon.Controls.Add(this.m_optSubStructureMaterial);
            this.grpCommon.Controls.Add(this.m_chbUpGable);
            this.grpCommon.Controls.Add(this.lblAlignment);
            this.grpCommon.Controls.Add(this.m_layoutDirection);
            this.grpCommon.Controls.Add(this.m_rafterDistance);
            this.grpCommon.Controls.Add(this.lblRafterDistance);
            this.grpCommon.Controls.Add(this.m_roofHeight);
            this.grpCommon.Controls.Add(this.m_roofHeight1);
            this.grpCommon.Controls.Add(this.m_labelUpperStory);
            this.grpCommon.Controls.Add(this.m_selectedStory);
            this.grpCommon.Name = "grpCommon";
            this.grpCommon.TabStop = false;
            // 
            // lblSubStructure
            // 
            resources.ApplyResources(this.lblSubStructure, "lblSubStructure");
            this.lblSubStructure.Name = "lblSubStructure";
            // 
            // btnTurnRight
            // 
            resources.ApplyResources(this.btnTurnRight, "btnTurnRight");
            this.btnTurnRight.Name = "btnTurnRight";
            this.btnTurnRight.UseVisualStyleBackColor = true;
            this.btnTurnRight.Click += new System.EventHandler(this.BtnTurnRight_Click);
            // 
            // m_optSubStructureMaterial
            // 
            this.m_optSubStructureMaterial.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            valueListItem3.DataValue = "Default Item";
            resources.ApplyResources(valueListItem3, "valueListItem3");
            valueListItem3.ForceApplyResources = "";
            valueListItem4.DataValue = "ValueListItem1";
            resources.ApplyResources(valueListItem4, "valueListItem4");
            valueListItem4.ForceApplyResources = "";
            this.m_optSubStructureMaterial.Items.AddRange(new Infragistics.Win.ValueListItem[] {
                valueListItem3,
                valueListItem4});
            resources.ApplyResources(this.m_optSubStructureMaterial, "optSubStructureMaterial");
            this.m_optSubStructureMaterial.Name = "optSubStructureMaterial";
            // 
            // m_chbUpGable
            // 
            resources.ApplyResources(this.m_chbUpGable, "chkHallConstruction");
            this.m_chbUpGable.Name = "chkHallConstruction";
            this.m_chbUpGable.UseVisualStyleBackColor = true;
            // 
            // lblAlignment
            // 
            resources.ApplyResources(this.lblAlignment, "lblAlignment");
            this.lblAlignment.Name = "lblAlignment";
            // 
            // m_layoutDirection
            // 
            this.m_layoutDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_layoutDirection.FormattingEnabled = true;
            this.m_layoutDirection.Items.AddRange(new object[] {
                resources.GetString("cboAlignment.Items")});
            resources.ApplyResources(this.m_layoutDirection, "cboAlignment");
            this.m_layoutDirection.Name = "cboAlignment";
            this.m_layoutDirection.SelectedIndexChanged += new System.EventHandler(this.OnAlignment_Changed);
            // 
            // m_rafterDistance
            // 
            this.m_rafterDistance.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_rafterDistance, "numRafterDistance");
            this.m_rafterDistance.MaxValue = 1000;
            this.m_rafterDistance.Name = "numRafterDistance";
            this.m_rafterDistance.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // lblRafterDistance
            // 
            resources.ApplyResources(this.lblRafterDistance, "lblRafterDistance");
            this.lblRafterDistance.BackColor = System.Drawing.Color.Transparent;
            this.lblRafterDistance.Name = "lblRafterDistance";
            // 
            // m_roofHeight
            // 
            this.m_roofHeight.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_roofHeight, "numHeight");
            this.m_roofHeight.MaxValue = 1000;
            this.m_roofHeight.Name = "numHeight";
            this.m_roofHeight.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            this.m_roofHeight.ValueChanged += new System.EventHandler(this.OnHeightValueChanged);
            // 
            // m_roofHeight1
            // 
            resources.ApplyResources(this.m_roofHeight1, "lblRoofHeight");
            this.m_roofHeight1.BackColor = System.Drawing.Color.Transparent;
            this.m_roofHeight1.Name = "lblRoofHeight";
            // 
            // m_labelUpperStory
            // 
            resources.ApplyResources(this.m_labelUpperStory, "lblStoryName");
            this.m_labelUpperStory.Name = "lblStoryName";
            // 
            // m_selectedStory
            // 
            this.m_selectedStory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_selectedStory.FormattingEnabled = true;
            this.m_selectedStory.Items.AddRange(new object[] {
                resources.GetString("cboStories.Items")});
            resources.ApplyResources(this.m_selectedStory, "cboStories");
            this.m_selectedStory.Name = "cboStories";
            // 
            // grpRoofType
            // 
            resources.ApplyResources(this.grpRoofType, "grpRoofType");
            this.grpRoofType.Controls.Add(this.m_attikaRoof);
            this.grpRoofType.Controls.Add(this.m_optAttic);
            this.grpRoofType.Controls.Add(this.m_flatRoof);
            this.grpRoofType.Controls.Add(this.m_pitchRoof);
            this.grpRoofType.Controls.Add(this.m_hippedRoof_H);
            this.grpRoofType.Controls.Add(this.m_mansardRoof);
            this.grpRoofType.Controls.Add(this.m_hippedGableEndRoof);
            this.grpRoofType.Controls.Add(this.m_gableEndRoof);
            this.grpRoofType.Controls.Add(this.m_hippedRoof);
            this.grpRoofType.Controls.Add(this.m_optMansardEx);
            this.grpRoofType.Name = "grpRoofType";
            this.grpRoofType.TabStop = false;
            // 
            // m_attikaRoof
            // 
            resources.ApplyResources(this.m_attikaRoof, "chkAttikaRoof");
            this.m_attikaRoof.Name = "chkAttikaRoof";
            this.m_attikaRoof.UseVisualStyleBackColor = true;
            // 
            // m_optAttic
            // 
            resources.ApplyResources(this.m_optAttic, "optAttic");
            this.m_optAttic.Name = "optAttic";
            this.m_optAttic.TabStop = true;
            this.m_optAttic.UseVisualStyleBackColor = true;
            this.m_optAttic.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_flatRoof
            // 
            resources.ApplyResources(this.m_flatRoof, "optFlatRoof");
            this.m_flatRoof.Name = "optFlatRoof";
            this.m_flatRoof.TabStop = true;
            this.m_flatRoof.UseVisualStyleBackColor = true;
            this.m_flatRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_pitchRoof
            // 
            resources.ApplyResources(this.m_pitchRoof, "optPitchRoof");
            this.m_pitchRoof.Name = "optPitchRoof";
            this.m_pitchRoof.TabStop = true;
            this.m_pitchRoof.UseVisualStyleBackColor = true;
            this.m_pitchRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_hippedRoof_H
            // 
            resources.ApplyResources(this.m_hippedRoof_H, "optHippedHole");
            this.m_hippedRoof_H.Name = "optHippedHole";
            this.m_hippedRoof_H.TabStop = true;
            this.m_hippedRoof_H.UseVisualStyleBackColor = true;
            this.m_hippedRoof_H.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_mansardRoof
            // 
            resources.ApplyResources(this.m_mansardRoof, "optMansard");
            this.m_mansardRoof.Name = "optMansard";
            this.m_mansardRoof.TabStop = true;
            this.m_mansardRoof.UseVisualStyleBackColor = true;
            this.m_mansardRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_hippedGableEndRoof
            // 
            resources.ApplyResources(this.m_hippedGableEndRoof, "optPartialHip");
            this.m_hippedGableEndRoof.Name = "optPartialHip";
            this.m_hippedGableEndRoof.TabStop = true;
            this.m_hippedGableEndRoof.UseVisualStyleBackColor = true;
            this.m_hippedGableEndRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_gableEndRoof
            // 
            resources.ApplyResources(this.m_gableEndRoof, "optGableEnd");
            this.m_gableEndRoof.Name = "optGableEnd";
            this.m_gableEndRoof.TabStop = true;
            this.m_gableEndRoof.UseVisualStyleBackColor = true;
            this.m_gableEndRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_hippedRoof
            // 
            resources.ApplyResources(this.m_hippedRoof, "optHippedRoof");
            this.m_hippedRoof.Name = "optHippedRoof";
            this.m_hippedRoof.TabStop = true;
            this.m_hippedRoof.Tag = "0";
            this.m_hippedRoof.UseVisualStyleBackColor = true;
            this.m_hippedRoof.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_optMansardEx
            // 
            resources.ApplyResources(this.m_optMansardEx, "optMansardEx");
            this.m_optMansardEx.Name = "optMansardEx";
            this.m_optMansardEx.TabStop = true;
            this.m_optMansardEx.UseVisualStyleBackColor = true;
            this.m_optMansardEx.CheckedChanged += new System.EventHandler(this.OnCheckedChanged);
            // 
            // m_lblCurrentSide
            // 
            resources.ApplyResources(this.m_lblCurrentSide, "lblCurrentCrease");
            this.m_lblCurrentSide.Name = "lblCurrentCrease";
            // 
            // m_currentCreases
            // 
            this.m_currentCreases.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.m_currentCreases, "cboCurrentCrease");
            this.m_currentCreases.Name = "cboCurrentCrease";
            this.m_currentCreases.SelectedIndexChanged += new System.EventHandler(this.OnPageChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_roofHeight3
            // 
            this.m_roofHeight3.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_roofHeight3, "numericEditor3");
            this.m_roofHeight3.MaxValue = 1000;
            this.m_roofHeight3.MinValue = 0.001;
            this.m_roofHeight3.Name = "numericEditor3";
            this.m_roofHeight3.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Length;
            // 
            // m_pitch2
            // 
            this.m_pitch2.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.m_pitch2, "num");
            this.m_pitch2.MaxValue = 1000;
            this.m_pitch2.MinValue = 0.001;
            this.m_pitch2.Name = "num";
            this.m_pitch2.ValueType = Brivelin.CyGUI.Controls.NumericValueType.Angle;
            // 
            // m_panelPreview
            // 
            resources.ApplyResources(this.m_panelPreview, "pnlPreview");
            this.m_panelPreview.Controls.Add(this.preview);
            this.m_panelPreview.Name = "pnlPreview";
            // 
            // preview
            // 
            this.preview.AllowBrivelinTransfer = false;
            this.preview.AllowDrop = true;
            this.preview.BackColor = System.Drawing.Color.Transparent;
            this.preview.BackgroundBottomColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(210)))), ((int)(((byte)(247)))));
            this.preview.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(210)))), ((int)(((byte)(247)))));
            this.preview.BackgroundHighColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(127)))), ((int)(((byte)(255)))));
            this.preview.BackgroundLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.preview.BackgroundMode = Brivelin.CyVisu.Public.BackgroundMode.None;
            this.preview.BackgroundTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(102)))));
            this.preview.BackpicURL = "";
            this.preview.CurrentObject = null;
            this.preview.DisplayMode = Brivelin.CyVisu.Public.DisplayMode.ComparingTexture;
            resources.ApplyResources(this.preview, "brivelinPreview");
            this.preview.DrawSnapGhost = true;
            this.preview.FixedLineColor = System.Drawing.Color.Black;
            this.preview.FixedLines = false;
            this.preview.InternalLightsOn = true;
            this.preview.MaterialBasePath = "";
            this.preview.MeasurementFactor = 1;
            this.preview.MeasurementLabel = "m";
            this.preview.MeasurementsVisible = true;
            this.preview.MenuEnabled = true;
            this.preview.Name = "brivelinPreview";
            this.preview.ObjectBasePath = "";
            this.preview.ObjectsLightsOn = false;
            this.preview.ObjectURL = "";
            this.preview.Ortho = false;
            this.preview.PhiPsiLocked = false;
            this.preview.PickRadius = 7.5D;
            this.preview.RayAntialias = Brivelin.Preview.AntialiasMode.Sampling_2x2;
            this.preview.ShowFaceNormals = false;
            this.preview.ShowVertexNormals = false;
            this.preview.SnapEditing = false;
            this.preview.SnapEnabled = true;
            this.preview.SnapPointColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.preview.SnapPointHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.preview.SnapPointRadius = 16;
            this.preview.SnapPointsVisible = false;
            this.preview.SnapPointTransparency = 0.25D;
            this.preview.SnapRadius = 0.3D;
            this.preview.SnapsOn = ((Brivelin.CyVisu.Public.SnapFlags)(((Brivelin.CyVisu.Public.SnapFlags.EndPoint | Brivelin.CyVisu.Public.SnapFlags.MidPoint) 
                | Brivelin.CyVisu.Public.SnapFlags.CrossPoint)));
            this.preview.TextureBasePath = "";
            this.preview.UIEnabled = true;
            this.preview.ViewLocked = false;
            this.preview.Zoom = 100;
            this.preview.ObjectClicked += new Brivelin.Preview.PickedEventFunc(this.OnObjectPicked);
            // 
            // NewRoofPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(210)))), ((int)(((byte)(246)))));
            this.Controls.Add(this.m_panelPreview);
            this.Controls.Add(this.m_lblCurrentSide);
            this.Controls.Add(this.panelRoof);
            this.Controls.Add(this.m_currentCreases);
            this.Name = "NewRoofPage";
            this.FinishingWizardPage += new Brivelin.CyGUI.Base.CyFinishDialogEventHandler(this.NewRoofPage_FinishingWizardPage);
            this.panelRoof.ResumeLayout(false);
            this.grpUserDefindef.ResumeLayout(false);
            this.grpRoofSettings.ResumeLayout(false);
            this.grpRoofSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numRelativeSectionHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ceilingHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_overhang)).EndInit();
            this.grpCommon.ResumeLayout(false);
            this.grpCommon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_optSubStructureMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_rafterDistance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_roofHeight)).EndInit();
            this.grpRoofType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_roofHeight3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pitch2)).EndInit();
            this.m_panelPreview.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Panel m_panelPreview;
        private System.Windows.Forms.GroupBox grpRoofType;
        private System.Windows.Forms.RadioButton m_hippedRoof_H;
        private System.Windows.Forms.RadioButton m_pitchRoof;
        private System.Windows.Forms.RadioButton m_flatRoof;
        private System.Windows.Forms.RadioButton m_hippedGableEndRoof;
        private System.Windows.Forms.RadioButton m_gableEndRoof;
        private System.Windows.Forms.RadioButton m_hippedRoof;
        private System.Windows.Forms.RadioButton m_mansardRoof;
        private System.Windows.Forms.RadioButton m_optAttic;
        private System.Windows.Forms.RadioButton m_optMansardEx;
        private System.Windows.Forms.Label m_lblCurrentSide;
        /// <summary>
        /// Its selected index becomes currentCreaseIndex through OnPageChanged.
        /// </summary>
        private System.Windows.Forms.ComboBox m_currentCreases;
        #endregion
        private System.Windows.Forms.GroupBox grpRoofSettings;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Shows an absolute height: the stories below plus the roof height plus the user offset.
        /// </summary>
        private NumericEditor m_ceilingHeight;
        private NumericEditor m_roofHeight3;
        private NumericEditor m_pitch;
        private System.Windows.Forms.Label label2;
        private NumericEditor m_overhang;
        private NumericEditor m_pitch2;
        private System.Windows.Forms.Label m_roofHeight1;
        private System.Windows.Forms.Label m_labelUpperStory;
        /// <summary>
        /// Lists the stories followed by one trailing entry from the resources; selecting that
        /// entry means a roof on top of all stories.
        /// </summary>
        private System.Windows.Forms.ComboBox m_selectedStory;
        private System.Windows.Forms.Panel panelRoof;
        private System.Windows.Forms.GroupBox grpUserDefindef;
        /// <summary>
        /// Checked means section mode, in which sides are picked in the preview and edited one by
        /// one.
        /// </summary>
        private System.Windows.Forms.CheckBox m_userDefinedPitch;
        /// <summary>
        /// Its index is cast to RoofSectionType for a side and to RoofWizardType for the current
        /// type.
        /// </summary>
        private Brivelin.PlugIns.RoofConstruction.RoofSectionTypeComboBox m_roofSectionType;
        private System.Windows.Forms.GroupBox grpCommon;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Holds 72 compass entries in 5-degree steps, filled in OnInitDialogPage.
        /// </summary>
        private System.Windows.Forms.ComboBox m_layoutDirection;
        /// <summary>
        /// Checked means hall construction, which forces a gable end roof with its own pitch.
        /// </summary>
        private System.Windows.Forms.CheckBox m_chbUpGable;
        private System.Windows.Forms.Label lblAlignment;
        private NumericEditor m_rafterDistance;
        private System.Windows.Forms.Label lblRafterDistance;
        /// <summary>
        /// Disposed when the wizard finishes a roof that is neither flat, attic nor attika.
        /// </summary>
        internal Brivelin.Preview.BrivelinPreview preview;
        /// <summary>
        /// Roof top height; a user edit moves the roof through roofOffset and turns on
        /// heightChangedByUser.
        /// </summary>
        private NumericEditor m_roofHeight;
        private System.Windows.Forms.Label lblHeight;
        /// <summary>
        /// Attika roof option, enabled only for gable end and pitch roofs.
        /// </summary>
        private System.Windows.Forms.CheckBox m_attikaRoof;
        private System.Windows.Forms.Label lblSubStructure;
        /// <summary>
        /// Steps rotationStep to turn a pitch roof or a hall construction.
        /// </summary>
        private System.Windows.Forms.Button btnTurnRight;
        private System.Windows.Forms.Label lblRelativeSectionHeight;
        /// <summary>
        /// Relative height used for attic and attika roofs and the hipped gable end types.
        /// </summary>
        private NumericEditor numRelativeSectionHeight;
        /// <summary>
        /// Index 0 means a wooden construction.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraOptionSet m_optSubStructureMaterial;
        
        /// <summary>
        /// Turns the roof by one step and rebuilds it with the turning flag raised.
        /// </summary>
        private void BtnTurnRight_Click(object sender, EventArgs e)
        {
            this.turning = true;
            // Each click steps rotationStep down through 3, 2, 1, 0 and then back to 3. The
            // turning flag, which is set around the update, keeps ApplyRoofType from resetting the
            // step to 0.
            this.rotationStep--;
            if (this.rotationStep < 0)
            {
                this.rotationStep = 3;
            } 
            // Reads the controls and rebuilds the preview, during which ApplyRoofType picks the
            // side for the new step.
            UpdateDialogData(true);
            // Lowered right after the update, so later changes are treated as type changes again.
            this.turning = false;
        }

        /// <summary>
        /// Turns the north arrow when the alignment changes and stores the new alignment in
        /// degrees.
        /// </summary>
        private void OnAlignment_Changed(object sender, EventArgs e)
        {
            // Alignment changes made by the page itself, such as presenting data, are ignored.
            if (this.updatingDialogData)
                return;

            NewRoofData _roofData = Data as NewRoofData;
            // Needs the data and an arrow already drawn in the scene; otherwise only the list
            // changes.
            if ((_roofData != null) && (sceneGroup != null) && (northArrow != null))
            {
                // This converts the list index back to degrees with the same 5-degree step used
                // when the list was filled. For example, index 18 stores 90.
                _roofData.Alignment = this.m_layoutDirection.SelectedIndex * 5;
                this.northArrow.HardCenterObject();
                // The arrow is rotated by the difference between the new and the previous
                // alignment, because it already carries the earlier rotation. For example, going
                // from 30 to 45 degrees turns it by a further 15 degrees.
                northArrow.TransformControl.Rotate(northArrow.GetWorldPosition(), Vector3.unitZ, Brivelin.CyMath.Util.DegreesToRadians(_roofData.Alignment) - Brivelin.CyMath.Util.DegreesToRadians(northArrowAlignment));
                // This must follow the rotation so that the next change is measured from what is
                // now shown.
                northArrowAlignment = _roofData.Alignment;
                // Redraws the preview so the turned arrow is shown.
                preview.Redraw();
            }
        }
    }
}
