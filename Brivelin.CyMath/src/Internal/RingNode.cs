/*
 * Links nodes into a circular doubly linked ring in which a lone node points to itself in both
 * directions. Prepend and Append splice a node before or after this one by rewiring four links,
 * and Delete unlinks a node and clears its own links. Size, Trace and CopyInto walk _next from
 * this node until they return to it, so they need an intact ring.
 */
namespace Brivelin.CyMath.Internal
{
    internal class RingNode<T>
    {
        private RingNode<T> _prev;
        private RingNode<T> _next;
        public T val;

        public RingNode(T val)
        {
            this.val = val;
            _next = _prev = this;
        }

        public RingNode<T> Prev
        {
            get
            {
                return _prev;
            }
        }

        public RingNode<T> Next
        {
            get
            {
                return _next;
            }
        }

        public void Delete()
        {
            _next._prev = _prev;
            _prev._next = _next;
            // After this the node has null links and must not be walked or spliced against.
            _next = _prev = null;
        }

        /// <summary>
        /// Inserts elt between this node's previous neighbour and this node; elt's old neighbours,
        /// if any, are not updated, so elt should be a lone node.
        /// </summary>
        public RingNode<T> Prepend(RingNode<T> elt)
        {
            elt._next = this;
            elt._prev = _prev;
            _prev._next = elt;
            _prev = elt;
            return elt;
        }

        /// <summary>
        /// Inserts elt between this node and its next neighbour, with the same rule for elt as
        /// Prepend.
        /// </summary>
        public RingNode<T> Append(RingNode<T> elt)
        {
            elt._prev = this;
            elt._next = _next;
            _next._prev = elt;
            _next = elt;
            return elt;
        }

        public int Size()
        {
            int count = 0;
            RingNode<T> node = this;
            do
            {
                count++;
                node = node._next;
            } while (node != this);
            return count;
        }

        public void Trace()
        {
            RingNode<T> node = this;
            do
            {
                node = node._next;
            } while (node != this);
        }

        /// <summary>
        /// Writes the ring's values in _next order starting with this node at vals[i], so vals
        /// needs Size() free slots from i.
        /// </summary>
        public void CopyInto(T[] vals, int i)
        {
            RingNode<T> node = this;
            do
            {
                vals[i++] = node.val;
                node = node._next;
            } while (node != this);
        }
    }
}
