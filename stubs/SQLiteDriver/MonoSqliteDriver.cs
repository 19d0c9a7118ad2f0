// Stand-in for System.Data.SQLite (not to be had here): NHibernate reaches the client's SQLite
// database through Mono's own Mono.Data.Sqlite, loaded by assembly name when NHibernate first
// connects.
using NHibernate.Driver;

namespace SQLiteDriver
{
    /// <summary>
    /// NHibernate driver over Mono.Data.Sqlite's connection and command, with SQLite's parameter
    /// form (@name).
    /// </summary>
    public class MonoSqliteDriver : ReflectionBasedDriver
    {
        public MonoSqliteDriver()
            : base("Mono.Data.Sqlite, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756",
                   "Mono.Data.Sqlite.SqliteConnection",
                   "Mono.Data.Sqlite.SqliteCommand")
        {
        }

        public override bool UseNamedPrefixInSql
        {
            get { return true; }
        }

        public override bool UseNamedPrefixInParameter
        {
            get { return true; }
        }

        public override string NamedPrefix
        {
            get { return "@"; }
        }

        public override bool SupportsMultipleOpenReaders
        {
            get { return false; }
        }
    }
}
