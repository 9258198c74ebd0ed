/*
 * Lets the user edit a LineProperties object's line colour, pen style and pen width through three
 * controls. The constructor first builds the controls, then routes each one's change event to
 * OnDialogChanged. UpdateDialogData copies values in whichever direction its argument selects.
 * Loading values into the controls raises those same change events, which is why that method
 * guards against being re-entered.
 */
namespace Brivelin.CyGUI.Drawing 
{
    using Base;
    using Brivelin.CyGUI.Controls;
    using Brivelin.CyGUI.Controls.ColorSelection;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog that edits a LineProperties object held in Data: its colour, pen style and width,
    /// with the controls of the line page.
    /// </summary>
    public class LinePropertiesDialog : CyDialog
    {
        //@cmember Line options
        private GroupBox grpLineProps;
        private Label lblColor;
        private ColorSelector colColor;
        private Label lblPenstyle;
        private PenStyleComboBox cboPenStyle;
        private Label lblPenWidth;
        private PenWidthComboBox cboPenWidth;

        /// <summary>
        /// Creates a new instance of the <c>LinePropertiesDialog</c> class.
        /// </summary>
        public LinePropertiesDialog()
        {
            /* init the form components */
            InitializeComponent();

            /* attach additional event handlers to form components */
            colColor.ColorChanged += new EventHandler(this.OnDialogChanged);
            cboPenStyle.SelectedIndexChanged += new EventHandler(this.OnDialogChanged);
            // The pen width control has its own event delegate type, but the same handler still
            // receives it.
            cboPenWidth.PenWidthChanged += new PenWidthChangedEventHandler(this.OnDialogChanged);
        }

        /// <summary>
        /// Returns NoOperation while a call is already running and DataTypeInvalid when Data is not
        /// a LineProperties. Otherwise it returns DataValidated after storing or DialogUpdated
        /// after loading.
        /// </summary>
        protected override UpdateDialogDataResult UpdateDialogData(bool updateDialogData)
        {
            // Re-entrancy guard: writing control values below raises change events that would call
            // back into this method while it is half done.
            if (this.updatingDialogData)
            {
                return UpdateDialogDataResult.NoOperation;
            }

            // The as cast gives null both when Data is unset and when it is some other type, so
            // both cases fall to DataTypeInvalid.
            LineProperties lineProperties = this.Data as LineProperties;

            if (lineProperties == null)
            {
                return UpdateDialogDataResult.DataTypeInvalid;
            }

            this.updatingDialogData = true;
            UpdateDialogDataResult result;

            // True copies control values into the data; false loads the data into the controls.
            if (updateDialogData)
            {
                lineProperties.LineColor = colColor.Color;
                lineProperties.PenStyle = cboPenStyle.SelectedPenStyle;
                lineProperties.Width = cboPenWidth.PenWidth;

                result = UpdateDialogDataResult.DataValidated;
            }
            else
            {
                colColor.Color = lineProperties.LineColor;
                cboPenStyle.SelectedPenStyle = lineProperties.PenStyle;
                cboPenWidth.PenWidth = lineProperties.Width;

                result = UpdateDialogDataResult.DialogUpdated;
            }

            // Clearing the flag here lets later user edits reach this method again.
            this.updatingDialogData = false;
            return result;
        }

        /// <summary>
        /// Sizes and texts come from the form's resources. Color White and PenWidth 0.01 are only
        /// starting values until data is loaded.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinePropertiesDialog));
            this.grpLineProps = new GroupBox();
            this.lblColor = new Label();
            this.colColor = new ColorSelector();
            this.lblPenstyle = new Label();
            this.cboPenStyle = new PenStyleComboBox();
            this.lblPenWidth = new Label();
            this.cboPenWidth = new PenWidthComboBox();
            this.grpLineProps.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPenStyle)).BeginInit();
            this.SuspendLayout();
            // 
            // grpLineProps
            // 
            this.grpLineProps.Controls.Add(this.lblColor);
            this.grpLineProps.Controls.Add(this.colColor);
            this.grpLineProps.Controls.Add(this.lblPenstyle);
            this.grpLineProps.Controls.Add(this.cboPenStyle);
            this.grpLineProps.Controls.Add(this.lblPenWidth);
            this.grpLineProps.Controls.Add(this.cboPenWidth);
            resources.ApplyResources(this.grpLineProps, "grpLineProps");
            this.grpLineProps.Name = "grpLineProps";
            // 
            // lblColor
            // 
            resources.ApplyResources(this.lblColor, "lblColor");
            this.lblColor.Name = "lblColor";
            // 
            // colColor
            // 
            this.colColor.Color = Color.White;
            resources.ApplyResources(this.colColor, "colColor");
            this.colColor.Name = "colColor";
            // 
            // lblPenstyle
            // 
            resources.ApplyResources(this.lblPenstyle, "lblPenstyle");
            this.lblPenstyle.Name = "lblPenstyle";
            // 
            // cboPenStyle
            // 
            this.cboPenStyle.DrawMode = DrawMode.OwnerDrawVariable;
            this.cboPenStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboPenStyle, "cboPenStyle");
            this.cboPenStyle.Name = "cboPenStyle";
            // 
            // lblPenWidth
            // 
            resources.ApplyResources(this.lblPenWidth, "lblPenWidth");
            this.lblPenWidth.Name = "lblPenWidth";
            // 
            // cboPenWidth
            // 
            this.cboPenWidth.FormattingEnabled = true;
            resources.ApplyResources(this.cboPenWidth, "cboPenWidth");
            this.cboPenWidth.Name = "cboPenWidth";
            this.cboPenWidth.PenWidth = 0.01F;
            // 
            // LinePropertiesDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.grpLineProps);
            this.Name = "LinePropertiesDialog";
            this.Controls.SetChildIndex(this.grpLineProps, 0);
            this.grpLineProps.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboPenStyle)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
