/*
 * Shows the application messages in a checked list box inside a group box and keeps it in step
 * with a MessageSettings object. UpdateDialogData works in two directions: with false it hands the
 * settings' dictionary to the list box, and with true it rebuilds the dictionary from the list
 * items. Toggling an entry raises MessageStateChanged, which is wired to OnDialogPageChanged.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Brivelin.CyCore.Controls;
using Brivelin.CyGUI.Base;

namespace Brivelin.CyCore.Settings
{
   /// <summary>
   /// Implementation of a custom settings dialog page.
   /// </summary>
   public class MessageSettingsPage : CyUserDialogPage
   {
      public MessageSettingsPage()
      {
         InitializeComponent();
      }

      private GroupBox grpAppMessages;
      private AppMessagesListBox amlbMessages;
      private IContainer components;

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (MessageSettingsPage));
         this.grpAppMessages = new System.Windows.Forms.GroupBox();
         this.amlbMessages = new Brivelin.CyCore.Controls.AppMessagesListBox();
         this.grpAppMessages.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
         this.SuspendLayout();
         // 
         // grpAppMessages
         // 
         this.grpAppMessages.Controls.Add (this.amlbMessages);
         resources.ApplyResources (this.grpAppMessages, "grpAppMessages");
         this.grpAppMessages.Name = "grpAppMessages";
         this.grpAppMessages.TabStop = false;
         // 
         // amlbMessages
         // 
         this.amlbMessages.CheckOnClick = true;
         this.amlbMessages.FormattingEnabled = true;
         resources.ApplyResources (this.amlbMessages, "amlbMessageStates");
         this.amlbMessages.Name = "amlbMessageStates";
         this.amlbMessages.MessageStateChanged += new System.EventHandler(this.OnDialogPageChanged);
         // 
         // MessageSettingsPage
         // 
         this.Controls.Add (this.grpAppMessages);
         this.Name = "MessageSettingsPage";
         resources.ApplyResources (this, "$this");
         this.grpAppMessages.ResumeLayout (false);
         ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
         this.ResumeLayout (false);
      }

      protected override void Dispose (bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose (disposing);
      }

      #region Data Update

      protected override UpdateDialogDataResult UpdateDialogData (bool updateDialogData)
      {
         // A call made while an update is already running returns Success at once. The flag is
         // reset in finally, even if the update throws.
         if (updatingDialogData)
            return UpdateDialogDataResult.Success;

         MessageSettings data = Data as MessageSettings;

         if (data == null)
            return UpdateDialogDataResult.Failed;

         updatingDialogData = true;

         try
         {
            if (updateDialogData == false)
            {
               amlbMessages.MessageStates = data.MessageStates;
               return UpdateDialogDataResult.Unchanged;
            }
            
            // The dictionary is rebuilt from the list, so it ends up with exactly the keys of the
            // list items; items that are not AppMessagesListBoxItem are skipped.
            data.MessageStates.Clear();

            foreach (object item in amlbMessages.Items)
            {
               AppMessagesListBoxItem msg = item as AppMessagesListBoxItem;
               
               if (msg != null)
                  data.MessageStates.Add (msg.Identifier, msg.State);
            }

            return UpdateDialogDataResult.Changed;
         }
         finally
         {
            updatingDialogData = false;
         }
      }

      #endregion
   }   
}
