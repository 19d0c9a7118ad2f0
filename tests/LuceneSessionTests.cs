using System;
using System.Collections.Generic;
using System.IO;
using ZalviRa.Elements.Lithium.Session;
using Xunit;

namespace ZalviRa.Dashboard.Tests
{
    public class LuceneSessionTests
    {
        public class Book
        {
            public int Id { get; set; }
            public string Title { get; set; }
        }

        private static LuceneSession NewSession()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lithium-" + Guid.NewGuid());
            return new LuceneSession(Path.Combine(dir, "index"), Path.Combine(dir, "spell"));
        }

        [Fact]
        public void IndexedObjectsAreFoundByPageAndMisspeltWordsGetSuggestions()
        {
            var session = NewSession();
            session.Create(new List<Book>
            {
                new Book { Id = 1, Title = "lithium battery" },
                new Book { Id = 2, Title = "lithium mining" },
                new Book { Id = 3, Title = "lithium grease" },
                new Book { Id = 4, Title = "copper wire" },
            });

            var page = session.Find<Book>("lithium", 2, 2);

            var book = Assert.Single(page);
            Assert.Equal(3, book.Id);
            Assert.Equal("lithium grease", book.Title);

            session.IndexSuggestionTerms();
            Assert.Equal("lithium", session.SuggestSimilar("lithum")[0]);
        }

        [Fact]
        public void MalformedQueryFindsNothing()
        {
            var session = NewSession();
            session.Create(new Book { Id = 1, Title = "lithium battery" });

            Assert.Empty(session.Find<Book>("lithium AND ("));
        }
    }
}
