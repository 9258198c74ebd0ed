/*
 * Optional plug-in contract: a startup visibility flag and an OnStartup callback.
 */
namespace Brivelin.CyPlugIn
{
    public interface IStartupPlugIn
    {
        bool ShowOnStartup { get; }

        void OnStartup();
    }
}
