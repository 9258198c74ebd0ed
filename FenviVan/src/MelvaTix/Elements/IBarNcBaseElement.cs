/*
 * Declares the contracts shared by elements driven by an NcNode and by their properties. An
 * element exposes its 3D tool, its node, its document and a properties object, accepts manual-edit
 * flags, reports its placing box as a matrix plus a size, and can clear the edits under a node.
 * The properties hold the length, width, height, name and manual flags; they can copy values from
 * dialog data, clone themselves and describe their cross-section reference point.
 */
using FenviVan.MelvaTix.Tools;
using FenviVan.MelvaTix.Elements.Beams;
using FenviVan.MelvaTix.Elements.Common;

using Brivelin.CyCore;
using Brivelin.CyMath;
using Brivelin.CyGUI.Base;
using Brivelin.CyCore.Tools;
using Brivelin.CyNcStruct;

namespace FenviVan.MelvaTix.Elements
{
    public interface IBarNcBaseElement
    {
        void SetManuel(ComponentManuelFlags flag);       
        void CallUpdateModifiedObjectChanged();

        bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize);
        bool GetBoxParameter(out Matrix34 matrix, out Vector3 boxSize, Vector3 refPoint, ref bool onBegin);

        void CreateBarNcBaseElementViewObject();

        bool HasEdits();
        bool RemoveEdits(NcNode bough);

        Tool Tool3D { get; }
        NcNode Bough { get; set; }
        Document Document { get; set; }       
        IBarNcBaseProperties IBarNcBaseProperties { get; }
    }

    public interface IBarNcBaseProperties
    {  
        void CopyValuesFrom(CyDialogData source);
        object Clone();
        Vector3 GetCrosssectionCenterMovement(int refPoint);
        bool GetCrosssectionInfo(out int refPoint, out Matrix34 localAxisMatrix);
        void RemoveAllGeometricalFlags();
        bool IsManuel(ComponentManuelFlags flag);

        NcNode Bough { get; set; }
        bool WithCurvedAxis { get; }

        double Length { get; set; }
        double Width { get; set; }
        double Height { get; set; }

        string Name { get; set; }        
    }
}
