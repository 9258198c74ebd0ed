/*
 * Owner-drawn list box for plug-in license entries, each row showing an icon, a bold name, a
 * version, a description, and either a license status or a checkbox. Rows are
 * LicenseComponentListBoxItem objects built from plug-in data; other objects in Items draw
 * nothing. A click toggles the selected item's check flag and repaints. The list box owns its
 * three fonts and disposes them and all items on dispose, and each item owns its image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using Brivelin.PrilaZo;

namespace Brivelin.CyCore.Licensing {
	[SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable"), SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	public class LicenseComponentListBox : ListBox {
		/// <summary>
		/// Used both as the row height and as the x where text starts.
		/// </summary>
		private const int iconWidth = 48; //icon (32) + 2*8
		private const int iconLeftOffset = 8;
		private const int textLeftOffset = 5;
		private const int nameYoffset = 5;
		private const int descYoffset = 28;
		private const int checkBoxRightOffset = 20;

		//fonts
		private Font nameFont;
		private Font descFont;
		private Font statusFont;

		//option
		private bool showCheckBoxes = false;

		//dispose
		private bool disposed = false;

		public LicenseComponentListBox() {
			DrawMode = DrawMode.OwnerDrawFixed;
			nameFont = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Point);
			descFont = new Font("Tahoma", 8f, FontStyle.Regular, GraphicsUnit.Point);
			statusFont = new Font("Tahoma", 8f, FontStyle.Bold, GraphicsUnit.Point);
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes"), SuppressMessage("Microsoft.Design", "CA1065")]
		protected override void Dispose(bool disposing) {
			try {
				if (!disposed) {
					if (disposing) {
						// Dispose managed resources.
						if (nameFont != null) {
							nameFont.Dispose();
							nameFont = null;
						}
						if (descFont != null) {
							descFont.Dispose();
							descFont = null;
						}
						if (statusFont != null) {
							statusFont.Dispose();
							statusFont = null;
						}
						// Items are disposed because each owns its image; they are not removed
						// from Items.
						foreach (object o in Items) {
							LicenseComponentListBoxItem lcb = o as LicenseComponentListBoxItem;
							if (lcb != null) {
								lcb.Dispose();
							}
						}
					}

					disposed = true;
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Description("Indicating whether to show checkboxes instead of licensing information.")]
		public bool ShowCheckBoxes {
			get {
				return showCheckBoxes;
			}
			set {
				showCheckBoxes = value;
			}
		}

		#region override

		/// <summary>
		/// The getter always returns 48 so every row fits the icon. A set value goes to the base,
		/// but this getter never reports it.
		/// </summary>
		public override int ItemHeight {
			get {
				return iconWidth;
			}
			set {
				base.ItemHeight = value;
			}
		}

		/// <summary>
		/// The flag toggles even while checkboxes are hidden; Refresh redraws the new state.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			base.OnClick(e);
			LicenseComponentListBoxItem lcbi = this.SelectedItem as LicenseComponentListBoxItem;
			if (lcbi != null) {
				lcbi.ItemChecked = !lcbi.ItemChecked;
				this.Refresh();
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e) {
			Graphics g = e.Graphics;
			// Indices outside Items, such as -1 on an empty list, draw nothing.
			if (e.Index >= 0 && e.Index < Items.Count) {
				LicenseComponentListBoxItem lcbi = Items[e.Index] as LicenseComponentListBoxItem;
				if (lcbi == null) {
					return;
				}

				bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;

				// A new brush is made per row and disposed after drawing.
				Brush bg;
				if (isSelected) {
					bg = new LinearGradientBrush(e.Bounds, Color.FromArgb(217, 226, 234), Color.FromArgb(184, 200, 216), LinearGradientMode.Vertical);
				} else {
					bg = new SolidBrush(Color.White);
				}

				//Draw background
				g.FillRectangle(bg, e.Bounds);

				//Draw image
				g.DrawImage(lcbi.ItemImage, iconLeftOffset, e.Bounds.Top + iconLeftOffset);

				//Draw string
				SizeF nameSize = g.MeasureString(lcbi.ItemName, nameFont);
				SizeF versionSize = g.MeasureString(lcbi.ItemVersion, descFont);
				g.DrawString(lcbi.ItemName, nameFont, Brushes.Black, iconWidth, e.Bounds.Top + nameYoffset);
				// The version starts 5 px after the name and is lowered by the height difference
				// so their bottoms line up. For example, heights of 19 and 13 shift it 6 px down.
				g.DrawString(lcbi.ItemVersion, descFont, Brushes.Black, iconWidth + nameSize.Width + textLeftOffset, e.Bounds.Top + nameYoffset + (nameSize.Height - versionSize.Height));
				g.DrawString(lcbi.ItemDescription, descFont, Brushes.Black, iconWidth, e.Bounds.Top + descYoffset);

				//Draw status or checkbox
				if (showCheckBoxes) {
					// The checkbox sits 20 px in from the right edge and 20 px below the row top.
					Point checkBoxPoint = new Point(e.Bounds.Right - checkBoxRightOffset, e.Bounds.Top + checkBoxRightOffset);
					CheckBoxState checkBoxState;

					if (lcbi.ItemChecked) {
						checkBoxState = isSelected ? CheckBoxState.CheckedHot : CheckBoxState.CheckedNormal;
					} else {
						checkBoxState = isSelected ? CheckBoxState.UncheckedHot : CheckBoxState.UncheckedNormal;
					}

					CheckBoxRenderer.DrawCheckBox(g, checkBoxPoint, checkBoxState);
				} else if (lcbi.LicenseComponent != null) {
					string status;
					Brush brush;

					if (lcbi.LicenseComponent.IsLicensed) {
						status = ResourceHelper.GetString("strRegistered");
						brush = Brushes.Green;
					} else if (lcbi.LicenseComponent.TrialExpired) {
						status = ResourceHelper.GetString("strTrialExpired");
						brush = Brushes.Red;
					} else {
						StringBuilder sb = new StringBuilder(ResourceHelper.GetString("strTrial")); //"Trial period\nXX days left"
						sb.Append(Environment.NewLine);

						// Exactly one day uses its own singular string; any other count is
						// formatted into strTrialLeft.
						int days = lcbi.LicenseComponent.TrialDaysLeft;
						if (days == 1) {
							sb.Append(ResourceHelper.GetString("strTrialLeftOne"));
						} else {
							sb.Append(String.Format(ResourceHelper.GetString("strTrialLeft"), days));
						}

						status = sb.ToString();
						brush = Brushes.Orange;
					}

					if (!String.IsNullOrEmpty(status) && brush != null) {
						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Far;
						sf.LineAlignment = StringAlignment.Near;
						// The status is drawn right-aligned from the name's top line down to the
						// row bottom.
						Rectangle area = new Rectangle(e.Bounds.Left, e.Bounds.Top + nameYoffset, e.Bounds.Width, e.Bounds.Height - nameYoffset);
						g.DrawString(status, statusFont, brush, area, sf);
					}
				}

				bg.Dispose();
			}
		}
		#endregion
	}

	public class LicenseComponentListBoxItem : IDisposable {
		/// <summary>
		/// The version label is loaded once for the type and prefixed in ItemVersion.
		/// </summary>
		private static readonly string strVersion = ResourceHelper.GetString("strVersion") + " ";
		private Image itemImage = null;
		private bool itemChecked = false;
		private readonly ILicenseComponent licenseComponent = null;

		//dispose
		private bool disposed = false;
		private string itemName = String.Empty;
		private string itemDescription = String.Empty;
		private string itemVersion = String.Empty;

		/// <summary>
		/// Null data throws. licenseComponent stays null when the plug-in does not implement
		/// ILicenseComponent, and then no status is drawn.
		/// </summary>
		public LicenseComponentListBoxItem(PlugIn.PlugInData data) {
			if (data == null) {
				throw new BaseArgumentNullException("data");
			}
			itemImage = ResourceHelper.LoadBitmap("imgPlugIn32");
			itemName = data.PlugIn.Name;
			itemDescription = data.PlugIn.Description;
			itemVersion = data.PlugIn.Version;
			licenseComponent = data.PlugIn as ILicenseComponent;
		}

		/// <summary>
		/// The image is disposed at most once, however often Dispose is called.
		/// </summary>
		private void Dispose(bool disposing) {
			if (!disposed) {
				if (disposing) {
					// Dispose managed resources.
					if (itemImage != null) {
						itemImage.Dispose();
					}
				}
			}
			disposed = true;
		}

		public void Dispose() {
			Dispose(true);
		}

		public Image ItemImage {
			get {
				return itemImage;
			}
			// Replacing the image disposes the previous one, so callers must not keep using it.
			set {
				if (itemImage != null) {
					itemImage.Dispose();
				}
				itemImage = value;
			}
		}

		public string ItemName {
			get {
				return itemName;
			}
			set {
				itemName = value;
			}
		}

		public string ItemDescription {
			get {
				return itemDescription;
			}
			set {
				itemDescription = value;
			}
		}

		public string ItemVersion {
			get {
				// The getter adds the label, so it never returns exactly what the setter stored.
				return strVersion + itemVersion;
			}
			set {
				itemVersion = value;
			}
		}

		public bool ItemChecked {
			get {
				return itemChecked;
			}
			set {
				itemChecked = value;
			}
		}

		public ILicenseComponent LicenseComponent {
			get {
				return licenseComponent;
			}
		}
	}
}
