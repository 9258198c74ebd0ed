using CyCore = Brivelin.CyCore;
using CyCollections = Brivelin.CyCore.Collections;
using CyTools = Brivelin.CyCore.Tools;
using CyMath = Brivelin.CyMath;
using CyPlugin = Brivelin.CyCore.PlugIn;
using CySettings = Brivelin.CyCore.Settings;

namespace Brivelin.CyCore.Measurement {
  /// <summary>
  /// Represents the "Move" editing tool for measures.
  /// </summary>
  public class ToolMoveMeasure : Brivelin.CyCore.Tools.ToolMove{

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolMoveMeasure"/> class.
    /// </summary>
    /// <param name="doc">The doc.</param>
    /// <param name="foil">The foil.</param>
    public ToolMoveMeasure(Document doc, BFoil foil)
      : base(doc, foil, ToolMoveFlags.FinishOnMouseUp) {
    }

    /// <summary>
    /// Moves the distance of the single selected measure.
    /// </summary>
    protected override void MoveSelectedObjects() {

      // Only a single selected measure is moved. With zero or several objects nothing moves, but
      // the views are still cleared below.
      if (transformableObjects.Count == 1) {

        // A near-zero translation returns early, so the views are not refreshed in that case.
        if (CyMath.Util.NearZero(translation.LengthSquared))
          return;

        // Copied so the constraint step below never alters the tool's own translation.
        CyMath.Vector3 newTranslation = new CyMath.Vector3(translation);


        if (this.WithReferencePoint) {
          // Make sure that we don't get doubles because we already take the translation defined by the reference point into account.
          CyMath.Vector3 newPosition = transformableObjects[0].MutationOrigin + newTranslation;
          lastCurrentPoint.CopyValuesFrom(transformableObjects[0].MutationOrigin);
          // The constraint stack works on an absolute position, so the offset is turned into a
          // point, constrained, and turned back into an offset.
          transformableObjects[0].ToolConstraintStack.ConstrainPoint(this, ref newPosition);
          newTranslation = newPosition - transformableObjects[0].MutationOrigin;
        }

        BMeasure measure = transformableObjects[0].TransformableObject as BMeasure;
        if (measure != null) {
          measure.MoveDistance(newTranslation);
        }

      }

      // get rid of the "fading effect"
      UpdateAllViews(ViewUpdateReason.ClearCursor);
    }
  }
}
