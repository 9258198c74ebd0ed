/*
 * Static menu handlers that start interactive guide construction tools on the active graphic view,
 * and open the guide settings dialog on a right click. Each click handler first checks that a view
 * exists, is a graphic view and has a document, and otherwise returns without doing anything. When
 * that check passes, it builds one tool fixed to a single mode and hands it to the document's tool
 * stack, always with true as the second argument. The 2D guide-line handlers also read parentKey
 * to choose how far the line extends, and the 2D element handlers push the tool's InputTool rather
 * than the tool itself. Six of the 3D handlers push a plane-choosing tool right after the guide
 * tool, and the two right-click handlers share one properties lookup.
 */
using System;
using System.Text;
using Brivelin.CyCore.Tools;
using Brivelin.PrilaZo;
using Brivelin.CyMath;

namespace Brivelin.CyCore.Guides
{
   /// <summary>
   /// Diese Klasse enthaelt alle GUIDE-Tools und Menueeintraege fuer "How to".
   /// </summary>
   public class Guides
   {
      #region constructor/destructor

      /// <summary>
      /// Private and empty, so no instance can be created from outside; every other member is
      /// static and is reached only through the class name.
      /// </summary>
      private Guides()
      {

      }
      #endregion
      #region HowTo 2D
      #region GuideLine
      /// <summary>
      /// Starts a vertical guide line. parentKey chooses the extension, so a null parentKey makes
      /// CompareTo throw a NullReferenceException once the view check has passed.
      /// </summary>
      public static void OnGuideHow1Click(IView activeView, string parentKey)
      {
         // All three conditions must hold before anything is built. Because && stops early, a null
         // view never has its IsGraphicView or Document read.
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            // Infinite is the default, and only an exact match of "GuideRange" changes it. For
            // example, parentKey "GuideRange" gives Range, while "Guide" or "" keeps Infinite.
            // string.CompareTo compares using the current culture and returns 0 only when the two
            // strings are equal under that comparison.
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            // The tool is bound to the view's document and its active foil, and is labelled with
            // the localized text stored under the key "strGuideLine". Only the last argument, the
            // guide-line type, differs between the eight line handlers.
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Vertical);
            // Once the tool is on the tool stack, this method keeps no reference to it, so
            // everything after the menu click is handled by that stack.
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is Horizontal.
      /// </summary>
      public static void OnGuideHow2Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Horizontal);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is UserDefined.
      /// </summary>
      public static void OnGuideHow3Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.UserDefined);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is Perpendicular.
      /// </summary>
      public static void OnGuideHow4Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Perpendicular);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is Angular.
      /// </summary>
      public static void OnGuideHow5Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Angular);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is Parallel.
      /// </summary>
      public static void OnGuideHow6Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Parallel);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is Central.
      /// </summary>
      public static void OnGuideHow7Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.Central);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// Same steps as OnGuideHow1Click, except the line type is ParallelDistance. parentKey again
      /// chooses between Range and Infinite.
      /// </summary>
      public static void OnGuideHow8Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideLineExtensionType extType = GuideLineExtensionType.Infinite;
            if (parentKey.CompareTo("GuideRange") == 0)
            {
               extType = GuideLineExtensionType.Range;
            }
            GuideLineTool tool = new GuideLineTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), extType, GuideLineType.ParallelDistance);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      #endregion
      #region Rectangle
      /// <summary>
      /// Uses the GuideElementTool constructor without a guide type or shape mode, which is the
      /// only element handler to do so. parentKey is not read here or in any other element handler.
      /// </summary>
      public static void OnGuideRectHow1Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            // The label key is "strGuideElement", shared by every rectangle, circle, arc and
            // ellipse handler.
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"));
            // InputTool may be null, and then nothing is pushed and the click has no visible
            // effect. The GuideElementTool itself is never put on the stack; only the input tool
            // it provides is pushed.
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      #endregion
      #region Circle/Arc
      #region Circle
      /// <summary>
      /// Circle guide built from two points taken as a diameter. The guide type Circle is paired
      /// with a ToolCircle.CircleType value that sets how the points are entered.
      /// </summary>
      public static void OnGuideCircleHow1Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Circle, ToolCircle.CircleType.TwoPointsDiameter);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Circle guide from two points taken as a radius. Otherwise the same as
      /// OnGuideCircleHow1Click.
      /// </summary>
      public static void OnGuideCircleHow2Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Circle, ToolCircle.CircleType.TwoPointsRadius);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Circle guide from two points given as a rectangle. Otherwise the same as
      /// OnGuideCircleHow1Click.
      /// </summary>
      public static void OnGuideCircleHow3Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Circle, ToolCircle.CircleType.TwoPointsRectangle);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Circle guide through three points. Otherwise the same as OnGuideCircleHow1Click.
      /// </summary>
      public static void OnGuideCircleHow4Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Circle, ToolCircle.CircleType.ThreePoints);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      #endregion
      #region Arc
      /// <summary>
      /// Arc guide through three points. The arc handlers pass an extra boolean to the constructor,
      /// and here it is true.
      /// </summary>
      public static void OnGuideCircleHow5Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Arc, ToolArc.ArcType.ThreePoints, true);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Arc guide in ThreePointsRadius mode, again with the boolean true.
      /// </summary>
      public static void OnGuideCircleHow6Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Arc, ToolArc.ArcType.ThreePointsRadius, true);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      #endregion
      #region Ellipse
      /// <summary>
      /// Ellipse guide from two points as a radius. It passes an EllipseType value and, unlike the
      /// arc handlers, no extra boolean.
      /// </summary>
      public static void OnGuideEllipseHow1Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Ellipse, ToolEllipse.EllipseType.TwoPointsRadius);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Ellipse guide from two points as a diameter. Otherwise the same as
      /// OnGuideEllipseHow1Click.
      /// </summary>
      public static void OnGuideEllipseHow2Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Ellipse, ToolEllipse.EllipseType.TwoPointsDiameter);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      /// <summary>
      /// Sits under the ellipse menu but builds an Arc guide in ThreePointsRadius mode. It differs
      /// from OnGuideCircleHow6Click only in passing false as the last argument.
      /// </summary>
      public static void OnGuideEllipseHow3Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideElementTool tool = new GuideElementTool(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideElement"),
               GuideType.Arc, ToolArc.ArcType.ThreePointsRadius, false);
            if (tool.InputTool != null)
            {
               activeView.Document.ToolStack.Push(tool.InputTool, true);
            }
         }
      }
      #endregion

      #endregion
      #endregion
      #region HowTo 3D
      #region GuideLine3D
      /// <summary>
      /// 3D guide line along the X axis. The 3D handlers use GuideTool3D, which is pushed directly,
      /// not through an input tool. Its mode comes from BGuide3D.EnterMode, and parentKey is
      /// ignored.
      /// </summary>
      public static void OnGuideGuide3DHow1Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.AxisX);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// 3D guide line along the Y axis. Otherwise the same as OnGuideGuide3DHow1Click.
      /// </summary>
      public static void OnGuideGuide3DHow2Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.AxisY);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// 3D guide line along the Z axis. Otherwise the same as OnGuideGuide3DHow1Click.
      /// </summary>
      public static void OnGuideGuide3DHow3Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.AxisZ);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// 3D guide line in TwoPoints mode, with a single push like the axis handlers.
      /// </summary>
      public static void OnGuideGuide3DHow4Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.TwoPoints);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// 3D guide line in TwoPointsEndless mode. Otherwise the same as OnGuideGuide3DHow4Click.
      /// </summary>
      public static void OnGuideGuide3DHow5Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.TwoPointsEndless);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// 3D guide line in AutoEdge mode. This is the last of the 3D handlers that push just one
      /// tool.
      /// </summary>
      public static void OnGuideGuide3DHow6Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.AutoEdge);
            activeView.Document.ToolStack.Push(tool, true);
         }
      }
      /// <summary>
      /// The first of six handlers that push two tools: the guide tool in a plane-based mode, and
      /// then a ToolChoosePlane.
      /// </summary>
      public static void OnGuideGuide3DHow7Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.ParallelEdgePlane);
            activeView.Document.ToolStack.Push(tool, true);
            // The plane tool is labelled with the text stored under "strPolygon". It is pushed
            // second, so it ends up above the guide tool on the stack. Swapping the two pushes
            // would change which tool is on top.
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      /// <summary>
      /// Two-tool setup in ParallelEdgePlaneDistance mode. Otherwise the same as
      /// OnGuideGuide3DHow7Click.
      /// </summary>
      public static void OnGuideGuide3DHow8Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.ParallelEdgePlaneDistance);
            activeView.Document.ToolStack.Push(tool, true);
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      /// <summary>
      /// Two-tool setup in TwoPointsEndlessPlane mode. Otherwise the same as
      /// OnGuideGuide3DHow7Click.
      /// </summary>
      public static void OnGuideGuide3DHow9Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.TwoPointsEndlessPlane);
            activeView.Document.ToolStack.Push(tool, true);
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      /// <summary>
      /// Two-tool setup in OrthogonalPlane mode. Otherwise the same as OnGuideGuide3DHow7Click.
      /// </summary>
      public static void OnGuideGuide3DHow10Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.OrthogonalPlane);
            activeView.Document.ToolStack.Push(tool, true);
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      /// <summary>
      /// Two-tool setup in VerticalPlane mode. Otherwise the same as OnGuideGuide3DHow7Click.
      /// </summary>
      public static void OnGuideGuide3DHow11Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.VerticalPlane);
            activeView.Document.ToolStack.Push(tool, true);
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      /// <summary>
      /// Two-tool setup in HorizontalPlane mode, the last of the six plane-based handlers.
      /// </summary>
      public static void OnGuideGuide3DHow12Click(IView activeView, string parentKey)
      {
         if (activeView != null && activeView.IsGraphicView && (activeView.Document != null))
         {
            GuideTool3D tool = new GuideTool3D(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strGuideLine"), BGuide3D.EnterMode.HorizontalPlane);
            activeView.Document.ToolStack.Push(tool, true);
            Tool toolChoose = new ToolChoosePlane(activeView.Document, activeView.ActiveFoil, ResourceHelper.GetString("strPolygon"));
            activeView.Document.ToolStack.Push(toolChoose, true);
         }
      }
      #endregion
      #endregion
      #region onRightClick
      /// <summary>
      /// Dieses Event wird ausgelöst, wenn ein rechter Mausklick vorgenommen wird.
      /// </summary>
      public static void OnGuidesRightClick(IView activeView, string subToolKey)
      {
         // Neither parameter is read, and no view check is made before the lookup. The lookup asks
         // the application's base properties for the entry registered under the BGuide type and
         // the subtype GuideSubTypes.DimType2D. The direct cast throws an InvalidCastException if
         // a non-null result is not a GuideProperties.
         GuideProperties props = (GuideProperties)Application.BaseProps.FindBaseProperties(typeof(BGuide),GuideSubTypes.DimType2D);
         // When no entry is registered, the method returns quietly and no dialog appears.
         if (props == null)
         {
            return;
         }
         // The dialog's result is not read, and the explicit return that follows changes nothing.
         props.ShowDialog();
         return;
      }
      /// <summary>
      /// Dieses Event wird ausgelöst, wenn ein rechter Mausklick vorgenommen wird.
      /// </summary>
      public static void OnGuidesHowRightClick(IView activeView, string howToolKey, string parentKey)
      {
         // Does the same as OnGuidesRightClick: it performs the identical lookup and ignores
         // howToolKey, parentKey and the view.
         GuideProperties props = (GuideProperties)Application.BaseProps.FindBaseProperties(typeof(BGuide), GuideSubTypes.DimType2D);

         // A null result again skips the dialog without any message.
         if (props == null)
         {
            return;
         }
         // Opens the same DimType2D guide settings dialog whichever entry was right-clicked.
         props.ShowDialog();
         return;
      }
      #endregion
   }
}
