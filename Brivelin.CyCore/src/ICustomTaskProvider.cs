using System;
using Brivelin.CyCore.Collections;

namespace Brivelin.CyCore
{
    /// <summary>
    /// This interface can be implemented by objects that wish to provide their own customer tasks.
    /// </summary>
    public interface ICustomTaskProvider
    {
        /// <summary>Adds Custom tasks to the field already present</summary>
        /// <param name="customTasks">CustomTask list to add custom tasks to</param>
        bool AddCustomTasks(CustomTaskList customTasks);
    }

    /// <summary>
    /// This interface provides for customization of the Properties ultragrid
    /// associated with the BBaseSketch interface.
    /// </summary>
    public interface IDefaultTaskCustomizer
    {
        /// <summary>
        /// The text label used for the default task button in the property grid
        /// </summary>
        string DefaultTaskMenuEntryText { get; } 

        /// <summary>
        /// OnDefaultButton is an event handler that will be called when the user clicks the
        /// default action button.
        /// </summary>
        /// <param name="sender">Who sent this message</param>
        /// <param name="e">The EventArgs for the default action button's task</param>
        void OnDefaultTask(object sender, EventArgs e);
    }
}
