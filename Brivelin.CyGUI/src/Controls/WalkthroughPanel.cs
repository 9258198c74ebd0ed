/*
 * Builds a 7 by 3 grid of ten repeating buttons under a 12-pixel header. The grid index of each
 * button selects which of the ten movement events it raises. Each repeated MouseClick passes the
 * button's elapsed time on to that event. ActionDone and ProcessingDialogKey from the buttons are
 * raised again with the panel as sender. A small header button toggles Minimized. Minimized hides
 * the grid and shrinks the panel to the header, remembering the expanded height for later restore.
 * UpdateInterval is pushed down to every button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Brivelin.CyGUI.Controls
{
    /// <summary>
    /// The walkthrough navigation of a 3D view: buttons that move the viewer (forward, back, left, right, up,
    /// down) and turn the view (left, right, up, down). While a button is held it raises its movement event
    /// every <see cref="UpdateInterval"/> milliseconds with the time elapsed since the last event. The panel
    /// can be minimized to its header.
    /// </summary>
    public class WalkthroughPanel : UserControl
    {
        /// <summary>
        /// The int value is the elapsed time in milliseconds that the button reports.
        /// </summary>
        public delegate void MovementEventHandler(object sender, int value);

        private const int ButtonSize = 24;
        private const int HeaderHeight = 12;

        private readonly WalkthroughButton[] buttons;
        private readonly Button minimizeButton;
        private bool minimized;
        /// <summary>
        /// Field initializers run before the constructor body, so each button created there starts
        /// with this 100 ms interval.
        /// </summary>
        private int updateInterval = 100;
        /// <summary>
        /// Captured on each minimize, so a height set while expanded is restored rather than the
        /// initial one.
        /// </summary>
        private int expandedHeight;

        public event MovementEventHandler MoveViewForward;
        public event MovementEventHandler MoveViewBack;
        public event MovementEventHandler MoveViewLeft;
        public event MovementEventHandler MoveViewRight;
        public event MovementEventHandler MoveViewUp;
        public event MovementEventHandler MoveViewDown;
        public event MovementEventHandler RotateViewLeft;
        public event MovementEventHandler RotateViewRight;
        public event MovementEventHandler RotateViewUp;
        public event MovementEventHandler RotateViewDown;

        /// <summary>
        /// Occurs when a held button is released.
        /// </summary>
        public event EventHandler ActionDone;
        public event EventHandler MinimizeChanged;
        public event KeyEventHandler ProcessingDialogKey;

        public WalkthroughPanel()
        {
            // Button grid: column, row and the movement it raises.
            int[,] layout = { { 1, 0 }, { 1, 2 }, { 0, 1 }, { 2, 1 }, { 4, 0 }, { 4, 2 }, { 3, 1 }, { 5, 1 }, { 6, 0 }, { 6, 2 } };
            // The index i ties three lists together: these names, the layout rows and the handler
            // array in OnMovement. Their orders must stay the same. For example, index 0 (walk
            // forward) sits at column 1, row 0, and index 9 (turn down) at column 6, row 2.
            string[] names = { "imgWalkForward", "imgWalkBack", "imgWalkLeft", "imgWalkRight", "imgWalkUp", "imgWalkDown",
                               "imgTurnLeft", "imgTurnRight", "imgTurnUp", "imgTurnDown" };
            buttons = new WalkthroughButton[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                WalkthroughButton button = new WalkthroughButton();
                button.Name = names[i];
                button.Size = new Size(ButtonSize, ButtonSize);
                // Example: index 3 (walk right) is at column 2, row 1, giving (48, 12 + 24) = (48,
                // 36).
                button.Location = new Point(layout[i, 0] * ButtonSize, HeaderHeight + layout[i, 1] * ButtonSize);
                button.NormalImage = ResourceHelper.LoadBitmap(names[i]);
                button.ContinousEvents = true;
                button.EventInterval = updateInterval;
                // A C# for loop has one variable shared by all iterations. Without this copy every
                // lambda would see the final value 10, which is out of range for the handler
                // array.
                int index = i;
                // With ContinousEvents set, MouseClick repeats while the button is held, each time
                // with the elapsed time.
                button.MouseClick += (s, e) => OnMovement(index, e.DeltaTime);
                button.ActionDone += (s, e) => { if (ActionDone != null) ActionDone(this, e); };
                button.ProcessingDialogKey += (s, e) => { if (ProcessingDialogKey != null) ProcessingDialogKey(this, e); };
                buttons[i] = button;
                Controls.Add(button);
            }
            minimizeButton = new Button();
            minimizeButton.FlatStyle = FlatStyle.Flat;
            minimizeButton.FlatAppearance.BorderSize = 0;
            // Places the minimize button in the top right corner of the header: x = 168 - 12 =
            // 156, size 12 by 12.
            minimizeButton.Bounds = new Rectangle(7 * ButtonSize - HeaderHeight, 0, HeaderHeight, HeaderHeight);
            minimizeButton.Click += (s, e) => Minimized = !Minimized;
            Controls.Add(minimizeButton);
            // 12 + 3 * 24 = 84, so the panel starts at 168 by 84.
            expandedHeight = HeaderHeight + 3 * ButtonSize;
            Size = new Size(7 * ButtonSize, expandedHeight);
        }

        /// <summary>
        /// Milliseconds between the movement events of a held button.
        /// </summary>
        [Category("Behavior"), DefaultValue(100)]
        public int UpdateInterval
        {
            get { return updateInterval; }
            set
            {
                updateInterval = value;
                // The buttons array is filled in the constructor, so the loop always has all ten
                // buttons.
                foreach (WalkthroughButton button in buttons)
                    button.EventInterval = value;
            }
        }

        /// <summary>
        /// True shows only the header with the button that expands the panel again.
        /// </summary>
        [Category("Appearance"), DefaultValue(false)]
        public bool Minimized
        {
            get { return minimized; }
            set
            {
                // Setting the same value does nothing. This keeps MinimizeChanged to real changes
                // and keeps expandedHeight from being overwritten with the header height.
                if (minimized == value)
                    return;
                minimized = value;
                // Must run before Height shrinks, or the header height would be remembered as the
                // expanded height.
                if (minimized)
                    expandedHeight = Height;
                foreach (WalkthroughButton button in buttons)
                    button.Visible = !minimized;
                Height = minimized ? HeaderHeight : expandedHeight;
                if (MinimizeChanged != null)
                    MinimizeChanged(this, EventArgs.Empty);
            }
        }

        private void OnMovement(int index, int deltaTime)
        {
            // The array is built on each call, so it reads the current subscribers. Its order
            // matches the names in the constructor.
            MovementEventHandler[] handlers = { MoveViewForward, MoveViewBack, MoveViewLeft, MoveViewRight, MoveViewUp,
                                                MoveViewDown, RotateViewLeft, RotateViewRight, RotateViewUp, RotateViewDown };
            // A movement with no subscriber is dropped.
            if (handlers[index] != null)
                handlers[index](this, deltaTime);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Paints the header bar on every paint, including when minimized, where the header is
            // the only visible part.
            using (Brush brush = new SolidBrush(SystemColors.ActiveCaption))
                e.Graphics.FillRectangle(brush, 0, 0, Width, HeaderHeight);
        }
    }
}
