/*
 * Delegates for start, folder-count and current-folder notifications; each passes the sender and
 * one value.
 */
namespace ZalviRa.Elements.Hydrogen.Service
{
    public delegate void StartEventHandler(object sender, string rootFolder);

    public delegate void UpdateFolderCountEventHandler(object sender, int i);

    public delegate void UpdateFolderProcessingEventHandler(object sender, string folder);
}
