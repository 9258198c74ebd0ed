/*
 * Three dialog pages edit the building, story and apartment data, and each moves values in both
 * directions in UpdateDialogData. With true, the control values are written into the bound data
 * and SearchObjectMembers is returned. With false, the controls are loaded from the data and
 * ObjectDataUpdated is returned. Data of the wrong type yields InvalidData, and nothing is copied.
 * Every change event calls OnDialogPageChanging. ModelPages lays out rows at fixed pixel positions
 * with a label column and an editor column. AddPage binds a page to its data and hangs it in the
 * dialog tree.
 */
using System.Drawing;
using System.Windows.Forms;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;

namespace Brivelin.CyAEC.Model
{
	/// <summary>
	/// Page of a building: name and base level.
	/// </summary>
	public class BuildingPropertiesPage : CyUserDialogPage
	{
		private TextBox txtName;
		private NumericEditor numBaseLevel;

		public BuildingPropertiesPage()
		{
			// Resources keyed "$this" are applied to the page itself before its rows are added.
			new System.ComponentModel.ComponentResourceManager(typeof(BuildingPropertiesPage)).ApplyResources(this, "$this");
			txtName = ModelPages.AddText(this, 0, ResourceHelper.GetString("strName"));
			// AddNumber gives a double editor limited to -10000..10000 on row 1, directly under
			// the name.
			numBaseLevel = ModelPages.AddNumber(this, 1, ResourceHelper.GetString("strBaseLevel"));
			// An edit marks the data as changing, so OK writes the page's values into it.
			txtName.TextChanged += OnDialogPageChanging;
			numBaseLevel.ValueChanged += OnDialogPageChanging;
			Text = ResourceHelper.GetString("strBuildingSingular");
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// Data is the object given to SetDataReference in ModelPages.AddPage; anything other
			// than a BuildingProperties is refused.
			BuildingProperties props = Data as BuildingProperties;
			if (props == null)
				return UpdateDialogDataResult.InvalidData;
			// True means the controls' values go into the data; false means the data fills the
			// controls.
			if (updateDialogData)
			{
				props.ObjectName = txtName.Text;
				props.BaseLevel = numBaseLevel.Value;
				return UpdateDialogDataResult.SearchObjectMembers;
			}
			txtName.Text = props.ObjectName;
			numBaseLevel.Value = props.BaseLevel;
			return UpdateDialogDataResult.ObjectDataUpdated;
		}
	}

	/// <summary>
	/// Page of a story: name, level and height.
	/// </summary>
	public class StoryPropertiesPage : CyUserDialogPage
	{
		private TextBox txtName;
		private NumericEditor numLevel;
		private NumericEditor numHeight;

		public StoryPropertiesPage()
		{
			new System.ComponentModel.ComponentResourceManager(typeof(StoryPropertiesPage)).ApplyResources(this, "$this");
			txtName = ModelPages.AddText(this, 0, ResourceHelper.GetString("strName"));
			numLevel = ModelPages.AddNumber(this, 1, ResourceHelper.GetString("strLevel"));
			numHeight = ModelPages.AddNumber(this, 2, ResourceHelper.GetString("strHeight"));
			// A story must have a positive height, so the lower limit from AddNumber is raised,
			// while the upper limit of 10000 stays.
			numHeight.MinValue = 0.01;
			txtName.TextChanged += OnDialogPageChanging;
			numLevel.ValueChanged += OnDialogPageChanging;
			numHeight.ValueChanged += OnDialogPageChanging;
			Text = ResourceHelper.GetString("strStorySingular");
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			StoryProperties props = Data as StoryProperties;
			if (props == null)
				return UpdateDialogDataResult.InvalidData;
			if (updateDialogData)
			{
				props.ObjectName = txtName.Text;
				props.Level = numLevel.Value;
				props.Height = numHeight.Value;
				return UpdateDialogDataResult.SearchObjectMembers;
			}
			txtName.Text = props.ObjectName;
			numLevel.Value = props.Level;
			numHeight.Value = props.Height;
			return UpdateDialogDataResult.ObjectDataUpdated;
		}
	}

	/// <summary>
	/// Page of an apartment: name and whether it is enclosed.
	/// </summary>
	public class ApartmentPropertiesPage : CyUserDialogPage
	{
		private TextBox txtName;
		private CheckBox chkEnclosed;

		public ApartmentPropertiesPage()
		{
			new System.ComponentModel.ComponentResourceManager(typeof(ApartmentPropertiesPage)).ApplyResources(this, "$this");
			txtName = ModelPages.AddText(this, 0, ResourceHelper.GetString("strName"));
			// ModelPages has no check box helper, so this editor is placed by hand in the editor
			// column of row 1, at a top of 40.
			chkEnclosed = new CheckBox();
			chkEnclosed.Text = ResourceHelper.GetString("strEnclosed");
			chkEnclosed.Location = new Point(ModelPages.EditorLeft, ModelPages.Top(1));
			chkEnclosed.Size = new Size(ModelPages.EditorWidth, 20);
			Controls.Add(chkEnclosed);
			txtName.TextChanged += OnDialogPageChanging;
			// CheckedChanged marks the page as changing just as text and number edits do.
			chkEnclosed.CheckedChanged += OnDialogPageChanging;
			Text = ResourceHelper.GetString("strApartmentSingular");
		}

		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			ApartmentProperties props = Data as ApartmentProperties;
			if (props == null)
				return UpdateDialogDataResult.InvalidData;
			if (updateDialogData)
			{
				props.ObjectName = txtName.Text;
				props.IsEnclosed = chkEnclosed.Checked;
				return UpdateDialogDataResult.SearchObjectMembers;
			}
			txtName.Text = props.ObjectName;
			chkEnclosed.Checked = props.IsEnclosed;
			return UpdateDialogDataResult.ObjectDataUpdated;
		}
	}

	/// <summary>
	/// Lays out the label and editor rows of the model pages and adds a page to a dialog.
	/// </summary>
	internal static class ModelPages
	{
		public const int EditorLeft = 120;
		public const int EditorWidth = 180;

		/// <summary>
		/// Rows are 28 pixels apart from a 12-pixel margin: row 0 is at 12, row 1 at 40 and row 2
		/// at 68.
		/// </summary>
		public static int Top(int row)
		{
			return 12 + row * 28;
		}

		public static TextBox AddText(Control page, int row, string label)
		{
			AddLabel(page, row, label);
			TextBox text = new TextBox();
			text.Location = new Point(EditorLeft, Top(row));
			text.Size = new Size(EditorWidth, 20);
			page.Controls.Add(text);
			return text;
		}

		public static NumericEditor AddNumber(Control page, int row, string label)
		{
			AddLabel(page, row, label);
			NumericEditor number = new NumericEditor();
			number.ValueType = NumericValueType.DoublePoint;
			// These limits apply to every numeric row; a page narrows them afterwards where
			// needed, as the story height does.
			number.MinValue = -10000;
			number.MaxValue = 10000;
			number.Location = new Point(EditorLeft, Top(row));
			number.Size = new Size(EditorWidth, 20);
			page.Controls.Add(number);
			return number;
		}

		private static void AddLabel(Control page, int row, string text)
		{
			Label label = new Label();
			label.Text = text;
			// The label sits 3 pixels lower than its editor to line up the text. At a width of 104
			// it ends at 116, leaving 4 pixels before the editor at 120.
			label.Location = new Point(12, Top(row) + 3);
			label.Size = new Size(EditorLeft - 16, 20);
			page.Controls.Add(label);
		}

		/// <summary>
		/// Adds the page for the data under the parent node, or at the top level.
		/// </summary>
		public static bool AddPage(CyDialogPageArgs args, CyUserDialogPage page, CyDialogData data)
		{
			// Without args the page is neither bound nor added, and false tells the caller nothing
			// was added.
			if (args == null)
				return false;
			page.SetDataReference(data);
			// The page nests under the parent node when one is given, and otherwise becomes a
			// top-level page of the container.
			if (args.ParentPageNode != null)
				args.ParentPageNode.PageNodes.Add(page);
			else
				args.PageContainer.PageNodes.Add(page);
			return true;
		}
	}
}
