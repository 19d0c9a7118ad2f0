/*
 * Declares BetaDownloads data access with single and batch save, update, merge and delete, plus a
 * single-record lookup by email.
 */
using ZalviRa.Elements.Hydrogen.Domain.Sync;

namespace ZalviRa.Elements.Hydrogen.Dao.Sync
{
    public interface IBetaDownloadDao : IDao<BetaDownloads, int>, ISupportGet<BetaDownloads, int>,
                                        ISupportsDeleteDao<BetaDownloads>, ISupportsSave<BetaDownloads, int>,
                                        ISupportBatchSave<BetaDownloads>, ISupportBatchDeleteDao<BetaDownloads>
    {
        BetaDownloads GetByEmail(string email);
    }
}
