/*
 * Edits a BaseMaterialData through the page's controls. The constructor wires every control's
 * change event to OnDialogPageChanged and fills the refraction preset combo from a resource
 * string, keeping the matching numbers in a parallel list. UpdateDialogData copies one way per
 * call: true moves control values into the data, false loads the data into the controls. A flag
 * stops nested calls while that copy runs. Picking a preset writes its number into numRefraction.
 */
using System;
using System.Collections.Generic;
using Brivelin.CyGUI.Base;
using Brivelin.CyVisu.Public;

namespace Brivelin.CyCore.Graphics3D
{
	public partial class BaseMaterialDataPage : CyUserDialogPage
	{
		public BaseMaterialDataPage()
		{
			// Must come first: every control field is null until it runs.
			InitializeComponent();

			// Each field hands its edit to the material data, as the other property pages do, so
			// the material dialog's OK applies what was changed on the page.
			EventHandler changed = new EventHandler(OnDialogPageChanged);
			edtName.TextChanged += changed;
			chkTwoSided.CheckedChanged += changed;
			chkReflectionMap.CheckedChanged += changed;
			chkReflective.CheckedChanged += changed;
			chkTexCoords.CheckedChanged += changed;
			pickTexture.PathChanged += changed;
			pickNormalMap.PathChanged += changed;
			colBaseColor.ColorChanged += changed;
			colSpecularColor.ColorChanged += changed;
			colEmissiveColor.ColorChanged += changed;
			foreach (Brivelin.CyGUI.Controls.NumericEditor number in new Brivelin.CyGUI.Controls.NumericEditor[] {
				numDiffuse, numTextureMix, numNormalMapGain, numTransparency, numRefraction, numSpecularIntensity,
				numShininess, numEmissiveIntensity })
			{
				// Covers all eight numeric editors.
				number.ValueChanged += changed;
			}
			// comboRefraction is not wired here; its own handler raises the change only after a
			// valid preset is applied.
			comboObjectType.SelectedIndexChanged += changed;

			// The refraction presets: the "Iors" string lists name=index pairs, separated by ';'.
			refractionIndices = new List<double>();
			// For a string "A=1.5;B=2" the combo gets items A and B and the list gets 1.5 and 2;
			// an entry without '=' makes pair[1] throw, so construction fails.
			foreach (string preset in ResourceHelper.GetString(IorsResourceName).Split(';'))
			{
				string[] pair = preset.Split('=');
				comboRefraction.Items.Add(pair[0]);
				// Invariant culture keeps '.' as the decimal point whatever the user's locale.
				refractionIndices.Add(double.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture));
			}
		}

		private const string IorsResourceName = "Iors";

		/// <summary>
		/// Parallel to comboRefraction.Items: combo index i selects element i.
		/// </summary>
		private readonly List<double> refractionIndices;

		protected override UpdateDialogDataResult UpdateDialogData( bool updateDialogData )
		{
			// Setting control values below raises their change events; any call arriving while the
			// flag is set returns None.
			if( updatingDialogData )
				return UpdateDialogDataResult.None;

			BaseMaterialData data = Data as BaseMaterialData;
			// Missing or other data types return NoData before the flag is set.
			if( data == null )
				return UpdateDialogDataResult.NoData;

			updatingDialogData = true;
			UpdateDialogDataResult result;
			if( updateDialogData )
			{
				data.Name = edtName.Text;
				data.TwoSided = chkTwoSided.Checked;
				data.ReflectionMap = chkReflectionMap.Checked;
				data.BaseTextureFile = pickTexture.Path;
				data.BaseColor = colBaseColor.Color;
				data.DiffuseIntensity = numDiffuse.Value;
				data.TextureMix = numTextureMix.Value;
				data.NormalMapFile = pickNormalMap.Path;
				data.NormalMapGain = numNormalMapGain.Value;
				data.Transparency = numTransparency.Value;
				data.Refraction = numRefraction.Value;
				data.SpecularColor = colSpecularColor.Color;
				data.SpecularIntensity = numSpecularIntensity.Value;
				data.Shininess = numShininess.Value;
				data.IsReflective = chkReflective.Checked;
				data.EmissiveColor = colEmissiveColor.Color;
				data.EmissiveIntensity = numEmissiveIntensity.Value;
				data.ScaleTexcoords = chkTexCoords.Checked;
				// Item order in comboObjectType must match the PreviewObjectType values; with
				// nothing selected the index -1 is cast as it stands.
				data.ObjectType = (PreviewObjectType)comboObjectType.SelectedIndex;
				result = UpdateDialogDataResult.DataUpdated;
			}
			else
			{
				edtName.Text = data.Name;
				chkTwoSided.Checked = data.TwoSided;
				chkReflectionMap.Checked = data.ReflectionMap;
				pickTexture.Path = data.BaseTextureFile;
				colBaseColor.Color = data.BaseColor;
				numDiffuse.Value = data.DiffuseIntensity;
				numTextureMix.Value = data.TextureMix;
				pickNormalMap.Path = data.NormalMapFile;
				numNormalMapGain.Value = data.NormalMapGain;
				numTransparency.Value = data.Transparency;
				numRefraction.Value = data.Refraction;
				colSpecularColor.Color = data.SpecularColor;
				numSpecularIntensity.Value = data.SpecularIntensity;
				numShininess.Value = data.Shininess;
				chkReflective.Checked = data.IsReflective;
				colEmissiveColor.Color = data.EmissiveColor;
				numEmissiveIntensity.Value = data.EmissiveIntensity;
				chkTexCoords.Checked = data.ScaleTexcoords;
				// The combo holds four items, so a value outside 0 to 3 makes the SelectedIndex
				// setter throw.
				comboObjectType.SelectedIndex = (int)data.ObjectType;
				result = UpdateDialogDataResult.DialogUpdated;
			}
			updatingDialogData = false;
			return result;
		}

		private void comboRefraction_SelectedIndexChanged( object sender, EventArgs e )
		{
			int index = comboRefraction.SelectedIndex;
			// Index is -1 when the selection is cleared; the bound also guards a list shorter than
			// the items.
			if( index >= 0 && index < refractionIndices.Count )
			{
				numRefraction.Value = refractionIndices[index];
				// The preset itself is not stored; only numRefraction's value reaches the data.
				OnDialogPageChanged( sender, e );
			}
		}
	}
}
