namespace ZalviRa.Elements.Lithium.Dao
{
    /// <summary>
    /// Saves, updates and deletes the index entries of content; LuceneService's obsolete CRUD
    /// methods forward to it.
    /// </summary>
    public interface ILuceneContentDao : ISupportsSave<object, object>, ISupportDeleteDao<object>
    {
    }
}
