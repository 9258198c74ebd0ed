/*
 * Picks a material in a 3D view and transfers it, or only its texture, to objects clicked
 * afterwards. The first click stores the material under the cursor and its transform as the
 * source. Each later click finds the object and the material hit there and passes both, together
 * with the source, to the document's replace method. This class sets the source only once, and
 * every click returns GoOn, so the user can keep clicking targets until the tool ends. The status
 * bar asks for a source or a destination to match.
 */
using System.Windows.Forms;
using Brivelin.CyCore.Cursors;
using Brivelin.CyMath;
using Brivelin.PrilaZo.Win32;
using Brivelin.CyVisu.Public;
using Cursor = Brivelin.CyCore.Cursors.Cursor;

namespace Brivelin.CyCore.Tools {
    public class ToolReplaceMaterial : ToolOnePoint {
        protected IMaterial visuMaterial;
        private Transform3D myTransform;
        protected bool textureOnly;

        public ToolReplaceMaterial(Document doc, BFoil foil, string undoText, Cursor cursor, ExclusiveMode exclusiveMode, bool textureOnly) : base(doc, foil, undoText, cursor, exclusiveMode) {
            this.textureOnly = textureOnly;
            // A caller may pass no cursor, and the tool then uses its own material cursor.
            if (cursor == null) {this.cursor = new CursorMaterial(this);}
            restrictToWorkingPlane = false;
        }

        protected override Result TransferPoint(Vector3 point) {
            base.TransferPoint(point);

            ViewMap3D viewMap3D = currentViewMap as ViewMap3D;
            // Only 3D views report materials. In any other view the click just beeps and the tool
            // keeps waiting.
            if (viewMap3D == null) {
                User32Api.MessageBeep(48);
                return Result.GoOn;
            }

            Transform3D visuMaterialTransform = null;
            IMaterial newVisuMaterial = viewMap3D.MaterialUnderCursor(currentPixPoint, ref visuMaterialTransform);
            if (newVisuMaterial == null) {
                User32Api.MessageBeep(48);
                return Result.GoOn;
            }

            // The first successful pick only remembers the source; nothing in the document changes
            // yet.
            if (visuMaterial == null) {
                visuMaterial = newVisuMaterial;
                myTransform = visuMaterialTransform;
                return Result.GoOn;
            }

            ObjectDetectionArgs hitArgs = new ObjectDetectionArgs();
            BaseObject baseObject = (BaseObject)viewMap3D.ObjectUnderCursor(currentPixPoint, hitArgs);
            if (baseObject == null) {
                User32Api.MessageBeep(48);
                return Result.GoOn;
            }

            // Transforms are passed only when Shift alone is held, since Shift together with
            // another modifier does not equal Keys.Shift. Otherwise null is passed for both.
            if (!textureOnly) {
                document.ReplaceMaterialOnBaseObject(baseObject, newVisuMaterial, visuMaterial,
                                                        hitArgs.HitPosition,
                                                        (Control.ModifierKeys == Keys.Shift) ? visuMaterialTransform : null,
                                                        (Control.ModifierKeys == Keys.Shift) ? myTransform : null,
                                                        true, false);
            } else {
                // In texture mode the third flag is true unless Ctrl alone is held.
                document.ReplaceTextureOnBaseObject(baseObject, newVisuMaterial, visuMaterial.BaseTexture,
                                                        hitArgs.HitPosition,
                                                        (Control.ModifierKeys != Keys.Control),
                                                        (Control.ModifierKeys == Keys.Shift) ? visuMaterialTransform : null,
                                                        (Control.ModifierKeys == Keys.Shift) ? myTransform : null,
                                                        true, false);
            }

            return Result.GoOn;
        }

        public override void SetStatusbarText() {
            if (visuMaterial == null) {
                if (textureOnly) {
                    Application.StatusbarText = ResourceHelper.GetString("strSelectSourceTexture");
                    return;
                }

                Application.StatusbarText = ResourceHelper.GetString("strSelectSourceMaterial");
                return;
            }

            if (textureOnly) {
                Application.StatusbarText = ResourceHelper.GetString("strSelectDestinationTexture");
                return;
            }

            Application.StatusbarText = ResourceHelper.GetString("strSelectDestinationMaterial");
        }
    }
}
