// Stand-in for Spring.NET (not served): the data access exception, and the session-factory object
// that builds NHibernate's ISessionFactory from its properties.
using System;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Bytecode;
using NHibernate.Bytecode.Lightweight;
using NHibernate.Cfg;
using Spring.Context;
using Spring.Objects.Factory;

namespace Spring.Data
{
    /// <summary>
    /// Data access failure of no more specific kind.
    /// </summary>
    public class UncategorizedAdoException : Exception
    {
    }
}

namespace Spring.Data.NHibernate
{
    /// <summary>
    /// Factory object whose product is the session factory built, on the first request, from the
    /// embedded *.hbm.xml mappings of MappingAssemblies and from HibernateProperties.
    /// </summary>
    public class LocalSessionFactoryObject : IFactoryObject, IApplicationContextAware
    {
        private ISessionFactory m_sessionFactory;

        /// <summary>
        /// Names of the assemblies holding the mappings.
        /// </summary>
        public string[] MappingAssemblies { get; set; }

        /// <summary>
        /// NHibernate settings: dialect, connection.driver_class, connection.connection_string, ...
        /// </summary>
        public IDictionary<string, string> HibernateProperties { get; set; }

        public IApplicationContext ApplicationContext { get; set; }

        /// <summary>
        /// Provider NHibernate builds its objects with; null keeps NHibernate's own.
        /// </summary>
        public virtual IBytecodeProvider BytecodeProvider { get; set; }

        public object GetObject()
        {
            if (m_sessionFactory == null)
            {
                IBytecodeProvider provider = BytecodeProvider;
                if (provider != null)
                    global::NHibernate.Cfg.Environment.BytecodeProvider = provider;

                Configuration configuration = new Configuration();
                if (HibernateProperties != null)
                    configuration.AddProperties(HibernateProperties);
                foreach (string assembly in MappingAssemblies ?? new string[0])
                    configuration.AddAssembly(assembly);
                m_sessionFactory = configuration.BuildSessionFactory();
            }
            return m_sessionFactory;
        }
    }
}

namespace Spring.Data.NHibernate.Bytecode
{
    /// <summary>
    /// NHibernate's own lightweight bytecode provider, made for an application context.
    /// </summary>
    public class BytecodeProvider : BytecodeProviderImpl
    {
        public BytecodeProvider(IApplicationContext applicationContext)
        {
        }
    }
}
