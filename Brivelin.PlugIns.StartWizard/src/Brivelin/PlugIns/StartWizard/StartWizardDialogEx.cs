/*
 * Borderless start dialog that offers a new project, a roof section wizard, launch-videos, cancel
 * and a carousel of project images. The constructor reads images and texts from VersionResources,
 * falling back to the designer's images or bundled bitmaps, and the button images swap on hover.
 * Each choice closes the dialog and records a StartWizardClosingReason, which is read through
 * ClosingReason. A carousel click also raises CarouselClicked with the stored file name. The form
 * can be dragged by its background, and ShowAgain reports the state of the hide checkbox.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Brivelin.CyCore;
using Brivelin.CyGUI.Controls;
using Brivelin.PrilaZo;

namespace Brivelin.PlugIns.StartWizard
{
    public sealed partial class StartWizardDialogEx : Form
    {
        private readonly Image _projectWizardBtnImage;
        private readonly Image _projectWizardBtnMoverImage;
        private readonly Image _showCloudsBtnImage;
        private readonly Image _showCloudsBtnMoverImage;
        Image _roofSectionImage;
        Image _roofSectionImageMover;

        /// <summary>
        /// Maps a carousel item index to the string paired with its image, which is used as tooltip
        /// text and as the file to load. Only the image constructor fills it.
        /// </summary>
        private readonly Dictionary<int, string> _carouselLoadImagesFileNames;

        private StartWizardClosingReason _closingReason;
        internal event CarouselItemClicked CarouselClicked;

        private Point _startMovePoint;

        public StartWizardDialogEx()
        {
            InitializeComponent();

            carousel1.OnCarouselItemClicked += carousel1_OnCarouselItemClicked;
            carousel1.CarouselItemPicked += carousel1_CarouselItemPicked;

            // initialize the carousel
            carousel1.LockDisplay = true;
            // These lines and the LockDisplay line above override the designer's carousel
            // settings.
            carousel1.EllipticFactor = 0;
            carousel1.Mirror = true;
            carousel1.PraesentationMode = false;
            carousel1.PreviewBackColor = Color.White;
            
            btnNewRoofSection.MouseEnter += ButtonControl_MouseEnter;

            // All resource reads happen between ReadOpen and ReadClose. The form is assigned the
            // loaded values only after ReadClose.
            VersionResources.ReadOpen();

            // try to read the resources
            Image bkImage = VersionResources.ReadValue<Image>("imgWizardStartBkImage", null);

            // try to read the images
            _projectWizardBtnImage = VersionResources.ReadValue<Image>("imgWizardButtonProject", null) ?? btnNewProject.BackgroundImage;
            _projectWizardBtnMoverImage = VersionResources.ReadValue<Image>("imgWizardButtonProjectMover", null) ?? ResourceHelper.LoadBitmap("imgButtonProjectWizardMover");

            _showCloudsBtnImage = VersionResources.ReadValue<Image>("imgWizardButtonShowVideos", null) ?? btnLaunchVideos.BackgroundImage;
            _showCloudsBtnMoverImage = VersionResources.ReadValue<Image>("imgWizardButtonShowVideosMover", null) ?? ResourceHelper.LoadBitmap("imgButtonShowVideosMover");

            _roofSectionImage = VersionResources.ReadValue<Image>("imgWizardButtonRoofSection", null) ?? btnLaunchVideos.BackgroundImage;
            _roofSectionImageMover = VersionResources.ReadValue<Image>("imgWizardButtonRoofSectionMover", null) ?? ResourceHelper.LoadBitmap("imgButtonShowVideosMover");

            // try to read the text
            string buttonText = VersionResources.ReadValue<string>("strWizardBtnVideos", null);

            if (buttonText != null)
                btnLaunchVideos.Text = buttonText;

            buttonText = VersionResources.ReadValue<string>("strWizardBtnProject", null);

            if (buttonText != null)
                btnNewProject.Text = buttonText;

            buttonText = VersionResources.ReadValue<string>("strWizardBtnRoofSection", null);
            if (buttonText != null)
                btnNewRoofSection.Text = buttonText;

            // Without a resource text, the label keeps its designer text prefixed by the caption
            // and a space.
            lblWizard.Text = VersionResources.ReadValue<string>("strWizardMainText", null) ?? (VersionResources.Caption + " " + lblWizard.Text);

            VersionResources.ReadClose();

            // assign values
            if (bkImage != null)
                BackgroundImage = bkImage;

            if (_showCloudsBtnImage != null)
                btnLaunchVideos.BackgroundImage = _showCloudsBtnImage;

            if (_projectWizardBtnImage != null)
                btnNewProject.BackgroundImage = _projectWizardBtnImage;

            if (_roofSectionImage != null)
                btnNewRoofSection.BackgroundImage = _roofSectionImage;

            // The checkbox shows the inverse of the stored ShowWizard message state, and ShowAgain
            // inverts it back.
            chkHideDialog.Checked = !Brivelin.CyCore.Application.Settings.Message.MessageStates["Brivelin.PlugIns.StartWizard.ShowWizard"];
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartWizardDialogEx"/> class.
        /// </summary>
        /// <param name="carouselImages">The Images and Captions for the carousel.</param>
        public StartWizardDialogEx(Dictionary<Image, string> carouselImages) : 
            this()
        {
            // Pairs are taken in enumeration order, and the counter gives each caption the same
            // index as its image in the list.
            var images = new List<Image>();
            int i = 0;
            _carouselLoadImagesFileNames = new Dictionary<int, string>();
            
            foreach (KeyValuePair<Image, string> pair in carouselImages)
            {
                images.Add(pair.Key);
                _carouselLoadImagesFileNames.Add(i++, pair.Value);
            }
            // This is integer division: 12 images give an elliptic factor of 2, and fewer than 5
            // images give 0.
            carousel1.EllipticFactor = images.Count/5;

            if (images.Count > 0)
            {
                // With fewer than 10 images an extra size argument is passed: twice the first
                // image's width in whole hundreds of pixels. A 450 pixel wide image gives 2 * 4 =
                // 8.
                if (images.Count < 10)
                    carousel1.CreateCarouselItems(images, 2 * (images[0].Width / 100));
                else
                    carousel1.CreateCarouselItems(images);
            }
        }

        private void carousel1_CarouselItemPicked(object sender, CarouselItemClickedEventArgs e)
        {
            string caption;
            // An unknown index leaves caption null, and GetFileNameWithoutExtension then returns
            // null, so only the prefix text remains.
            _carouselLoadImagesFileNames.TryGetValue(e.Index, out caption);
            carousel1.ToolTipText = ResourceHelper.GetString("strLoadProject") + System.IO.Path.GetFileNameWithoutExtension(caption);
        }

  

        private void carousel1_OnCarouselItemClicked(object sender, CarouselItemClickedEventArgs e)
        {
            Close();
            _closingReason = StartWizardClosingReason.LoadProject;
            Visible = false;
     
            string loadFileName;
             // An unknown index sends a null ItemName to CarouselClicked subscribers.
             _carouselLoadImagesFileNames.TryGetValue(e.Index, out loadFileName  );
           
            e.ItemName = loadFileName;

            // Subscribers receive the carousel's own event args, which now carry the file name in
            // ItemName.
            if (CarouselClicked != null)
                CarouselClicked(this, e);
        }

        private void ButtonControl_MouseEnter(object sender, EventArgs e)
        {
            var buttonControl = sender as Button;

            // Only the three image buttons use this handler. Any button that is neither the
            // project button nor the videos button gets the roof section hover image.
            if (buttonControl != null)
                buttonControl.BackgroundImage = ReferenceEquals(buttonControl, btnNewProject)
                                                    ? _projectWizardBtnMoverImage
                                                    : (ReferenceEquals(buttonControl, btnLaunchVideos)
                                                          ? _showCloudsBtnMoverImage
                                                          : _roofSectionImageMover);
        }

        private void ButtonControl_MouseLeave(object sender, EventArgs e)
        {
            var buttonControl = sender as Button;

            if (buttonControl != null)
                buttonControl.BackgroundImage = ReferenceEquals(buttonControl, btnNewProject)
                                                    ? _projectWizardBtnImage
                                                    : (ReferenceEquals(buttonControl, btnLaunchVideos)
                                                           ? _showCloudsBtnImage
                                                           : _roofSectionImage);
        }

        /// <summary>
        /// Also handles btnCancel, which ends in Cancel like any other unmatched sender.
        /// </summary>
        private void Buttons_Clicked(object sender, EventArgs e)
        {
            var buttonControl = sender as Button;

            Close();

            if (ReferenceEquals(buttonControl, btnLaunchVideos))
            {
                _closingReason = StartWizardClosingReason.RunVideos;

                return;
            }

            if (ReferenceEquals(buttonControl, btnNewProject))
            {
                _closingReason = StartWizardClosingReason.ProjectWizard;

                return;
            }

            if (ReferenceEquals(buttonControl, btnNewRoofSection))
            {
                _closingReason = StartWizardClosingReason.RoofSectionWizard;
                return;
            }

            _closingReason = StartWizardClosingReason.Cancel;
        }

        private void DialogEx_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
                return;

            // Escape sets the Cancel dialog result but leaves _closingReason unchanged.
            DialogResult = DialogResult.Cancel;

            Close();
        }

        private void DialogEx_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button keeps the grabbed point under the cursor. If the press
            // was at client (30, 10) and the cursor is at screen (500, 300), the form moves to
            // (470, 290).
            if (MouseButtons != MouseButtons.Left)
                return;

            Point pt = MousePosition;

            pt.Offset(_startMovePoint.X, _startMovePoint.Y);

            Location = pt;
        }

        private void DialogEx_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the negated client position of the press, so MouseMove can add it to the
            // screen cursor position.
            _startMovePoint = new Point(-e.X, -e.Y);
        }

        internal StartWizardClosingReason ClosingReason
        {
            get { return _closingReason; }
        }

        internal bool ShowAgain
        {
            // True when the hide checkbox is cleared.
            get { return !chkHideDialog.Checked; }
        }



    }
}
