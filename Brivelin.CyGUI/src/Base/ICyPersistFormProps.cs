using System.Windows.Forms;

namespace Brivelin.CyGUI.Base
{
    /// <summary>
    /// Forms implementing this interface are able to persit form properties by
    /// using an associated CyFormProps implementation.
    /// </summary>
    public interface ICyPersistFormProps
    {
        /// <summary>
        /// Gets or sets the associated form properties object
        /// </summary>
        CyFormProps FormProps
        {
            // The form properties object that stores and restores this form's settings.
            get;
            set;
        }

        /// <summary>
        /// Gets the associated form object
        /// </summary>
        Form ParentForm
        {
            // The form whose properties are persisted; it may differ from the implementing object.
            get;
            set;
        }

        /// <summary>
        /// Should be invoked when form invisible recreation takes place.
        /// This is typically caused by modification of the TopLevel property
        /// after form initialization.
        /// </summary>
        void OnInvisibleRecreation();
    }
}
