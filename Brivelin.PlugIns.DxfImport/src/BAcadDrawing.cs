/*
 * Places an imported CAD drawing in a document as a symbol built from 2D objects and the source
 * file name. It adds drawing-specific type names, an "adjust scaling" task that pushes a
 * ScaleDrawingTool, and access to its AcadDrawingProperties. On deserialization it finds the
 * loader registered for the file's extension and, for the length of the base deserialization,
 * lends it the stored import data.
 */
using System;
using System.Runtime.Serialization;
using Brivelin.CyCore;
using Brivelin.CyCore.Collections;
using Brivelin.CyCore.Graphics2D;
using Brivelin.CyCore.Tools;
using Brivelin.CyCore.V2D;
using Brivelin.CyGUI.Base;
using Brivelin.PrilaZo.Attributes;
using Brivelin.PrilaZo.IO;

namespace Brivelin.PlugIns.DxfImport
{
  [Serializable]
  public class BAcadDrawing : BSymbol, ICustomTaskProvider
  {
    public BAcadDrawing(Document doc, V2DObjectList v2dObjectList, string fileName)
      : base(doc, v2dObjectList, fileName)
    {
    }

    public BAcadDrawing(BAcadDrawing source)
      : base(source)
    {
    }

    protected BAcadDrawing(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

    public override string GetTypeName(TypeNameCase nameCase)
    {
      switch (nameCase) {
        case TypeNameCase.Singular:
          return ResourceHelper.GetString("strDrawingSingular");
        case TypeNameCase.Plural:
          return ResourceHelper.GetString("strDrawingPlural");
        case TypeNameCase.Genitive:
          return ResourceHelper.GetString("strDrawingGenitive");
        default:
          return base.GetTypeName(nameCase);
      }
    }

    public override object Clone()
    {
      BAcadDrawing result = new BAcadDrawing(this);
      // A user-made copy gets a new GUID, while CloneUndo below keeps the original one so that an
      // undo snapshot stays the same object.
      result.objectGuid = Guid.NewGuid();
      return result;
    }

    public override object CloneUndo()
    {
      return new BAcadDrawing(this);
    }

    public override void OnDeserialization(object sender)
    {
      // The loader is looked up by the extension of the stored file name, and the cast gives null
      // for loaders of any other type.
      AcadDrawingLoader loader = IOManager.IORegistry[CyFileType.Document].
        FindLoaderByExtension(this.fileName) as AcadDrawingLoader;
      AcadDrawingProperties drawingProps = this.DrawingProps;
      if (loader!=null && drawingProps!=null)
        loader.ImportData = drawingProps.ImportData;
      // Base deserialization runs with the loader holding this drawing's import data. The finally
      // block clears that data even when deserialization throws, so it is not left on a shared
      // loader.
      try {
        base.OnDeserialization(sender);
      }
      finally {
        if (loader!=null)
          loader.ImportData = null;
      }
    }

    public override bool AddCustomTasks(CustomTaskList customTasks)
    {
      base.AddCustomTasks(customTasks);
      customTasks.Add(new CustomTask(
        ResourceHelper.GetString("mnuAdjustScaling"), 
        new EventHandler(this.OnAdjustScaling),
        System.Windows.Forms.Shortcut.None));

      return true;
    }

    [AssignableProperty(typeof(ResourceHelper), "strDrawingProps", AssignablePropertyType.Object)]
    public virtual AcadDrawingProperties DrawingProps
    {
      get {
        // Null when the object properties hold no AcadDrawingProperties entry.
        return this.objectProps.GetTypedObject(typeof(AcadDrawingProperties)) as AcadDrawingProperties;
      }
    }

    private void OnAdjustScaling(object sender, EventArgs e)
    {
      // Create and push scale to fit tool
      ScaleDrawingTool tool = new ScaleDrawingTool(this, ResourceHelper.GetString("mnuAdjustScaling"));
      // The tool works on this drawing and is pushed onto the document's tool stack.
      this.objectDocument.ToolStack.Push(tool, true);
    }
  }
}
