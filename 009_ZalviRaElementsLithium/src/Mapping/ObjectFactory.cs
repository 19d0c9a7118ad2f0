/*
 * Creates objects from a runtime Type by passing each call straight to Activator.CreateInstance,
 * using the default constructor, allowing a non-public constructor, or using given constructor
 * arguments.
 */
using System;

namespace ZalviRa.Elements.Lithium.Mapping
{
    public class ObjectFactory
    {
        public static object CreateInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }

        public static object CreateInstance(Type type, bool nonPublic)
        {
            return Activator.CreateInstance(type, nonPublic);
        }

        public static object CreateInstance(Type type, params object[] ctorArgs)
        {
            return Activator.CreateInstance(type, ctorArgs);
        }
    }
}
