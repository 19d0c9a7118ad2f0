/*
 * Builds a Lucene query string that limits results to one channel, turns the user's search text
 * into clauses, and filters out hidden items. BuildQuery starts with the channel clause and hands
 * the same StringBuilder to ParseSearch, which appends in place. BuildQuery then adds the local
 * filter and the hidden filter. Each search term is escaped by EscapeTerm and matched against
 * every default field returned for Contents. Both methods log any exception at Info level and
 * return whatever text was built up to that point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalviRa.Elements.Hydrogen.Domain;
using ZalviRa.Elements.Lithium.Util;
using static ZalviRa.Dashboard.Utility.IntermediateServices;

using Common.Logging;

namespace Dashboard.Helpers
{
    public class LuceneQueryBuilder
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LuceneQueryBuilder));
        private static Channel customChannel;

        /// <summary>
        /// The custom channel is looked up by name once per process, so BuildQuery can skip the
        /// local filter for it.
        /// </summary>
        static LuceneQueryBuilder()
        {
            customChannel = ChannelService.GetChannel("Custom RPCs");
        }
        /// <summary>
        /// built other queries according to user selection 
        /// ie. local/global, hidden item, custom RPC, etc..
        /// </summary>
        public static string BuildQuery(int channelID, bool isLocal, string searchTerms)
        {
            // Example: channel 5, isLocal true, search "foo", one default field F gives
            // "+Channels.Id:5 +(F:foo) +Locations.IsLocal:true +IsHidden:False".
            StringBuilder query = new StringBuilder("+Channels.Id:");
            try
            {
                query.Append(channelID);

                //Search Terms
                if (!string.IsNullOrEmpty(searchTerms))
                {
                    // ParseSearch appends to this same builder, so its return value is not needed
                    // here.
                    ParseSearch(ref query, searchTerms);
                }
                //Local and Global Query (not for the custom RPCs channel)
                if (isLocal && channelID != customChannel.Id)
                {
                    query.Append(" +Locations.IsLocal:true");
                }
                //Exclude hidden item(s)
                query.Append(" +IsHidden:False");
            }
            catch (Exception err)
            {
                log.Info(err.ToString());
            }
            return query.ToString();
        }



        private static string EscapeTerm(string term)
        {
            StringBuilder escaped = new StringBuilder();
            // The wildcards * and ? are left as they are, so a user can still search by prefix.
            foreach (char c in term)
            {
                // Puts a backslash before Lucene's special characters, so "a+b" becomes "a\+b" and
                // is searched as literal text.
                if ("\\+-!():^[]\"{}~|&/".IndexOf(c) >= 0)
                {
                    escaped.Append('\\');
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        private static StringBuilder ParseSearch(ref StringBuilder query, string searchTerms)
        {
            try
            {
                searchTerms = searchTerms.Trim();
                // A null separator array splits on any whitespace, and empty entries from repeated
                // spaces are dropped.
                string[] parsedSearchTerms = searchTerms.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                Dictionary<string, string> reservedKeywords =
                new Dictionary<string, string>
                    {
                        { "AND", " +" },
                        { "OR", " " },
                        { "NOT", " -" }
                    };

                int termCount = parsedSearchTerms.Length;
                bool isReservedKeyword = false;

                for (int x = 0; x < termCount; x++)
                {
                    // Keywords match in any case, so "and" and "And" also become operators.
                    if (reservedKeywords.Keys.Contains(parsedSearchTerms[x].ToUpper()))
                    {
                        // A keyword in the last position adds nothing. Otherwise both branches
                        // append the same operator, and the flag stops the next term from getting
                        // the default " +".
                        if (x < termCount - 1)
                        {
                            if (x > 0 && !reservedKeywords.Keys.Contains(parsedSearchTerms[x - 1].ToUpper()))
                            {
                                query.Append(reservedKeywords[parsedSearchTerms[x].ToUpper()]);
                            }
                            else
                            {
                                query.Append(reservedKeywords[parsedSearchTerms[x].ToUpper()]);
                            }
                            isReservedKeyword = true;
                        }
                    }
                    else
                    {
                        // Terms with no keyword between them are joined as required clauses: "foo
                        // bar" gives " +(F:foo) +(F:bar)".
                        if (!isReservedKeyword)
                        {
                            query.Append(reservedKeywords["AND"]);
                        }
                        query.Append("(");
                        AttributeHelper.BuildClass(typeof(Contents));
                        foreach (string defaultField in AttributeHelper.GetDefaultFields("Contents"))
                        {
                            query.Append(defaultField);
                            query.Append(string.Format(":{0} ",
                                EscapeTerm(parsedSearchTerms[x])));
                        }
                        //removes the last whitespace
                        query.Remove(query.Length - 1, 1);
                        query.Append(")");
                        isReservedKeyword = false;
                    }
                }
                // The flag is still set here only when a keyword that was not last was followed by
                // nothing but keywords, as in "foo AND AND". In that case the last character of
                // its operator is trimmed.
                if (isReservedKeyword)
                {
                    query.Remove(query.Length - 1, 1);
                }
            }
            catch (Exception err)
            {
                log.Info(err.ToString());
            }
            return query;
        }
    }
}
