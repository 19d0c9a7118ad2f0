/*
 * Keeps, per email address, a token and the number of downloads counted against it.
 */
namespace ZalviRa.Elements.Hydrogen.Domain.Sync
{
    public class BetaDownloads
    {
        public int Id { get; set; }
        public virtual string Email { get; set; }
        public virtual string Token { get; set; }
        public virtual int DownloadCount { get; set; }

    }
}
