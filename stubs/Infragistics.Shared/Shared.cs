// Stand-in for Infragistics.Shared (Infragistics Windows Forms): the shared base types the program uses.
using System;
using System.Collections;

namespace Infragistics.Shared
{
    /// <summary>Enumerator over a list of objects (the base of the stand-in's collection enumerators).</summary>
    public class DisposableObjectEnumeratorBase : IEnumerator, IDisposable
    {
        private readonly IList list;
        private int index = -1;

        public DisposableObjectEnumeratorBase(IEnumerable items)
        {
            list = new ArrayList();
            foreach (object o in items) list.Add(o);
        }

        public object Current => list[index];
        public bool MoveNext() => ++index < list.Count;
        public void Reset() => index = -1;
        public void Dispose() { }
    }
}
