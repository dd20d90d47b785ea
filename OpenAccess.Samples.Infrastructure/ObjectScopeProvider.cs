/*
 * Holds one lazily created provider instance in a static field and, through it, one Database and
 * one shared object scope. AdjustForDynamicLoad gets the database with an inline configuration
 * naming this assembly, while Database gets it by connection name alone. Whichever of the two runs
 * first sets the database that the other then reuses. GetNewObjectScope returns a fresh scope on
 * each call, whereas ObjectScope returns the same cached one.
 */
using System;
using System.Reflection;
using System.Xml;

using OpenAccess.Samples.Model;

using Telerik.OpenAccess;
using Telerik.OpenAccess.Util;


namespace OpenAccess.Samples.Infrastructure
{
    public class ObjectScopeProvider : IObjectScopeProvider, IObjectContextProvider
    {
        private Database myDatabase = null;

        private IObjectScope myScope = null;
        private static ObjectScopeProvider theObjectContextProvider;

        public static void AdjustForDynamicLoad()
        {
            if (theObjectContextProvider == null)
                theObjectContextProvider = new ObjectScopeProvider();
            if (theObjectContextProvider.myDatabase == null)
            {

                // The PLACEHOLDER text in the reference entry is replaced below with this
                // assembly's simple name, so the configuration refers to the assembly that holds
                // the provider.
                String xml = "<openaccess><references><reference assemblyname='PLACEHOLDER' configrequired='True'/></references></openaccess>";
                Assembly assembly = theObjectContextProvider.GetType().Assembly;
                xml = xml.Replace("PLACEHOLDER", assembly.GetName().Name);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                BusinessPartner dummyObj = null;
                theObjectContextProvider.myDatabase = Telerik.OpenAccess.Database.Get("WCFOADatabaseConnection", doc.DocumentElement, new Assembly[] { assembly });
            }
        }

        public ObjectScopeProvider() : base()
        {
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
            Database(); // to init dbconnection if needed
            if (theObjectContextProvider.myScope == null)
                theObjectContextProvider.myScope = GetNewObjectScope();
            return theObjectContextProvider.myScope;
        }

        public static IObjectScope GetNewObjectScope()
        {
            // Each call asks the database for a new scope, and nothing here caches it.
            return ObjectScopeProvider.Database().GetObjectScope();
        }
    }
}
