/*
 * Stores text variables in a Collection<TextVariable> and maps the project's own list interface
 * onto it. The explicit Add, Remove and GetEnumerator members forward to the base collection, and
 * the enumerator reads that same list by position.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Brivelin.CyGUI.Drawing
{
    /// <summary>
    /// The list of text variables that can be placed into texts (see <see cref="DrawUtil.GlobalTextVariables"/>).
    /// </summary>
    public class TextVariableList : Collection<TextVariable>, ITextVariableList
    {
        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)this).SyncRoot; }
        }

        int ITextVariableList.Add(TextVariable value)
        {
            Add(value);
            // Add always appends, so after it the new item sits at Count - 1, the index that is
            // returned.
            return Count - 1;
        }

        void ITextVariableList.Remove(TextVariable value)
        {
            // Removes the first equal item and drops the bool result.
            Remove(value);
        }

        ITextVariableEnumerator ITextVariableCollection.GetEnumerator()
        {
            return new Enumerator(this);
        }

        private sealed class Enumerator : ITextVariableEnumerator
        {
            private readonly IList<TextVariable> list;
            /// <summary>
            /// Starts at -1 so that the first MoveNext lands on index 0. Current read before that,
            /// or past the end, throws from the list indexer.
            /// </summary>
            private int index = -1;

            public Enumerator(IList<TextVariable> list)
            {
                this.list = list;
            }

            public TextVariable Current
            {
                get { return list[index]; }
            }

            public bool MoveNext()
            {
                return ++index < list.Count;
            }

            public void Reset()
            {
                index = -1;
            }
        }
    }
}
