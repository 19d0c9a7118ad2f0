using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Dashboard.Components;
using Dashboard.Helpers;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Lithium.Service;
using static ZalviRa.Dashboard.Utility.IntermediateServices;

namespace ZalviRa.Dashboard.Tests
{
    [Collection("Database")]
    public class BrowseTests
    {
        private readonly Channel m_channel = new Channel { Title = "plants" };

        public BrowseTests()
        {
            Context.InitInstance(false);
            ChannelService.Create(m_channel);
        }

        // Saved in the test's channel with the given tags, as the scan and the tag editor save it.
        private Contents Save(string title, params string[] tags)
        {
            var content = new Contents { Guid = Guid.NewGuid().ToString(), Title = title };
            content.Channels.Add(m_channel);
            foreach (string value in tags)
            {
                ContentTag tag = ContentService.GetTag(value);
                if (tag == null)
                {
                    tag = new ContentTag { Value = value };
                    ContentService.Create(tag);
                }
                content.Tags.Add(new ContentToTag { Content = content, ContentTag = tag });
            }
            ContentService.Create(content);
            return content;
        }

        [Fact]
        public void SearchFindsContentByTitleWordAndByTagButNotByAWordItLacks()
        {
            string guid = Save("Tall Pine", "evergreen").Guid;
            var lucene = (LuceneService)Context.ApplicationContext.GetObject("LuceneService");
            int count;
            Func<string, IList<Contents>> search = words => lucene.Query<Contents>(LuceneQueryBuilder.BuildQuery(m_channel.Id, false, words), 0, 24, out count);

            Assert.Equal(guid, Assert.Single(search("pine")).Guid);
            Assert.Equal(guid, Assert.Single(search("evergreen")).Guid);
            Assert.Empty(search("birch"));
            // Query syntax in a word is searched for as text; the wildcards stay usable.
            Assert.Equal(guid, Assert.Single(search("pine!")).Guid);
            Assert.Equal(guid, Assert.Single(search("pin*")).Guid);
        }

        [Fact]
        public void TopTagsOfAChannelComeMostUsedFirst()
        {
            Save("Maple", "maple", "oak");
            Save("Oak", "oak");

            Assert.Equal(new[] { "oak", "maple" }, ContentService.GetTopTagsPerChannel(m_channel));
        }

        [Fact]
        public void TagAddedThenRemovedInTheTagEditorLeavesTheTagsAsBefore()
        {
            Contents content = Save("Elm", "elm");
            Func<string[]> activeTags = () => ContentService.GetContentByGuid(content.Guid).Tags.Where(x => !x.IsVoid).Select(x => x.ContentTag.Value).ToArray();

            // Adding "shade", as w_textbox_addtag_KeyDown and SaveTags do.
            ContentTag shade = ContentService.GetTag("shade");
            if (shade == null)
            {
                shade = new ContentTag { Value = "shade" };
                ContentService.Create(shade);
            }
            content.Tags.Add(new ContentToTag { Content = content, ContentTag = shade, DateAdded = DateTime.UtcNow });
            IList<Contents> saved = ContentService.BatchMerge(new List<Contents> { content });
            ContentService.BatchUpdate(saved, true);
            Assert.Equal(new[] { "elm", "shade" }, activeTags().OrderBy(x => x));

            // Removing it, as TagControl_Click and SaveTags do.
            saved[0].Tags.First(x => x.ContentTag.Value == "shade").IsVoid = true;
            ContentService.BatchUpdate(ContentService.BatchMerge(saved), true);
            Assert.Equal(new[] { "elm" }, activeTags());
        }
    }
}
