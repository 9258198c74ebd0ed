namespace Brivelin.PlugIns.RoofConsEx.Resources
{
   /// <summary>
   /// A strongly-typed resource class, for looking up localized strings, etc.
   /// </summary>
   [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
   [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
   internal class Strings
   {
      private static global::System.Resources.ResourceManager resourceMan;

      private static global::System.Globalization.CultureInfo resourceCulture;

      internal Strings()
      {
      }

      /// <summary>
      /// Returns the cached ResourceManager instance used by this class.
      /// </summary>
      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Resources.ResourceManager ResourceManager
      {
         get
         {
            if (object.ReferenceEquals(resourceMan, null))
            {
               global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brivelin.PlugIns.RoofConsEx.Resources.Strings", typeof(Strings).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }

      /// <summary>
      /// Overrides the current thread's CurrentUICulture property for all
      /// resource lookups using this strongly typed resource class.
      /// </summary>
      [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static global::System.Globalization.CultureInfo Culture
      {
         get
         {
            return resourceCulture;
         }
         set
         {
            resourceCulture = value;
         }
      }

      internal static string howBarEle2P
      {
         get { return ResourceManager.GetString("howBarEle2P", resourceCulture); }
      }

      internal static string howBarEleField
      {
         get { return ResourceManager.GetString("howBarEleField", resourceCulture); }
      }

      internal static string howBarElePlane2P
      {
         get { return ResourceManager.GetString("howBarElePlane2P", resourceCulture); }
      }

      internal static string howBarElePlumb
      {
         get { return ResourceManager.GetString("howBarElePlumb", resourceCulture); }
      }

      internal static string howMoveGlobal
      {
         get { return ResourceManager.GetString("howMoveGlobal", resourceCulture); }
      }

      internal static string howMoveInPlane
      {
         get { return ResourceManager.GetString("howMoveInPlane", resourceCulture); }
      }

      internal static string howRafterPlumb
      {
         get { return ResourceManager.GetString("howRafterPlumb", resourceCulture); }
      }

      internal static string PlugInAuthor
      {
         get { return ResourceManager.GetString("PlugInAuthor", resourceCulture); }
      }

      internal static string PlugInDescription
      {
         get { return ResourceManager.GetString("PlugInDescription", resourceCulture); }
      }

      internal static string PlugInName
      {
         get { return ResourceManager.GetString("PlugInName", resourceCulture); }
      }

      internal static string strAddRoofToConflateGroup
      {
         get { return ResourceManager.GetString("strAddRoofToConflateGroup", resourceCulture); }
      }

      internal static string strBar
      {
         get { return ResourceManager.GetString("strBar", resourceCulture); }
      }

      internal static string strBarBaseElement
      {
         get { return ResourceManager.GetString("strBarBaseElement", resourceCulture); }
      }

      internal static string strBarDivide
      {
         get { return ResourceManager.GetString("strBarDivide", resourceCulture); }
      }

      internal static string strBarEleEnterPoint1
      {
         get { return ResourceManager.GetString("strBarEleEnterPoint1", resourceCulture); }
      }

      internal static string strBarEleEnterPoint2
      {
         get { return ResourceManager.GetString("strBarEleEnterPoint2", resourceCulture); }
      }

      internal static string strBarField
      {
         get { return ResourceManager.GetString("strBarField", resourceCulture); }
      }

      internal static string strBars
      {
         get { return ResourceManager.GetString("strBars", resourceCulture); }
      }

      internal static string strBaseBeamArea
      {
         get { return ResourceManager.GetString("strBaseBeamArea", resourceCulture); }
      }

      internal static string strBattensAllSurfaces
      {
         get { return ResourceManager.GetString("strBattensAllSurfaces", resourceCulture); }
      }

      internal static string strBattensSingleSurfaces
      {
         get { return ResourceManager.GetString("strBattensSingleSurfaces", resourceCulture); }
      }

      internal static string strBeamAngleValley
      {
         get { return ResourceManager.GetString("strBeamAngleValley", resourceCulture); }
      }

      internal static string strBeamBattens
      {
         get { return ResourceManager.GetString("strBeamBattens", resourceCulture); }
      }

      internal static string strBeamCouplingPurlin
      {
         get { return ResourceManager.GetString("strBeamCouplingPurlin", resourceCulture); }
      }

      internal static string strBeamCouplingPurlinArea
      {
         get { return ResourceManager.GetString("strBeamCouplingPurlinArea", resourceCulture); }
      }

      internal static string strBeamCouplingPurlinAreas
      {
         get { return ResourceManager.GetString("strBeamCouplingPurlinAreas", resourceCulture); }
      }

      internal static string strBeamPurlin
      {
         get { return ResourceManager.GetString("strBeamPurlin", resourceCulture); }
      }

      internal static string strBeamRafter
      {
         get { return ResourceManager.GetString("strBeamRafter", resourceCulture); }
      }

      internal static string strBeamTiePiece
      {
         get { return ResourceManager.GetString("strBeamTiePiece", resourceCulture); }
      }

      internal static string strBeamTrimmerJoint
      {
         get { return ResourceManager.GetString("strBeamTrimmerJoint", resourceCulture); }
      }

      internal static string strBeamValleyBoard
      {
         get { return ResourceManager.GetString("strBeamValleyBoard", resourceCulture); }
      }

      internal static string strCategoryRoofConsEx
      {
         get { return ResourceManager.GetString("strCategoryRoofConsEx", resourceCulture); }
      }

      internal static string strCategoryRoofConstruction
      {
         get { return ResourceManager.GetString("strCategoryRoofConstruction", resourceCulture); }
      }

      internal static string strCategoryRoofStructure
      {
         get { return ResourceManager.GetString("strCategoryRoofStructure", resourceCulture); }
      }

      internal static string strCboFreeRemark
      {
         get { return ResourceManager.GetString("strCboFreeRemark", resourceCulture); }
      }

      internal static string strCopyPlaneToPlane
      {
         get { return ResourceManager.GetString("strCopyPlaneToPlane", resourceCulture); }
      }

      internal static string strCorrugatedSheetCladding
      {
         get { return ResourceManager.GetString("strCorrugatedSheetCladding", resourceCulture); }
      }

      internal static string strCorrugatedSheetElementAreas
      {
         get { return ResourceManager.GetString("strCorrugatedSheetElementAreas", resourceCulture); }
      }

      internal static string strCorrugatedSheetElements
      {
         get { return ResourceManager.GetString("strCorrugatedSheetElements", resourceCulture); }
      }

      internal static string strCrossSectionTextNote
      {
         get { return ResourceManager.GetString("strCrossSectionTextNote", resourceCulture); }
      }

      internal static string strDialogBarElement
      {
         get { return ResourceManager.GetString("strDialogBarElement", resourceCulture); }
      }

      internal static string strDialogBarPosition
      {
         get { return ResourceManager.GetString("strDialogBarPosition", resourceCulture); }
      }

      internal static string strDialogSizeElement
      {
         get { return ResourceManager.GetString("strDialogSizeElement", resourceCulture); }
      }

      internal static string strDummy
      {
         get { return ResourceManager.GetString("strDummy", resourceCulture); }
      }

      internal static string strEavesTypeParallel
      {
         get { return ResourceManager.GetString("strEavesTypeParallel", resourceCulture); }
      }

      internal static string strEavesTypeVertical
      {
         get { return ResourceManager.GetString("strEavesTypeVertical", resourceCulture); }
      }

      internal static string strEavesTypeVerticalTop
      {
         get { return ResourceManager.GetString("strEavesTypeVerticalTop", resourceCulture); }
      }

      internal static string strEnterPlane
      {
         get { return ResourceManager.GetString("strEnterPlane", resourceCulture); }
      }

      internal static string strEnterPolyP1
      {
         get { return ResourceManager.GetString("strEnterPolyP1", resourceCulture); }
      }

      internal static string strEnterPolyP2
      {
         get { return ResourceManager.GetString("strEnterPolyP2", resourceCulture); }
      }

      internal static string strEnterPolyP3
      {
         get { return ResourceManager.GetString("strEnterPolyP3", resourceCulture); }
      }

      internal static string strEnterPolyPx
      {
         get { return ResourceManager.GetString("strEnterPolyPx", resourceCulture); }
      }

      internal static string strHallPurAllSurfaces
      {
         get { return ResourceManager.GetString("strHallPurAllSurfaces", resourceCulture); }
      }

      internal static string strHallPurlinTypeBetween
      {
         get { return ResourceManager.GetString("strHallPurlinTypeBetween", resourceCulture); }
      }

      internal static string strHallPurlinTypeDouble
      {
         get { return ResourceManager.GetString("strHallPurlinTypeDouble", resourceCulture); }
      }

      internal static string strHallPurlinTypeSingle
      {
         get { return ResourceManager.GetString("strHallPurlinTypeSingle", resourceCulture); }
      }

      internal static string strHallPurSingleSurfaces
      {
         get { return ResourceManager.GetString("strHallPurSingleSurfaces", resourceCulture); }
      }

      internal static string strHandlePoint
      {
         get { return ResourceManager.GetString("strHandlePoint", resourceCulture); }
      }

      internal static string strhowConflateRoofs
      {
         get { return ResourceManager.GetString("strhowConflateRoofs", resourceCulture); }
      }

      internal static string strHowMove
      {
         get { return ResourceManager.GetString("strHowMove", resourceCulture); }
      }

      internal static string strHowRoofCircFloor
      {
         get { return ResourceManager.GetString("strHowRoofCircFloor", resourceCulture); }
      }

      internal static string strHowRoofHoleCircular
      {
         get { return ResourceManager.GetString("strHowRoofHoleCircular", resourceCulture); }
      }

      internal static string strHowRoofHolePoly
      {
         get { return ResourceManager.GetString("strHowRoofHolePoly", resourceCulture); }
      }

      internal static string strHowRoofHoleRect
      {
         get { return ResourceManager.GetString("strHowRoofHoleRect", resourceCulture); }
      }

      internal static string strhowRoofVerges
      {
         get { return ResourceManager.GetString("strhowRoofVerges", resourceCulture); }
      }

      internal static string strInsertBarElements
      {
         get { return ResourceManager.GetString("strInsertBarElements", resourceCulture); }
      }

      internal static string strInsertBattens
      {
         get { return ResourceManager.GetString("strInsertBattens", resourceCulture); }
      }

      internal static string strInsertConflateRoofs
      {
         get { return ResourceManager.GetString("strInsertConflateRoofs", resourceCulture); }
      }

      internal static string strInsertHallPur
      {
         get { return ResourceManager.GetString("strInsertHallPur", resourceCulture); }
      }

      internal static string strInsertRoofHole
      {
         get { return ResourceManager.GetString("strInsertRoofHole", resourceCulture); }
      }

      internal static string strInsertRoofVerges
      {
         get { return ResourceManager.GetString("strInsertRoofVerges", resourceCulture); }
      }

      internal static string strMaterialManuel1
      {
         get { return ResourceManager.GetString("strMaterialManuel1", resourceCulture); }
      }

      internal static string strMaterialManuel2
      {
         get { return ResourceManager.GetString("strMaterialManuel2", resourceCulture); }
      }

      internal static string strMnuHideElements
      {
         get { return ResourceManager.GetString("strMnuHideElements", resourceCulture); }
      }

      internal static string strMnuShowAllElements
      {
         get { return ResourceManager.GetString("strMnuShowAllElements", resourceCulture); }
      }

      internal static string strMnuShowOnlySelectedElements
      {
         get { return ResourceManager.GetString("strMnuShowOnlySelectedElements", resourceCulture); }
      }

      internal static string strRafterField
      {
         get { return ResourceManager.GetString("strRafterField", resourceCulture); }
      }

      internal static string strReferencePlane
      {
         get { return ResourceManager.GetString("strReferencePlane", resourceCulture); }
      }

      internal static string strRoofHallConsPage
      {
         get { return ResourceManager.GetString("strRoofHallConsPage", resourceCulture); }
      }

      internal static string strRoofHoles
      {
         get { return ResourceManager.GetString("strRoofHoles", resourceCulture); }
      }

      internal static string strRoofProfile
      {
         get { return ResourceManager.GetString("strRoofProfile", resourceCulture); }
      }

      internal static string strRoofShapeUndoText
      {
         get { return ResourceManager.GetString("strRoofShapeUndoText", resourceCulture); }
      }

      internal static string strRoofWindZoneElement
      {
         get { return ResourceManager.GetString("strRoofWindZoneElement", resourceCulture); }
      }

      internal static string strRotateAroundAxis
      {
         get { return ResourceManager.GetString("strRotateAroundAxis", resourceCulture); }
      }

      internal static string strRotateAroundAxisCatchPoint
      {
         get { return ResourceManager.GetString("strRotateAroundAxisCatchPoint", resourceCulture); }
      }

      internal static string strRotateAroundAxisP1
      {
         get { return ResourceManager.GetString("strRotateAroundAxisP1", resourceCulture); }
      }

      internal static string strRotateAroundAxisP2
      {
         get { return ResourceManager.GetString("strRotateAroundAxisP2", resourceCulture); }
      }

      internal static string strRotateAroundAxisTargetPoint
      {
         get { return ResourceManager.GetString("strRotateAroundAxisTargetPoint", resourceCulture); }
      }

      internal static string strRotateInPlaneCatchPoint
      {
         get { return ResourceManager.GetString("strRotateInPlaneCatchPoint", resourceCulture); }
      }

      internal static string strRotateInPlaneRotatePoint
      {
         get { return ResourceManager.GetString("strRotateInPlaneRotatePoint", resourceCulture); }
      }

      internal static string strRotateInPlaneTargetPoint
      {
         get { return ResourceManager.GetString("strRotateInPlaneTargetPoint", resourceCulture); }
      }

      internal static string strShortCutHeight
      {
         get { return ResourceManager.GetString("strShortCutHeight", resourceCulture); }
      }

      internal static string strShortCutLowerWidth
      {
         get { return ResourceManager.GetString("strShortCutLowerWidth", resourceCulture); }
      }

      internal static string strShortCutSegWidth
      {
         get { return ResourceManager.GetString("strShortCutSegWidth", resourceCulture); }
      }

      internal static string strShortCutUpperWidth
      {
         get { return ResourceManager.GetString("strShortCutUpperWidth", resourceCulture); }
      }

      internal static string strSlabChangeLocation
      {
         get { return ResourceManager.GetString("strSlabChangeLocation", resourceCulture); }
      }

      internal static string strStandingSeamAreaElementAreas
      {
         get { return ResourceManager.GetString("strStandingSeamAreaElementAreas", resourceCulture); }
      }

      internal static string strStandingSeamCladding
      {
         get { return ResourceManager.GetString("strStandingSeamCladding", resourceCulture); }
      }

      internal static string strStandingSeamElements
      {
         get { return ResourceManager.GetString("strStandingSeamElements", resourceCulture); }
      }

      internal static string strStatusBarToolSelect
      {
         get { return ResourceManager.GetString("strStatusBarToolSelect", resourceCulture); }
      }

      internal static string strStatusSelectElements
      {
         get { return ResourceManager.GetString("strStatusSelectElements", resourceCulture); }
      }

      internal static string strStatusSeparator
      {
         get { return ResourceManager.GetString("strStatusSeparator", resourceCulture); }
      }

      internal static string strStatusSpace
      {
         get { return ResourceManager.GetString("strStatusSpace", resourceCulture); }
      }

      internal static string strStatusToolLastStep
      {
         get { return ResourceManager.GetString("strStatusToolLastStep", resourceCulture); }
      }

      internal static string strStatusToolSelectMulti
      {
         get { return ResourceManager.GetString("strStatusToolSelectMulti", resourceCulture); }
      }

      internal static string strStatusToolSelectPlane
      {
         get { return ResourceManager.GetString("strStatusToolSelectPlane", resourceCulture); }
      }

      internal static string strStatusToolSelectPlanes
      {
         get { return ResourceManager.GetString("strStatusToolSelectPlanes", resourceCulture); }
      }

      internal static string strTargetPlane
      {
         get { return ResourceManager.GetString("strTargetPlane", resourceCulture); }
      }

      internal static string strTargetPoint
      {
         get { return ResourceManager.GetString("strTargetPoint", resourceCulture); }
      }

      internal static string strTrapezMaterial
      {
         get { return ResourceManager.GetString("strTrapezMaterial", resourceCulture); }
      }

      internal static string strTrapezoidaleCladding
      {
         get { return ResourceManager.GetString("strTrapezoidaleCladding", resourceCulture); }
      }

      internal static string strTrapezoidaleElement
      {
         get { return ResourceManager.GetString("strTrapezoidaleElement", resourceCulture); }
      }

      internal static string strTrapezoidaleElementArea
      {
         get { return ResourceManager.GetString("strTrapezoidaleElementArea", resourceCulture); }
      }

      internal static string strTrapezoidaleElementAreas
      {
         get { return ResourceManager.GetString("strTrapezoidaleElementAreas", resourceCulture); }
      }

      internal static string strTrapezoidaleElements
      {
         get { return ResourceManager.GetString("strTrapezoidaleElements", resourceCulture); }
      }

      internal static string strTruss
      {
         get { return ResourceManager.GetString("strTruss", resourceCulture); }
      }

      internal static string strUndoEleSelect
      {
         get { return ResourceManager.GetString("strUndoEleSelect", resourceCulture); }
      }

      internal static string strUndoRoofHoles
      {
         get { return ResourceManager.GetString("strUndoRoofHoles", resourceCulture); }
      }

      internal static string undoBarEle2P
      {
         get { return ResourceManager.GetString("undoBarEle2P", resourceCulture); }
      }
   }
}
