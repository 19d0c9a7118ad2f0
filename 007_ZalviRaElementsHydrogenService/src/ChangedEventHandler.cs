/*
 * Declares the handler signature for events reporting that a queue changed.
 */
namespace ZalviRa.Elements.Hydrogen.Service
{
    internal delegate void ChangedEventHandler(object sender, QueueChangeArgs e);
}
