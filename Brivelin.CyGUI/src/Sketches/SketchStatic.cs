using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Brivelin.CyMath;
using Brivelin.CyGUI.Drawing;

namespace Brivelin.CyGUI.Sketches
{
    /// <summary>
    /// Statischer Sketch, der Beschriftungen zu Controls darstellt und bei Klick das zugehörige Control fokussiert.
    /// </summary>
    public class SketchStatic : PictureBox, ISketchStatic
    {
        private Control active;
        private System.ComponentModel.Container components;
        private SketchItemList items = new SketchItemList();

        /// <summary>
        /// Erstellt ein neues SketchStatic.
        /// </summary>
        public SketchStatic()
        {
            InitComponents();
        }

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ermittelt das Element an der angegebenen Position.
        /// </summary>
        /// <param name="x">x-Wert zur Überprüfung.</param>
        /// <param name="y">y-wert zur Überprüfung.</param>
        private SketchItem NextItem(int x, int y)
        {
            // Hit-testing compares raw client pixels with item Position and Size, so items are
            // positioned in control pixels.
            double dx = x;
            double dy = y;
            // The first matching item in insertion order wins when label rectangles overlap.
            foreach (SketchItem item in items)
            {
                double itemx = item.Position.x;
                double itemy = item.Position.y;
                if (item.Text.IndexOf("#ELLIPSE#") >= 0)
                {
                    itemx -= (int)item.Size.x / 2;
                    itemy -= (int)item.Size.y / 2;
                }
                if (dx >= itemx &&
                    dx <= itemx + item.Size.x &&
                    dy >= itemy &&
                    dy <= itemy + item.Size.y)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Anzahl aller Ellemente.
        /// </summary>
        public int ItemCount
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Fügt ein neues Control hinzu.
        /// </summary>
        /// <param name="control">Das hinzuzufügende Control.</param>
        /// <param name="position">Die Position des Controls.</param>
        /// <param name="text">Eine zusätzliche Beschreibung des Controls.</param>
        public void AddControl(Control control, Vector2 position, string text)
        {
            // Every overload subscribes Enter and Leave; adding the same control twice subscribes
            // twice, and Clear unsubscribes once per item.
            control.Enter += new EventHandler(ControlEnter);
            control.Leave += new EventHandler(ControlLeave);
            items.Add(new SketchItem(control, position, text));
            Invalidate();
        }

        /// <summary>
        /// Fügt ein neues Control hinzu.
        /// </summary>
        /// <param name="control">Das hinzuzufügende Control.</param>
        /// <param name="position">Die Position des Controls.</param>
        /// <param name="text">Eine zusätzliche Beschreibung des Controls.</param>
        /// <param name="fnt">Der anzuwendende Schriftart.</param>
        public void AddControl(Control control, Vector2 position, string text, Font fnt)
        {
            control.Enter += new EventHandler(ControlEnter);
            control.Leave += new EventHandler(ControlLeave);
            items.Add(new SketchItem(control, position, text, fnt));
            Invalidate();
        }

        /// <summary>
        /// Fügt ein neues Control hinzu.
        /// </summary>
        /// <param name="control">Das hinzuzufügende Control.</param>
        /// <param name="position">Die Position des Controls.</param>
        /// <param name="text">Eine zusätzliche Beschreibung des Controls.</param>
        /// <param name="fnt">Der anzuwendende Schriftart.</param>
        /// <param name="clr">Die anzuwendende Farbe.</param>
        public void AddControl(Control control, Vector2 position, string text, Font fnt, Color clr)
        {
            control.Enter += new EventHandler(ControlEnter);
            control.Leave += new EventHandler(ControlLeave);
            items.Add(new SketchItem(control, position, text, fnt, clr));
            Invalidate();
        }

        /// <summary>
        /// Fügt ein neues Control hinzu.
        /// </summary>
        /// <param name="control">Das hinzuzufügende Control.</param>
        /// <param name="position">Die Position des Controls.</param>
        /// <param name="size">Die Größe des Hintergrundes.</param>
        /// <param name="text">Eine zusätzliche Beschreibung des Controls.</param>
        /// <param name="clr">Die anzuwendende Farbe.</param>
        public void AddControl(Control control, Vector2 position, Vector2 size, string text, Color clr)
        {
            control.Enter += new EventHandler(ControlEnter);
            control.Leave += new EventHandler(ControlLeave);
            items.Add(new SketchItem(control, position, text, size, clr));
            Invalidate();
        }

        /// <summary>
        /// Entfernt alle Controls.
        /// </summary>
        public void Clear()
        {
            // Refresh repaints at once, unlike the Invalidate used when adding.
            foreach (SketchItem item in items)
            {
                item.Control.Enter -= new EventHandler(ControlEnter);
                item.Control.Leave -= new EventHandler(ControlLeave);
            }
            items.Clear();
            this.Refresh();
        }

        /// <summary>
        /// Gibt ein Item mit übergebenem Index zurück.
        /// </summary>
        /// <param name="index">Der Index des Elements.</param>
        public SketchItem GetItem(int index)
        {
            // An index past the end returns the first item instead of throwing; on an empty list
            // this still throws, and negative indexes are not handled.
            int lastIndex = items.Count - 1;
            if (index > lastIndex)
            {
                return (SketchItem)items[0];
            }
            return (SketchItem)items[index];
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein Control den Fokus erhält.
        /// </summary>
        private void ControlEnter(object sender, EventArgs e)
        {
            active = (Control)sender;
            Invalidate();
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein Control den Fokus verliert.
        /// </summary>
        private void ControlLeave(object sender, EventArgs e)
        {
            // Repaint so the label drops its red highlight at once.
            active = null;
            Invalidate();
        }

        private void PaintSketch(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (SketchItem item in items)
            {

                // Text containing the marker "#ELLIPSE#" draws a white ellipse centred on Position
                // instead of text, using the fixed Size from AddControl.
                int i = item.Text.IndexOf("#ELLIPSE#");
                if (i >= 0)
                {
                    Rectangle rect = new Rectangle();
                    // For ellipses Position is the centre, and NextItem treats it the same way.
                    rect.X = (int)item.Position.x - (int)item.Size.x / 2;
                    rect.Y = (int)item.Position.y - (int)item.Size.y / 2;
                    rect.Width = (int)item.Size.x;
                    rect.Height = (int)item.Size.y;
                    using (Pen p = new Pen(item.Color))
                    {
                        e.Graphics.FillEllipse(Brushes.White, rect);
                        e.Graphics.DrawEllipse(p, rect);
                    }
                }
                else
                {
                    SizeF sketchSize = e.Graphics.MeasureString(item.Text, item.Font);
                    // Size is recomputed from the measured text on each paint, so hit-testing for
                    // text labels only matches the drawn text after the first paint.
                    item.Size = new Vector2(sketchSize.Width, sketchSize.Height);

                    float x = (float)item.Position.x;
                    float y = (float)item.Position.y;
                    // An explicit colour overrides the state colours; only Transparent labels show
                    // red for the focused control, blue for enabled and gray for disabled.
                    if (item.Color != Color.Transparent)
                    {
                        using (SolidBrush backBrush = new SolidBrush(item.Color))
                        {
                            e.Graphics.DrawString(item.Text, item.Font, backBrush, x, y);
                        }
                    }
                    else if (item.Control.Enabled)
                    {
                        if (item.Control == active)
                        {
                            e.Graphics.DrawString(item.Text, item.Font, Brushes.Red, x, y);
                        }
                        else
                        {
                            e.Graphics.DrawString(item.Text, item.Font, Brushes.Blue, x, y);
                        }
                    }
                    else
                    {
                        e.Graphics.DrawString(item.Text, item.Font, Brushes.Gray, x, y);
                    }
                }
            }
        }

        /// <summary>
        /// MouseDown, not Click, is handled so focus moves as soon as the button is pressed.
        /// </summary>
        private void SketchClick(object sender, MouseEventArgs e)
        {
            SketchItem item = NextItem(e.X, e.Y);
            if (item != null)
            {
                item.Control.Focus();
                Invalidate();
            }
        }

        private void SketchMouseMove(object sender, MouseEventArgs e)
        {
            SketchItem item = NextItem(e.X, e.Y);
            if (item != null)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }
        }

        private void InitComponents()
        {
            BackColor = Color.White;
            Paint += new PaintEventHandler(PaintSketch);
            MouseMove += new MouseEventHandler(SketchMouseMove);
            MouseDown += new MouseEventHandler(SketchClick);
        }
    }
}
