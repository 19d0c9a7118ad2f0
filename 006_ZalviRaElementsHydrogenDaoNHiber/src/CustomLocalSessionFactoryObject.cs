/*
 * Supplies a Spring-aware NHibernate bytecode provider to the session factory by overriding its
 * BytecodeProvider property.
 */
using NHibernate;
using NHibernate.Cache;
using NHibernate.Connection;
using NHibernate.Engine;
using NHibernate.Mapping;
using NHibernate.Util;
using Spring.Context;
using Spring.Data.NHibernate;
using Spring.Data.NHibernate.Bytecode;
using Spring.Objects.Factory;
using Spring.Transaction;
using NHibernate.Bytecode;

namespace ZalviRa.Elements.Hydrogen.Dao.NHibernate
{
    public class CustomLocalSessionFactoryObject : LocalSessionFactoryObject
    {
        public override IBytecodeProvider BytecodeProvider
        {
            // Each read builds a new provider from the current ApplicationContext, and the setter
            // discards any value assigned.
            get { return new BytecodeProvider(ApplicationContext); }
            set { }
        }
    }
}
