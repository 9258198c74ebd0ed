/*
 * One-click tool that edits the material of the object under the cursor in a 3D view. A click
 * looks up the material and the object at the pixel, and the user edits a clone in a list dialog.
 * On OK the document replaces the original material with the clone at the hit position. A failed
 * lookup beeps and keeps the tool waiting, while a completed pick ends with Result.Done whether or
 * not the dialog was confirmed.
 */
namespace Brivelin.CyCore.Tools
{
	public class ToolEditMaterial : ToolOnePoint
	{
		/// <summary>
		/// Passed to MessageBeep as the sound for a failed pick.
		/// </summary>
		private const int ExclamationBeep = 48;

		public ToolEditMaterial(Document doc, BFoil foil, string undoText, Brivelin.CyCore.Cursors.Cursor cursor, ExclusiveMode exclusiveMode)
			: base(doc, foil, undoText, cursor, exclusiveMode)
		{
			// The default material cursor is used only when no cursor is passed in.
			if (cursor == null)
			{
				this.cursor = new Brivelin.CyCore.Cursors.CursorMaterial(this);
			}
			this.restrictToWorkingPlane = false;
		}

		#region Event Handling

		protected override Tool.Result TransferPoint(Brivelin.CyMath.Vector3 point)
		{
			base.TransferPoint(point);
			var viewMap = currentViewMap as ViewMap3D;
			if (viewMap == null)
			{
				Brivelin.PrilaZo.Win32.User32Api.MessageBeep(ExclamationBeep);
				return Result.GoOn;
			}
			Brivelin.CyMath.Transform3D globalTrafo3D = null;
			var material = viewMap.MaterialUnderCursor(currentPixPoint, ref globalTrafo3D);
			if (material == null)
			{
				Brivelin.PrilaZo.Win32.User32Api.MessageBeep(ExclamationBeep);
				return Result.GoOn;
			}
			var objDetArgs = new ObjectDetectionArgs();
			// objDetArgs receives the hit position that is later passed to the replacement.
			BaseObject cObj = (BaseObject)viewMap.ObjectUnderCursor(currentPixPoint, objDetArgs);			
			if (cObj == null)
			{
				Brivelin.PrilaZo.Win32.User32Api.MessageBeep(ExclamationBeep);
				return Result.GoOn;
			}

			// The dialog works on a clone, so the original is still available for
			// ReplaceMaterialOnBaseObject to replace; the clone is disposed through SceneManager
			// whether the dialog was confirmed or not.
			var clonedMaterial = (Brivelin.CyVisu.Public.IMaterial)((System.ICloneable)material).Clone();
			var materialHandler = new Brivelin.CyCore.Graphics3D.MaterialHandler(clonedMaterial);

			var listDialog = new Brivelin.CyGUI.Base.CyListDialog();
			if (listDialog.ShowDialog(Application.MDIWindow, materialHandler) == System.Windows.Forms.DialogResult.OK)
			{
				document.ReplaceMaterialOnBaseObject(cObj, material, clonedMaterial, objDetArgs.HitPosition, null, null, true, false);
			}
			Brivelin.CyVisu.Public.SceneManager.DisposeMaterial(clonedMaterial);
			return Result.Done;
		}

		#endregion Event Handling

		public override void SetStatusbarText()
		{
			Application.StatusbarText = ResourceHelper.GetString("strSelectEditMaterial");
		}
	}
}
