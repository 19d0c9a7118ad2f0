/*
 * Declares the handler signature for the event raised when a scan finishes.
 */
namespace ZalviRa.Elements.Hydrogen.Service
{
    public delegate void FinishedEventHandler(object sender, FinishedEventArgs e);
}
