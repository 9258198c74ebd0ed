/*
 * An edge stored as two point indexes n1 and n2 plus an optional tag; the parameterless
 * constructor sets both ends to -1, meaning unset.
 */
using Brivelin.PrilaZo;

namespace HiddenLineCore
{
    /// <summary>
    /// Represents an edge in Complex
    /// </summary>
    class CEdge
    {
        public object tag;
        public int n1;
        public int n2;

        public CEdge()
        {
            tag = null;
            n1 = -1;
            n2 = -1;
        }

        public CEdge(int n1, int n2)
        {
            tag = null;
            this.n1 = n1;
            this.n2 = n2;
        }
    }
}
