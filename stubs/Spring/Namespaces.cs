// Stand-in for Spring.NET (not served): namespaces the DAOs import while calling nothing in them.
namespace Spring.Transaction
{
    internal static class NamespaceImported
    {
    }
}

namespace Spring.Data.NHibernate.Support
{
    internal static class NamespaceImported
    {
    }
}

namespace Spring.Data.NHibernate.Generic
{
    internal static class NamespaceImported
    {
    }
}

namespace Spring.Data.NHibernate.Generic.Support
{
    internal static class NamespaceImported
    {
    }
}
