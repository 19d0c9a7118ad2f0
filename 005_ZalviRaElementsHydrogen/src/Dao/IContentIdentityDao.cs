/*
 * Declares identity record access; Find takes a value with its source type and hash method and
 * returns a Contents, not an identity.
 */
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Hydrogen.Dao
{
    public interface IContentIdentityDao : IDao<ContentIdentity, int>, ISupportGet<ContentIdentity, int>, ISupportsDeleteDao<ContentIdentity>, ISupportsSave<ContentIdentity, int>
    {
        Contents Find(string value, IdentitySource.SourceType idSourceType, IdentityHashMethod.HashMethodType idHashMethod);
    }
}
