// Stand-in for Spring.NET (not served): the attributes the DAOs and services carry, as markers.
using System;

namespace Spring.Transaction.Interceptor
{
    /// <summary>
    /// Marks a method that runs inside a transaction; ReadOnly marks one that only reads.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public bool ReadOnly { get; set; }
    }
}

namespace Spring.Stereotype
{
    /// <summary>
    /// Marks a data access class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class RepositoryAttribute : Attribute
    {
    }
}
