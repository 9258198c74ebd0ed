/*
 * Copies chosen property values from one source object onto a set of target objects, driven by a
 * two-page wizard. The constructor resolves the source and builds the source and target data, and
 * OnActivate opens the wizard. When the wizard closes only so that targets can be picked, a
 * ToolSelectTarget is pushed and the wizard later reopens at page index 1; otherwise the tool
 * stack is aborted. On OK, OnWizardFinished walks the chosen property tree recursively, between
 * InitializeUpdate and FinalizeUpdate, and then raises the change event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Brivelin.CyCore;
using Brivelin.CyCore.Cursors;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Attributes;

namespace Brivelin.CyCore.Editing.AssignProperties
	{
	public class ToolAssignProperties : Tool
		{
		/// <summary>
		/// Tree of properties picked on the source; it stays null when the source is not a
		/// BaseObject, and then ShowWizard does nothing.
		/// </summary>
		private ChooseSourcePropsData sourceProps;
		/// <summary>
		/// Holds the target list and the UtilizeAvailableTargetObjects flag; it stays null when
		/// construction stops early, which ShowWizard and OnWizardDisposed both check.
		/// </summary>
		private ChooseTargetData targetData;

		public ToolAssignProperties(Document doc, IBaseObject sourceObject) : base(doc, Application.ActiveFoil, null, null, ExclusiveMode.Exclusive)
			{
			var source = sourceObject as BaseObject;
			if (source == null)
				return;

			IBaseObject curObject = sourceObject;
			var dialogObject = sourceObject as ICyDialogFellowObject;
			CyDialogFellowObjectList fellowObjects = null;
			// A source with fellow objects is used as it is; a dialog object without fellows is
			// replaced by its parent BaseObject, whose properties and fellows are offered, while
			// targetData below still uses the original sourceObject.
			if (source.HasFellowObjects)
				fellowObjects = source.FellowObjects;
			else if (dialogObject != null)
				{
				var newObject = dialogObject.ParentDialogObject as BaseObject;
				if (newObject != null)
					{
					curObject = newObject;
					fellowObjects = newObject.FellowObjects;
					}
				}

			sourceProps = new ChooseSourcePropsData(curObject, fellowObjects);
			// With nothing assignable the user is warned and targetData stays null, so no wizard
			// is shown.
			if (sourceProps.PropertyInfo == null || sourceProps.PropertyInfo.Children.Count == 0)
				{
				MessageBox.Show(ResourceHelper.GetString("msgNoAssignableProperties"), ResourceHelper.GetString("strAssignPropertiesTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
				}
			targetData = new ChooseTargetData(sourceObject);
			var cs = cursor as CursorStandard;
			if (cs != null)
				cs.TypeOfCursor = CursorStandard.CursorType.None;
			}

		public override void OnActivate()
			{
			base.OnActivate();
			// Opens on the first page unless targetData.UtilizeAvailableTargetObjects is set, in which case ShowWizard
			// starts at page index 1.
			ShowWizard(targetData != null && targetData.UtilizeAvailableTargetObjects);
			}

		public override void OnDataReceived(Result result)
			{
			base.OnDataReceived(result);
			// Here the wizard always reopens at page index 1 rather than at the start page.
			ShowWizard(true);
			}

		private void ShowWizard(bool first)
			{
			if (sourceProps == null || targetData == null)
				return;

			// UtilizeAvailableTargetObjects is cleared before every show, so it is only true if the wizard sets it again
			// during this run.
			targetData.UtilizeAvailableTargetObjects = false;

			// Both data objects are reused on every show, so choices made before target selection
			// survive the reopen.
			var dataList = new CyDialogDataList(null, 2);
			dataList.Add(sourceProps);
			dataList.Add(targetData);

			var wizard = new CyWizard();
			wizard.Text = ResourceHelper.GetString("strAssignPropertiesTitle");
			// Handlers run in subscription order, so OnWizardFinished applies the values before
			// HandleDialogFinished disposes the wizard; the Disposed handler then chooses between
			// picking targets and aborting.
			wizard.FinishedDialog += this.OnWizardFinished;
			wizard.FinishedDialog += HandleDialogFinished;
			wizard.Disposed += this.OnWizardDisposed;
			wizard.ShowDialog(Application.MDIWindow, dataList, first ? 1 : -1);
			}

		private void ChooseTargets()
			{
			Type t = typeof(BaseObject);
			if (sourceProps != null)
				t = sourceProps.SourceObject.GetSelectableType();
			// The current target list is handed over, so the selection tool starts from it.
			var result = new ToolSelectTarget(this.Document, t, targetData.TargetObjects);
			this.Document.ToolStack.Push(result, false);
			}

		/// <summary>
		/// With UtilizeAvailableTargetObjects set, the wizard was closed only to pick targets, so the selection tool is
		/// pushed. Otherwise the whole tool stack is aborted.
		/// </summary>
		private void OnWizardDisposed(object sender, EventArgs e)
			{
			var dlg = sender as CyWizard;
			if (dlg != null)
				{
				dlg.FinishedDialog -= this.OnWizardFinished;
				dlg.FinishedDialog -= HandleDialogFinished;
				dlg.Disposed -= this.OnWizardDisposed;
				}

			if (targetData == null)
				return;

			if (targetData.UtilizeAvailableTargetObjects)
				ChooseTargets();
			else
				this.Document.ToolStack.AbortAllTools();
			}

		private void OnWizardFinished(object sender, CyFinishDialogEventArgs e)
			{
			if (e.Result != DialogResult.OK)
				return;
			if (sourceProps == null || targetData == null)
				return;
			// With the flag set, the wizard closed only so targets could be picked, so nothing is
			// assigned yet.
			if (targetData.UtilizeAvailableTargetObjects)
				return;

			var dlg = new CyProgressDialog();
			dlg.Text = ResourceHelper.GetString("strAssignPropertiesTitle");
			dlg.OverallText = ResourceHelper.GetString("strAssignPropertiesInitializing");
			dlg.ShowBothBars = false;

			dlg.Show(sender as IWin32Window);
			try
				{
				BaseObjectCollList collInitialize;
				BaseObject source = sourceProps.SourceObject as BaseObject;
				// When the source has fellows, the update set covers each target plus that
				// target's BaseObject fellows; for example, 3 targets and a source with 2 fellows
				// reserve 3 * (2 + 1) = 9 slots.
				if (source != null && source.HasFellowObjects)
					{
					collInitialize = new BaseObjectCollList(targetData.TargetObjects.Count * (source.FellowObjects.Count + 1));
					collInitialize.AddRange(targetData.TargetObjects);
					foreach (IBaseObject obj in targetData.TargetObjects)
						{
						var target = obj as BaseObject;
						if (target != null && target.HasFellowObjects)
							foreach (ICyDialogFellowObject fellow in target.FellowObjects)
								{
								var bo = fellow as BaseObject;
								if (bo != null)
									collInitialize.Add(bo);
								}
						}
					}
				else
					collInitialize = targetData.TargetObjects;

				// The returned list goes back to FinalizeUpdate in the finally block, so the
				// update is closed even when an assignment throws.
				BaseObjectCollList collUpdate = sourceProps.SourceObject.Document.InitializeUpdate(collInitialize, ResourceHelper.GetString("strAssignPropertiesUndo"), false);
				try
					{
				ArrayList shared = new ArrayList(targetData.TargetObjects.Count);
				foreach (IBaseObject baseObject in targetData.TargetObjects)
					{
					shared.Add(baseObject);
					}

				int count = 0;
				// GetAssignCount and SetOneValue visit the same chosen nodes with the same values,
				// so the progress bar ends exactly at count.
				GetAssignCount(sourceProps.PropertyInfo, sourceProps.SourceObject, ref count);
				dlg.OverallText = ResourceHelper.GetString("strAssignPropertiesAssigning");
				dlg.OverallMaximum = count;
				dlg.OverallValue = 0;
				SetOneValue(sourceProps.PropertyInfo, sourceProps.SourceObject, shared, dlg);

				dlg.OverallText = ResourceHelper.GetString("strAssignPropertiesEvaluating");
				dlg.OverallMaximum = shared.Count;
				dlg.OverallValue = 0;

				// Every object in the update set, fellows included, gets FireAppliedData with its
				// own Properties.
				foreach (IBaseObject baseObject in collInitialize)
					{
					var obj = (BaseObject)baseObject;
					obj.FireAppliedData(new AppliedDataEventArgs(obj.Properties, null));
					dlg.OverallValue++;
					}

					}
				finally
					{
					dlg.OverallText = ResourceHelper.GetString("strAssignPropertiesFinalizing");
					sourceProps.SourceObject.Document.FinalizeUpdate(collInitialize, collUpdate);
					}
				if (source != null && source.Document != null)
					{
					var e1 = new ChangeObjectsEventArgs(source.Document, collInitialize);
					source.Document.FireObjectsChangedEvent(e1);
					}
				}
			finally
				{
				dlg.Close();
				}
			}

		private static void HandleDialogFinished(object sender, CyFinishDialogEventArgs eventArgs)
			{
			var dlg = sender as CyWizard;
			if (dlg != null)
				dlg.Dispose();
			}

		/// <summary>
		/// Counts every chosen node that has a non-null source, and descends only into Group nodes
		/// with children; an unchosen node cuts off its whole subtree. For example, a chosen group
		/// with two chosen children and one unchosen child counts 3.
		/// </summary>
		private static void GetAssignCount(AssignablePropertyInfo info, object source, ref int count)
			{
			if (info.Chosen && source != null)
				{
				count++;

				if (info.PropertyType == AssignablePropertyType.Group && info.Children.Count > 0)
					{
					// A group's value is its property's value, else its fellow object, else the
					// source itself, the same order SetOneValue uses.
					object val;
					if (info.PropertyInfo != null)
						val = info.PropertyInfo.GetValue(source, null);
					else if (info.FellowObject != null)
						val = info.FellowObject;
					else
						val = source;
					foreach (AssignablePropertyInfo child in info.Children)
						{
						GetAssignCount(child, val, ref count);
						}
					}
				}
			}

		/// <summary>
		/// Applies one chosen node to all targets and advances the progress bar once per node; leaf
		/// kinds return after their loop, and groups recurse with matching sub-objects.
		/// </summary>
		private static void SetOneValue(AssignablePropertyInfo info, object source, ArrayList targets, CyProgressDialog dlg)
			{
			if (info.Chosen && source != null)
				{
				dlg.OverallValue++;

				if (info.PropertyType == AssignablePropertyType.System)
					{
					// The value is read once from the source and set on each target; targets with
					// options are called before and after through SettingValue and SetValue.
					object val = info.PropertyInfo.GetValue(source, null);
					foreach (object o in targets)
						{
						if (o == null)
							continue;
						var aapi = o as IAssignableObjectWithOptions;
						if (aapi != null)
							aapi.SettingValue(info.PropertyInfo, info.OptionsControl);
						info.PropertyInfo.SetValue(o, val, null);
						if (aapi != null)
							aapi.SetValue(info.PropertyInfo, info.OptionsControl);
						}
					return;
					}

				if (info.PropertyType == AssignablePropertyType.Dialog)
					{
					// Each target's own CyDialogData is filled in place through CopyValuesTo
					// rather than replaced; targets whose value is not CyDialogData are skipped.
					object val = info.PropertyInfo.GetValue(source, null);
					var cd = val as CyDialogData;
					if (cd != null)
						{
						foreach (object o in targets)
							{
							if (o == null)
								continue;
							object val2 = info.PropertyInfo.GetValue(o, null);
							var cd2 = val2 as CyDialogData;
							if (cd2 != null)
								{
								var aapi = cd2 as IAssignableObjectWithOptions;
								if (aapi != null)
									aapi.SettingValue(info.PropertyInfo, info.OptionsControl);
								cd.CopyValuesTo(cd2);
								if (aapi != null)
									aapi.SetValue(info.PropertyInfo, info.OptionsControl);
								var ao = val2 as IAssignableObject;
								if (ao != null)
									ao.OnAssignedProperties();
								}
							}
						}
					return;
					}

				if (info.PropertyType == AssignablePropertyType.Struct)
					{
					object val = info.PropertyInfo.GetValue(source, null);
					// CopyValuesTo is looked up on the runtime type of the source value; when no
					// such method exists, no target is touched.
					System.Reflection.MethodInfo mi = val.GetType().GetMethod("CopyValuesTo");
					if (mi != null)
						{
						foreach (object o in targets)
							{
							if (o == null)
								continue;
							var aapi = o as IAssignableObjectWithOptions;
							if (aapi != null)
								aapi.SettingValue(info.PropertyInfo, info.OptionsControl);
							object val2 = info.PropertyInfo.GetValue(o, null);
							if (val2 != null)
								{
								mi.Invoke(val, new object[] { val2 });
								if (aapi != null)
									aapi.SetValue(info.PropertyInfo, info.OptionsControl);
								var ao = val2 as IAssignableObject;
								if (ao != null)
									ao.OnAssignedProperties();
								}
							}
						}
					return;
					}

				if (info.PropertyType == AssignablePropertyType.Group && info.Children.Count > 0)
					{
					object val;
					ArrayList sharedList;

					// Builds the next level's target list: each target's property value (null for
					// a null target), or each target's fellow at FellowObjectIndex (a target with
					// index 1 but only one fellow adds nothing), or the targets themselves.
					if (info.PropertyInfo != null)
						{
						val = info.PropertyInfo.GetValue(source, null);
						sharedList = new ArrayList(targets.Count);
						for (int i = 0; i < targets.Count; i++)
							{
							sharedList.Add(targets[i] != null ? info.PropertyInfo.GetValue(targets[i], null) : null);
							}
						}
					else if (info.FellowObject != null)
						{
						val = info.FellowObject;
						sharedList = new ArrayList(targets.Count);
						for (int i = 0; i < targets.Count; i++)
							{
							var node = targets[i] as BaseObject;
							if (node != null && node.FellowObjects != null && info.FellowObjectIndex >= 0 &&
								info.FellowObjectIndex < node.FellowObjects.Count)
								sharedList.Add(node.FellowObjects[info.FellowObjectIndex]);
							}
						}
					else
						{
						val = source;
						sharedList = targets;
						}

					foreach (AssignablePropertyInfo child in info.Children)
						{
						SetOneValue(child, val, sharedList, dlg);
						}
					}
				}
			}
		}
	}
