using System;
using System.Windows.Forms;

namespace Brivelin.CyAEC.Materials
{
	/// <summary>
	/// Chooses one material of an element's material list from the standard materials; the
	/// choice is written into the list at once.
	/// </summary>
	public class AECMaterialSelector : UserControl
	{
		private readonly ComboBox comboMaterials;
		private AECMaterialList materials;
		private int materialIndex;
		private bool initializing;

		/// <summary>
		/// Occurs when the user chose another material.
		/// </summary>
		public event EventHandler MaterialChanged;

		public AECMaterialSelector()
		{
			comboMaterials = new ComboBox();
			comboMaterials.DropDownStyle = ComboBoxStyle.DropDownList;
			comboMaterials.Dock = DockStyle.Fill;
			comboMaterials.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
			Controls.Add(comboMaterials);
			Height = comboMaterials.Height;
		}

		/// <summary>
		/// Shows the material at the index of the list and lets the user replace it.
		/// </summary>
		public void InitializeSelection(AECMaterialList materials, int index)
		{
			if (materials == null)
				throw new Brivelin.PrilaZo.BaseArgumentNullException("materials");
			if (index < 0 || index >= materials.Count)
				throw new Brivelin.PrilaZo.BaseArgumentOutOfRangeException("index", index, "No material at this index.");
			this.materials = materials;
			materialIndex = index;
			initializing = true;
			try
			{
				comboMaterials.Items.Clear();
				int selected = -1;
				foreach (AECMaterial material in AECMaterial.Standard)
				{
					int i = comboMaterials.Items.Add(material);
					if (material.Name == materials[index].Name)
						selected = i;
				}
				if (selected < 0)
					selected = comboMaterials.Items.Add(materials[index]);
				comboMaterials.SelectedIndex = selected;
			}
			finally
			{
				initializing = false;
			}
		}

		/// <summary>
		/// The material chosen.
		/// </summary>
		public AECMaterial SelectedMaterial
		{
			get { return comboMaterials.SelectedItem as AECMaterial; }
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			if (initializing || materials == null || SelectedMaterial == null)
				return;
			materials[materialIndex] = (AECMaterial) SelectedMaterial.Clone();
			if (MaterialChanged != null)
				MaterialChanged(this, EventArgs.Empty);
		}
	}
}
