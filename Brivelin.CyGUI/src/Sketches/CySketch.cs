/*
 * Declares the sketch interfaces. ISketch exposes items by count and index. ISketchDynamic extends
 * it with adding and removing primitives, clearing, zoom and selection, a world frame given by
 * width, height and origin, a virtual size, decimal places, and a unit name and factor.
 * ISketchStatic extends it with placing a control and a text at a Vector2 position.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;

using Brivelin.CyGUI.Sketches;

using Brivelin.CyMath;
using Brivelin.PrilaZo;
using Brivelin.CyGUI.Drawing;
using System.Drawing.Design;

namespace Brivelin.CyGUI.Sketches
{
    #region Interfaces

    public interface ISketch
    {
        int ItemCount
        {
            get;
        }

        SketchItem GetItem(int index);
    }

    public interface ISketchDynamic : ISketch
    {
        /// <summary>
        /// Unlike ISketchStatic.AddControl, adding here returns an int and takes the primitive as
        /// well as a control.
        /// </summary>
        int AddPrimitive(SketchPrimitive primitive, Control control);

        void Clear(bool includeBase);

        bool RemovePrimitive(int index);

        bool RemovePrimitive(SketchPrimitive item);

        void ShowAll();

        void SelectSketchItem(Control control, Color color);

        void ZoomAt(SketchZoom zoom);

        SketchPolygon BaseSketch
        {
            get;
            set;
        }

        int DecimalPlaces
        {
            get;
            set;
        }

        Size Size
        {
            get;
        }

        SketchItemList ItemList
        {
            get;
        }

        Size VirtualSize
        {
            get;
            set;
        }

        double WorldHeight
        {
            get;
            set;
        }

        double WorldWidth
        {
            get;
            set;
        }

        Vector2 WorldOrigin
        {
            get;
            set;
        }

        string UnitName
        {
            get;
        }

        double UnitFactor
        {
            get;
        }
    }

    public interface ISketchStatic : ISketch
    {
        void AddControl(Control control, Vector2 position, string text);
    }

    #endregion
}
