/*
 * Keeps a true/false flag for every application message and moves these flags between the settings
 * dialog, copies and the configuration store. A new instance starts every key of
 * Application.AppMessages at true. ReadDefaults overwrites the flags from a config category, and
 * WriteDefaults writes them all back and persists them. AddDialogPages attaches a
 * MessageSettingsPage bound to this instance, and Clone and CopyValuesTo give other instances
 * their own copy of the dictionary.
 */
using System.Collections.Generic;

using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo;
using Brivelin.PrilaZo.Collections;
using Brivelin.PrilaZo.Configuration;

namespace Brivelin.CyCore.Settings
{
   public class MessageSettings : CyDialogData , ICyDialogPageProvider , ICyDialogDefaultsProvider
   {
      /// <summary>
      /// The dictionary instance is fixed, so the page and copies change its contents rather than
      /// replace it.
      /// </summary>
      private readonly BaseDictionary<string,bool> messageStates = new BaseDictionary<string,bool>();

      public MessageSettings()
      {
         foreach (KeyValuePair<string,string> msg in Application.AppMessages)
            messageStates.Add (msg.Key,true);
      }

      public MessageSettings (MessageSettings source) : base(source)
      {
         // Entries are copied one by one, so the new instance owns a separate dictionary and later
         // changes on either side do not show in the other.
         foreach (KeyValuePair<string, bool> state in source.messageStates)
            messageStates.Add (state.Key, state.Value);
      }

      public BaseDictionary<string, bool> MessageStates
      {
         get { return messageStates; }
      }

      public override void CopyValuesTo (CyDialogData destination)
      {
         // A null destination throws. Copying onto itself returns early, which also keeps the
         // Clear below from wiping the source's own entries.
         if (ReferenceEquals (destination, null))
            throw new BaseArgumentNullException ("destination");
         if (ReferenceEquals (destination, this))
            return;

         MessageSettings messageDestination = destination as MessageSettings;
         
         // A destination of another CyDialogData type is left unchanged without an error.
         if (messageDestination == null)
            return;

         // Clearing first makes the destination end with exactly this key set, dropping keys it
         // had that this instance lacks.
         messageDestination.messageStates.Clear();
         
         foreach (KeyValuePair<string, bool> state in messageStates)
            messageDestination.messageStates.Add (state.Key, state.Value);
      }

      public bool AddDialogPages (CyDialogPageArgs args)
      {
         if (args == null)
            return false;

         MessageSettingsPage pageCore = new MessageSettingsPage();
         pageCore.SetDataReference (this);
         pageCore.ListImage = ResourceHelper.LoadBitmap ("imgMessageSettings32");
         pageCore.TreeImage = ResourceHelper.LoadBitmap ("imgMessageSettings16");
         
         if (args.ParentPageNode != null)
            args.ParentPageNode.PageNodes.Add (pageCore);
         else
            args.PageContainer.PageNodes.Add (pageCore);
         
         return true;
      }

      public bool ReadDefaults (CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory cat = eventArgs.ConfigCategory;

         if (cat == null)
            return false;

         // Differences are gathered apart and applied after the loop, so messageStates is not
         // altered while it is being enumerated; the extra dictionary is created only if some
         // value differs.
         BaseDictionary<string, bool> stateChangesPending = null;

         foreach (KeyValuePair<string, bool> state in messageStates)
         {
            // Only keys already present are read, and a key missing from the category yields true,
            // so an empty category resets every flag to true.
            bool val = cat.GetValue (state.Key, true);

            if (val != state.Value)
            {
               if (stateChangesPending == null)
                  stateChangesPending = new BaseDictionary<string, bool>();

               stateChangesPending.Add (state.Key, val);
            }
         }

         if (stateChangesPending != null)
         {
            foreach (KeyValuePair<string, bool> pending in stateChangesPending)
            {
               // Remove then Add replaces the value of a key that is already present.
               messageStates.Remove (pending.Key);
               messageStates.Add (pending.Key, pending.Value);
            }
         }

         return true;      
      }

      public bool WriteDefaults (CyDialogDefaultsEventArgs eventArgs)
      {
         CyConfigCategory cat = eventArgs.ConfigCategory;

         if (cat == null)
            return false;

         // Every flag is written, including those still at true, and the result of PersistChanges
         // becomes the return value.
         foreach (KeyValuePair<string, bool> state in messageStates)
            cat.SetValue (state.Key, state.Value);

         return cat.Configuration.PersistChanges();
      }

      public override object Clone()
      {
         return new MessageSettings (this);
      }
   }
}
