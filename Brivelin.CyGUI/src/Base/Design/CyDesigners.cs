using System;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Brivelin.CyGUI.Base.Design
{
    /// <summary>
    /// Design-time code serializer of the dialog framework's controls: serializes a control as the serializer of
    /// its base Windows Forms type does.
    /// </summary>
    public class CyControlCodeDomSerializer : CodeDomSerializer
    {
        private CodeDomSerializer GetBaseSerializer(IDesignerSerializationManager manager)
        {
            return (CodeDomSerializer)manager.GetSerializer(typeof(UserControl), typeof(CodeDomSerializer));
        }

        public override object Deserialize(IDesignerSerializationManager manager, object codeObject)
        {
            return GetBaseSerializer(manager).Deserialize(manager, codeObject);
        }

        public override object Serialize(IDesignerSerializationManager manager, object value)
        {
            return GetBaseSerializer(manager).Serialize(manager, value);
        }
    }

    public class CyDialogPageDesignerSerializer : CyControlCodeDomSerializer { }

    public class CyDialogListCodeDomSerializer : CyControlCodeDomSerializer { }

    public class CyDialogTreeSerializer : CyControlCodeDomSerializer { }

    /// <summary>
    /// Designer of a dialog page hosted on a form: the page holds the controls dropped on it.
    /// </summary>
    public class CyDialogPageDesigner : ParentControlDesigner { }

    public class CyDialogListDesigner : ParentControlDesigner { }

    public class CyListBarDesigner : ParentControlDesigner { }
}

namespace Brivelin.CyGUI.Controls.Design
{
    /// <summary>
    /// Designers of the controls of Brivelin.CyGUI.Controls: they add no design-time behavior of their own.
    /// </summary>
    public class CatalogTreeViewDesigner : ControlDesigner { }

    public class CatalogListViewDesigner : ControlDesigner { }

    public class NumericEditorDesigner : ControlDesigner { }
}
