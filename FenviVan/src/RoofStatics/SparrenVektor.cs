using System.Collections;
using Brivelin.CyMath;

namespace FenviVan.RoofStatics
{
    /// <summary>
    /// Eine Sparrenstelle der gemeinsamen Sparrenteilung: die Lage x im Abschnittsystem, die
    /// Matrix dieses Systems und das Sparrenpaar, das an dieser Stelle entsteht (null, solange
    /// keine Seite hier einen Sparren hat).
    /// </summary>
    class SparrenVektor
    {
        public double mX;
        public Matrix34 mMatrix;
        public SparrenPair mPair = null;

        public SparrenVektor(double x, Matrix34 matrix)
        {
            this.mX = x;
            this.mMatrix = matrix;
        }
    }

    /// <summary>
    /// Liste der Sparrenstellen.
    /// </summary>
    class SparrenVektorArray : CollectionBase
    {
        public int Add(SparrenVektor sv)
        {
            return this.List.Add(sv);
        }

        public SparrenVektor this[int i]
        {
            get { return (SparrenVektor)this.List[i]; }
            set { this.List[i] = value; }
        }
    }
}
