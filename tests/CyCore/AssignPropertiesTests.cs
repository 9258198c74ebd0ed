using System.Reflection;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Editing.AssignProperties;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyGUI.Base;
using Brivelin.CyMath;
using Xunit;

namespace Tests.CyCore
{
	public class AssignPropertiesTests
	{
		// Assign properties from a rectangle to another one (Select, a rectangle, Assign
		// properties, Finish after picking the target): the properties left ticked on the wizard's
		// first page reach the target, an unticked one does not.
		[Fact]
		public void TheTickedPropertiesReachTheTarget()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BaseRect source = Rect(doc, 5, 4);
			BaseRect target = Rect(doc, 10, 8);
			ToolAssignProperties tool = new ToolAssignProperties(doc, source);
			ChooseSourcePropsData props = (ChooseSourcePropsData)Field(tool, "sourceProps");
			ChooseTargetData targets = (ChooseTargetData)Field(tool, "targetData");
			props.PropertyInfo.Children[0].Children.Find(info => info.PropertyInfo.Name == "Height").Chosen = false;
			targets.TargetObjects.Add(target);

			typeof(ToolAssignProperties).GetMethod("OnWizardFinished", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(tool, new object[] { null, new CyFinishDialogEventArgs(DialogResult.OK) });

			Assert.Equal(5, target.Width, 6);
			Assert.Equal(8, target.Height, 6);
		}

		// "Select objects" on the wizard's target page closes the wizard to pick the targets on
		// screen: the wizard ends as accepted, so the tool learns that targets are to be picked.
		[Fact]
		public void SelectObjectsLeavesTheWizardToPickTargets()
		{
			Document doc = Tests.CyAEC.ProgramStart.NewDocument();
			BaseRect source = Rect(doc, 5, 4);
			ChooseSourcePropsData props = new ChooseSourcePropsData(source, null);
			ChooseTargetData targets = new ChooseTargetData(source);
			targets.TargetType = ChooseTargetData.ChooseTargetType.SelectObjects;
			using (CyWizard wizard = new CyWizard())
			{
				wizard.Shown += delegate
				{
					wizard.BeginInvoke(new MethodInvoker(delegate
					{
						((Button)wizard.Controls.Find("btnSelectObjects", true)[0]).PerformClick();
					}));
				};
				Assert.Equal(DialogResult.OK, wizard.ShowDialog(null, new CyDialogDataList(null, 2) { props, targets }, 1));
			}
			Assert.True(targets.UtilizeAvailableTargetObjects);
		}

		private static BaseRect Rect(Document doc, double width, double height)
		{
			BFoil foil = doc.Views[0].ActiveFoil;
			BaseRect rect = new BaseRect(doc, false, new Vector3(0, 0, 0), new Vector3(0, height, 0), new Vector3(width, height, 0),
				new Vector3(width, 0, 0), new Filled2DProperties(typeof(BaseRect), 0), true);
			doc.Insert(rect, foil, Document.UndoMode.None, false);
			return rect;
		}

		private static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
