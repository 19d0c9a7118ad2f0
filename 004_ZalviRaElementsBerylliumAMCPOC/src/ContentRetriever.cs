/*
 * Loads each content row with a non-null guid from the SQL Server database named by the
 * DASHBOARD2_DB_CONNECTION environment variable and turns each row into a Contents object. It also
 * fills two lookups keyed by guid: one holds the base64-decoded rpc_id bytes and the other a
 * file-share path built from a rewritten filename. setContent swaps in a whole list under the
 * shared static lock, while getContent appends to the current list without taking that lock.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using ZalviRa.Elements.Hydrogen.Domain;

namespace ZalviRa.Elements.Beryllium.AMCPOC
{
    public class ContentRetriever
    {
        private static readonly ILog log = LogManager.GetLogger(typeof (ContentRetriever));


        /// <summary>
        /// Static, so every ContentRetriever instance shares this one lock.
        /// </summary>
        public static object LOCKER = new object();
        public IList<Contents> contentsList;
        public Dictionary<string, byte[]> guidToId;
        public Dictionary<string, string> guidToPath;

        public ContentRetriever()
        {
            contentsList = new List<Contents>();
            guidToPath = new Dictionary<string, string>();
            guidToId = new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Each call appends rows to contentsList, so calling it twice lists every row twice, while
        /// the two dictionaries just overwrite entries with the same guid.
        /// </summary>
        public void getContent()
        {
            var connectionString = Environment.GetEnvironmentVariable("DASHBOARD2_DB_CONNECTION");
            var connection = new SqlConnection(connectionString);
            connection.Open();
            const string query = "SELECT * FROM dbo.content where guid is not NULL";
            var cmd = new SqlCommand(query, connection);
            var reader = cmd.ExecuteReader();

            var guid = string.Empty;
            var rpcId = string.Empty;
            var categoryId = 1;
            var title = string.Empty;
            var description = string.Empty;
            string filename;
            byte[] rpcBytes;
            Contents content;
            var dbContents = new DataTable();
            // The whole result is buffered into a DataTable before any row is processed.
            dbContents.Load(reader);

            for (var i = 0; i < dbContents.Rows.Count; i++)
            {
                content = new Contents();
                guid = (string) dbContents.Rows[i]["guid"];
                // These direct casts throw InvalidCastException if a column holds DBNull; the
                // query filters nulls only for guid.
                rpcId = (string) dbContents.Rows[i]["rpc_id"];
                filename = (string) dbContents.Rows[i]["filename"];
                description = (string) dbContents.Rows[i]["description"];
                title = (string) dbContents.Rows[i]["title"];
                categoryId = (int) dbContents.Rows[i]["category_id"];


                // Adds the "AAP_" prefix, then drops the 7 characters that start 11 from the end.
                // For example, "lesson_1234567.mp4" becomes "AAP_lesson_1234567.mp4", and removing
                // indices 11 to 17 leaves "AAP_lesson_.mp4". A filename shorter than 7 characters
                // gives a negative start index and throws.
                var sb = new StringBuilder(filename);
                sb.Insert(0, "AAP_");
                sb.Remove(sb.Length - 11, 7);
                filename = sb.ToString();

                // Throws FormatException if rpc_id is not valid base64.
                rpcBytes = Convert.FromBase64String(rpcId);

                // The indexer overwrites a repeated guid instead of throwing, so the list can hold
                // entries the dictionaries no longer match.
                guidToId[guid] = rpcBytes;
                guidToPath[guid] =
                    string.Format("\\\\fileserver.example\\share\\RPC_All_Access_Updated_12_17_12_3461\\{0}", filename);

                // Only the category Id is set; no other category data is loaded.
                var cat = new ContentCategory
                              {
                                  Id = categoryId
                              };

                content.Category = cat;
                content.Title = title;
                content.Description = description;
                content.Guid = guid;
                content.RpcId = rpcId;
                content.Filename = filename;

                contentsList.Add(content);
            }

            connection.Close();
        }

        /// <summary>
        ///     Sets the Contents list
        /// </summary>
        /// <param name="contents">The content to set</param>
        public void setContent(IList<Contents> contents)
        {
            lock (LOCKER)
            {
                // A null argument is logged and leaves the current list unchanged.
                if (contents == null)
                {
                    log.Error("SetContent NULL ARGUMENT contents.");
                    return;
                }

                log.Debug("setContent - Count: " + contents.Count);
                // Keeps the caller's list reference, so later changes the caller makes to that
                // list show up here.
                contentsList = contents;
            }
        }
    }
}
