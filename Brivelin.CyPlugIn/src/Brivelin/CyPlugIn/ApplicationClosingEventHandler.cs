/*
 * Signature for handlers of the host's ApplicationClosing event, receiving cancellable event
 * arguments.
 */
namespace Brivelin.CyPlugIn {
    using System.ComponentModel;

    public delegate void ApplicationClosingEventHandler(CancelEventArgs e);
}
