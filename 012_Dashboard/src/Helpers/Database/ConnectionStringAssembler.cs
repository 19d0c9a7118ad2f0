/*
 * Builds a database connection string from four required dictionary entries and throws when any of
 * them is missing or empty.
 */
using System;
using System.Collections.Generic;

namespace Dashboard.Helpers.Database
{
    class ConnectionStringAssembler
    {
        public static string AssembleConnectionString(Dictionary<string, string> connectionParameters)
        {
            string assembledString = string.Empty;
            string dataSource = string.Empty;
            string version = string.Empty;
            string failIfMissing = string.Empty;
            string password = string.Empty;

            // TryGetValue sets the variable to null when the key is absent, so the checks below
            // reject missing keys as well as empty values.
            connectionParameters.TryGetValue("Data Source", out dataSource);
            connectionParameters.TryGetValue("Version", out version);
            connectionParameters.TryGetValue("FailIfMissing", out failIfMissing);
            connectionParameters.TryGetValue("Password", out password);

            if (string.IsNullOrEmpty(dataSource)) throw new Exception("Data Source is NULL");
            if (string.IsNullOrEmpty(version)) throw new Exception("Version is NULL");
            if (string.IsNullOrEmpty(failIfMissing)) throw new Exception("FailIfMissing is NULL");
            if (string.IsNullOrEmpty(password)) throw new Exception("Password is NULL");

            // The password value is appended verbatim with no key name, so it must carry its own
            // key and value: a.db, 3, False and Password=x give Data
            // Source=a.db;Version=3;FailIfMissing=False;Password=x.
            assembledString = string.Format("Data Source={0};Version={1};FailIfMissing={2};{3}", dataSource, version,
                failIfMissing, password);
            return assembledString;
        }
    }
}
