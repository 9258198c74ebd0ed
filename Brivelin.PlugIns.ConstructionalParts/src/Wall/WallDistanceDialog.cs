/*
 * A resizable dialog with Apply and Cancel buttons and a single distance editor, used to edit the
 * ParallelDistance of the WallToolData held in Data. UpdateDialogData copies the value one way or
 * the other depending on its flag. The editor's change events are wired to the base dialog's
 * handlers. The updatingDialogData flag makes any nested call during a transfer return Success
 * without doing anything.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Brivelin.CyMath;
using Brivelin.CyGUI;
using Brivelin.CyGUI.Base;
using Brivelin.CyGUI.Controls;
using Brivelin.CyVisu.Public;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Tools;
using Brivelin.CyPlugIn;
using Brivelin.CyRoof;

namespace Brivelin.PlugIns.ConstructionalParts.Wall
{
	/// <summary>
	/// WallDistanceDialog の概要の説明です。
	/// </summary>
	public class WallDistanceDialog : CyDialog
	{
		public WallDistanceDialog()
			: base(DialogCreateFlags.MakeResizable
			| DialogCreateFlags.HavingApplyButton
			| DialogCreateFlags.HavingCancelButton)
		{
			//
			// Windows フォーム デザイナ サポートに必要です
			//
			InitializeComponent();

			// 初期フォーカスを長さエディットコントロールにする
			initiallyFocusedControl = edtDistance;

			// 長さエディットコントロールに値変更イベントを加える
			edtDistance.ValueChanging += OnDialogChanging;
			// Edits in the distance box are routed to the base class's change handling.
			edtDistance.ValueChanged += OnDialogChanged;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// ダイアログデータの更新
		/// </summary>
		/// <param name="updateDialogData"></param>
		/// <returns></returns>
		protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
		{
			// A nested call during a transfer, for instance one raised by setting
			// edtDistance.Value below, does nothing.
			if (updatingDialogData)
				return UpdateDialogDataResult.Success;

			// 壁ツールのダイアログを更新
			var wallToolData = Data as WallToolData;
			// Any data other than WallToolData is refused.
			if (wallToolData == null)
				return UpdateDialogDataResult.NoSuchData;

			updatingDialogData = true;

			UpdateDialogDataResult result;

			if (updateDialogData)
			{
				//
				// ダイアログ → データ
				//
				// --配置距離
				wallToolData.ParallelDistance = edtDistance.Value;

				// True copies dialog to data and reports DataChanged; false copies data to dialog
				// and reports DialogChanged.
				result = UpdateDialogDataResult.Success | UpdateDialogDataResult.DataChanged;
			}
			else
			{
				//
				// データ → ダイアログ
				//
				// --配置距離
				edtDistance.Value = wallToolData.ParallelDistance;

				result = UpdateDialogDataResult.Success | UpdateDialogDataResult.DialogChanged;
			}

			// The flag is cleared again before returning.
			updatingDialogData = false;

			return result;
		}

		#region Dialog Wizard

		// 長さ編集コントロール
		private NumericEditor edtDistance;
		private Label lblDistance;

		/// <summary>
		/// The designer container; Dispose releases it when it is not null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager res = new ComponentResourceManager(typeof(WallDistanceDialog));

			this.edtDistance = new NumericEditor();
			this.lblDistance = new Label();
			((System.ComponentModel.ISupportInitialize)(this.edtDistance)).BeginInit();
			this.SuspendLayout();

			//長さ
			this.edtDistance.BackColor = System.Drawing.Color.Transparent;
			res.ApplyResources(this.edtDistance, "edtDistance");
			this.edtDistance.Name = "edtDistance";
			this.edtDistance.Value = 1;
			this.edtDistance.ValueType = NumericValueType.Distance;

			// 長さ
			res.ApplyResources(this.lblDistance, "lblDistance");
			this.lblDistance.Name = "lblDistance";


			// 自身
			res.ApplyResources(this, "$this");
			this.Controls.Add(this.lblDistance);
			this.Controls.Add(this.edtDistance);
			this.Name = "WallDistanceDialog";

			this.Controls.SetChildIndex(this.edtDistance, 0);
			this.Controls.SetChildIndex(this.lblDistance, 0);
			((System.ComponentModel.ISupportInitialize)(this.edtDistance)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
