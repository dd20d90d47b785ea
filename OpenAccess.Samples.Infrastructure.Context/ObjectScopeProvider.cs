/*
 * Holds one lazily created, process-wide provider instance that caches a Database and one shared
 * scope, while GetNewObjectScope returns a new scope from that database on every call. If
 * AdjustForDynamicLoad runs before Database, it builds the database from an in-memory
 * configuration that references this assembly. Otherwise Database looks the database up by
 * connection name alone. ObjectScope calls Database first, so the provider instance exists before
 * its scope field is read.
 */
using System;
using System.Xml;
using System.Reflection;
using Telerik.OpenAccess.Util;
using Telerik.OpenAccess;

namespace OpenAccess.Samples.Infrastructure.Context
{
    public class ObjectScopeProvider : IObjectScopeProvider, IObjectContextProvider
    {
        private Database myDatabase;
        private IObjectScope myScope;
        private static ObjectScopeProvider theObjectContextProvider;

        public ObjectScopeProvider() { }

        public static void AdjustForDynamicLoad()
        {
            if (theObjectContextProvider == null)
                theObjectContextProvider = new ObjectScopeProvider();
            if (theObjectContextProvider.myDatabase == null)
            {
                // The placeholder is replaced below with the name of the assembly holding this
                // class, so the configuration always references the loaded assembly.
                string xml =
                     @"<openaccess><references><reference assemblyname='PLACEHOLDER' configrequired='True'/></references></openaccess>";

                Assembly assembly = theObjectContextProvider.GetType().Assembly;
                xml = xml.Replace("PLACEHOLDER", assembly.GetName().Name);
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(xml);
                theObjectContextProvider.myDatabase = Telerik.OpenAccess.Database.Get("WCFOADatabaseConnection", 
                    doc.DocumentElement, new Assembly[] { assembly });
            }            
        }

        public static Database Database()
        {
            if (theObjectContextProvider == null)
                theObjectContextProvider = new ObjectScopeProvider();
            if (theObjectContextProvider.myDatabase == null)            
                theObjectContextProvider.myDatabase = Telerik.OpenAccess.Database.Get("WCFOADatabaseConnection");            
            return theObjectContextProvider.myDatabase;
        }

        public static IObjectScope ObjectScope()
        {
            Database();            
            if (theObjectContextProvider.myScope == null)
                theObjectContextProvider.myScope = GetNewObjectScope();
            return theObjectContextProvider.myScope;
        }

        public static IObjectScope GetNewObjectScope()
        {
            return Database().GetObjectScope();
        }
    }
}
