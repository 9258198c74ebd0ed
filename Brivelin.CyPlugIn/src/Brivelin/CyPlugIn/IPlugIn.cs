/*
 * Contract for a plug-in: descriptive metadata, Initialize receiving the host, and Dispose.
 */
namespace Brivelin.CyPlugIn
{
    using System;

    public interface IPlugIn
    {
        string Author { get; }
        string Description { get; }
        string Name { get; }
        string Version { get; }

        void Dispose();
        void Initialize(IPlugInHost plugInHost);
    }
}
