/*
 * Options contract for choosing target objects: CreateOptionsData makes a CyDialogData, and that
 * same data object is handed to both CreateOptionsControl and FilterTargetObjects.
 */
using System.Windows.Forms;
using Brivelin.CyCore.PlugIn;
using Brivelin.CyCore.Collections;
using Brivelin.CyGUI.Base;


namespace Brivelin.CyCore.Editing.AssignProperties
{
    public interface IChooseTargetOptionsProvider
    {
    	UserControl CreateOptionsControl(CyDialogData optionsData);
    	
    	CyDialogData CreateOptionsData();
    	
    	void FilterTargetObjects(BaseObjectCollList targetObjects, CyDialogData optionsData);
    }
}
