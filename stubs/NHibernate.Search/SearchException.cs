// Stand-in for NHibernate.Search (not served): the exception its full-text session throws when
// indexing or searching fails.
using System;

namespace NHibernate.Search.Impl
{
    public class SearchException : Exception
    {
        public SearchException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
