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

        public class Note
        {
            public string Text { get; set; }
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
            Assert.Equal(2, session.Find<Book>("lithium", 5, 2).Count);

            session.IndexSuggestionTerms();
            Assert.Equal("lithium", session.SuggestSimilar("lithum")[0]);
        }

        [Fact]
        public void MalformedQueryIsReportedAndANumericIdReadsItsObject()
        {
            var session = NewSession();
            session.Create(new Book { Id = 1, Title = "lithium battery" });

            Assert.ThrowsAny<Exception>(() => session.Find<Book>("lithium AND ("));
            Assert.Equal("lithium battery", session.Read<Book>((object)1).Title);
        }

        [Fact]
        public void UpdateReplacesTheEntryInAnIndexThatHoldsOtherTypesToo()
        {
            var session = NewSession();
            session.Create(new List<object> { new Note { Text = "lithium note" }, new Book { Id = 1, Title = "lithium battery" } });

            session.Update(new Book { Id = 1, Title = "lithium cell" });

            Assert.Equal("lithium cell", Assert.Single(session.Find<Book>("cell")).Title);
            Assert.Empty(session.Find<Book>("battery"));
        }

        [Fact]
        public void AnObjectThatCannotBeIndexedIsReported()
        {
            var session = NewSession();

            Assert.ThrowsAny<Exception>(() => session.Create(new List<Book> { new Book { Id = 1, Title = "lithium" }, null }));
            Assert.ThrowsAny<Exception>(() => session.Create((object)null));
        }
    }
}
