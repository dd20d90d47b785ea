// Stand-in for the ORM library's mapping metadata: the attribute that marks persistent classes,
// the registry that their static constructors fill, and the int object id.
using System;
using System.Collections.Generic;
using System.Reflection;
using Telerik.OpenAccess.SPI.dataobjects;

namespace Telerik.OpenAccess
{
    [AttributeUsage(AttributeTargets.Class)]
    public class PersistentAttribute : Attribute
    {
        public string IdentityField { get; set; }
        public string VersionField { get; set; }
    }
}

namespace Telerik.OpenAccess.RT
{
    public static class PersistentClassesRegistry
    {
        private static readonly Dictionary<Type, Tuple<FieldInfo[], Type>> registrations = new Dictionary<Type, Tuple<FieldInfo[], Type>>();

        public static void RegisterType(Type type, FieldInfo[] fields, Type baseType, PersistenceCapable prototype)
        {
            lock (registrations)
                registrations[type] = Tuple.Create(fields, baseType);
        }

        /// <summary>
        /// The fields of the class and of its persistent bases, the bases' first.
        /// </summary>
        internal static List<FieldInfo> GetFields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            Tuple<FieldInfo[], Type> registration;
            lock (registrations)
                for (; type != null && registrations.TryGetValue(type, out registration); type = registration.Item2)
                    fields.InsertRange(0, registration.Item1);
            return fields;
        }
    }
}

namespace Telerik.OpenAccess.RT.OID
{
    public class IntIdentity
    {
        private readonly int key;

        public IntIdentity(Type type, int key)
        {
            this.key = key;
        }

        public IntIdentity(Type type, string key) : this(type, int.Parse(key))
        {
        }

        public int getKey()
        {
            return this.key;
        }
    }
}
