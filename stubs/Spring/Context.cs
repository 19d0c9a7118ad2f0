// Stand-in for Spring.NET (not served): the application context, which builds the program's
// objects from an objects XML file and hands them out by name.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Spring.Objects.Factory;

namespace Spring.Context
{
    /// <summary>
    /// Hands out the program's objects by name.
    /// </summary>
    public interface IApplicationContext
    {
        object GetObject(string name);
    }

    /// <summary>
    /// An object that is given the context creating it, before its properties are set.
    /// </summary>
    public interface IApplicationContextAware
    {
        IApplicationContext ApplicationContext { set; }
    }
}

namespace Spring.Context.Support
{
    /// <summary>
    /// Context over objects XML files. Each &lt;object id="..." type="..."&gt; is created once, on
    /// the first request for it or for an object referring to it, and each of its &lt;property&gt;
    /// elements is set from a value, from a ref to another object, or from a &lt;list&gt; of
    /// &lt;value&gt; (string[]) or a &lt;dictionary&gt; of &lt;entry key value&gt;. A factory object
    /// stands for its product.
    /// </summary>
    public class XmlApplicationContext : IApplicationContext
    {
        private readonly Dictionary<string, XElement> m_definitions = new Dictionary<string, XElement>();
        private readonly Dictionary<string, object> m_objects = new Dictionary<string, object>();

        public XmlApplicationContext(params string[] configurationLocations)
        {
            foreach (string location in configurationLocations)
                foreach (XElement definition in XDocument.Load(location).Root.Elements().Where(e => e.Name.LocalName == "object"))
                    m_definitions[(string)definition.Attribute("id")] = definition;
        }

        public object GetObject(string name)
        {
            lock (m_objects)
            {
                object result;
                if (m_objects.TryGetValue(name, out result))
                    return result;

                XElement definition;
                if (!m_definitions.TryGetValue(name, out definition))
                    throw new ArgumentException(string.Format("No object named '{0}' is defined", name));

                object created = Activator.CreateInstance(Type.GetType((string)definition.Attribute("type"), true), true);
                IApplicationContextAware aware = created as IApplicationContextAware;
                if (aware != null)
                    aware.ApplicationContext = this;
                foreach (XElement property in definition.Elements().Where(e => e.Name.LocalName == "property"))
                {
                    PropertyInfo info = created.GetType().GetProperty((string)property.Attribute("name"),
                        BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    info.SetValue(created, ReadValue(property, info.PropertyType), null);
                }

                IFactoryObject factory = created as IFactoryObject;
                result = factory != null ? factory.GetObject() : created;
                m_objects[name] = result;
                return result;
            }
        }

        private object ReadValue(XElement property, Type type)
        {
            if (property.Attribute("ref") != null)
                return GetObject((string)property.Attribute("ref"));
            if (property.Attribute("value") != null)
                return TypeDescriptor.GetConverter(type).ConvertFromInvariantString((string)property.Attribute("value"));

            XElement content = property.Elements().First();
            if (content.Name.LocalName == "list")
                return content.Elements().Select(e => e.Value).ToArray();
            return content.Elements().ToDictionary(e => (string)e.Attribute("key"), e => (string)e.Attribute("value"));
        }
    }
}
