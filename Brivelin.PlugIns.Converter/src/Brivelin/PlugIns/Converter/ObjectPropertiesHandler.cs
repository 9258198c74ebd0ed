/*
 * Wraps one settings object as the data of a dialog object by adding it to the inherited list.
 */
namespace Brivelin.PlugIns.Converter
{
    using App.Dialogs;
    using Brivelin.CyGUI.Base;
    using System;

    public class ObjectPropertiesHandler : CyDialogObject
    {
        public ObjectPropertiesHandler(CyDialogData settings)
        {
            this.dataObjects.Add(settings);
        }
    }
}
