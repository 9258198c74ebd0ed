using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyVisu;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// Shows one material of a list by its name and colour; its button lets the user choose
	/// another colour for it.
	/// </summary>
	public class AECMaterialSelector : UserControl, System.ComponentModel.ISupportInitialize
	{
		private readonly Label lblName;
		private readonly Button btnColor;
		private IList materials;
		private int index = -1;

		/// <summary>
		/// Occurs when the user changed the shown material.
		/// </summary>
		public event EventHandler MaterialChanged;

		public AECMaterialSelector()
		{
			lblName = new Label();
			lblName.AutoSize = false;
			lblName.Dock = DockStyle.Fill;
			lblName.TextAlign = ContentAlignment.MiddleLeft;
			btnColor = new Button();
			// The button stands left of the name, so a page narrower than the selector still shows it.
			btnColor.Dock = DockStyle.Left;
			btnColor.Width = 32;
			btnColor.Text = "...";
			btnColor.Click += new EventHandler(OnColorClick);
			Controls.Add(lblName);
			Controls.Add(btnColor);
			Height = 23;
		}

		/// <summary>
		/// The material shown, or null.
		/// </summary>
		public IAECMaterial SelectedMaterial
		{
			get
			{
				if (materials == null || index < 0 || index >= materials.Count)
					return null;
				return materials[index] as IAECMaterial;
			}
		}

		/// <summary>
		/// Shows the material at the index of the list.
		/// </summary>
		public void InitializeSelection(IList materialList, int selectedIndex)
		{
			materials = materialList;
			index = selectedIndex;
			UpdateView();
		}

		private void UpdateView()
		{
			IAECMaterial material = SelectedMaterial;
			lblName.Text = material != null ? material.Name : string.Empty;
			AECMaterial colored = material as AECMaterial;
			btnColor.BackColor = colored != null ? ToColor(colored.Color) : SystemColors.Control;
			btnColor.Enabled = colored != null;
		}

		private void OnColorClick(object sender, EventArgs e)
		{
			AECMaterial material = SelectedMaterial as AECMaterial;
			if (material == null)
				return;
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = ToColor(material.Color);
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				material.Color = new Color4(dialog.Color);
			}
			UpdateView();
			if (MaterialChanged != null)
				MaterialChanged(this, EventArgs.Empty);
		}

		private static Color ToColor(Color4 color)
		{
			return Color.FromArgb(Clamp(color.r), Clamp(color.g), Clamp(color.b));
		}

		private static int Clamp(double value)
		{
			return Math.Max(0, Math.Min(255, (int)Math.Round(value * 255.0)));
		}
	
		// The designer brackets the setting up of the selector in these; it has nothing to defer.
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// The material shown, as a building material, or null.
		/// </summary>
		public AECMaterial Material
		{
			get { return SelectedMaterial as AECMaterial; }
		}

		/// <summary>
		/// Shows the material of the list; one the list does not hold shows nothing.
		/// </summary>
		public void InitializeSelection(IList materialList, IAECMaterial selectedMaterial)
		{
			InitializeSelection(materialList, materialList.IndexOf(selectedMaterial));
		}
	}
}
