// Stand-in for the ORM library's Database and object scope: each scope keeps the objects added
// since Begin and writes them into SQLite, through Mono.Data.Sqlite, when the transaction commits.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Xml;
using Mono.Data.Sqlite;
using Telerik.OpenAccess.RT;

namespace Telerik.OpenAccess
{
    public interface IObjectScope : IDisposable
    {
        ITransaction Transaction { get; }
        void Add(object obj);
    }

    public interface ITransaction
    {
        bool IsActive { get; }
        void Begin();
        void Commit();
        void Rollback();
    }

    public class Database
    {
        private readonly string connectionString;

        private Database(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Takes the connection string of that name from the application configuration.
        /// </summary>
        public static Database Get(string connectionId)
        {
            return new Database(ConfigurationManager.ConnectionStrings[connectionId].ConnectionString);
        }

        /// <summary>
        /// The persistent classes register themselves, so the configuration and assemblies are not
        /// needed to find them.
        /// </summary>
        public static Database Get(string connectionId, XmlElement backendConfiguration, Assembly[] assemblies)
        {
            return Get(connectionId);
        }

        public IObjectScope GetObjectScope()
        {
            return new ObjectScope(this.connectionString);
        }
    }

    internal class ObjectScope : IObjectScope, ITransaction
    {
        private readonly string connectionString;
        private readonly List<object> added = new List<object>();
        private bool isActive;

        public ObjectScope(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public ITransaction Transaction
        {
            get { return this; }
        }

        public bool IsActive
        {
            get { return this.isActive; }
        }

        public void Add(object obj)
        {
            this.added.Add(obj);
        }

        public void Begin()
        {
            this.added.Clear();
            this.isActive = true;
        }

        public void Commit()
        {
            using (SqliteConnection connection = new SqliteConnection(this.connectionString))
            {
                connection.Open();
                using (SqliteTransaction transaction = connection.BeginTransaction())
                {
                    foreach (object obj in this.added)
                        Insert(connection, obj);
                    transaction.Commit();
                }
            }
            // What was written is no longer pending, and the transaction has ended.
            this.Rollback();
        }

        public void Rollback()
        {
            this.added.Clear();
            this.isActive = false;
        }

        public void Dispose()
        {
            this.Rollback();
        }

        /// <summary>
        /// One table per class, with a column per registered field; the identity field is the
        /// integer key that the database assigns and that is written back into the object.
        /// </summary>
        private static void Insert(SqliteConnection connection, object obj)
        {
            Type type = obj.GetType();
            PersistentAttribute persistent = (PersistentAttribute)Attribute.GetCustomAttribute(type, typeof(PersistentAttribute));
            List<FieldInfo> fields = PersistentClassesRegistry.GetFields(type);
            FieldInfo identity = fields.Find(field => persistent != null && field.Name == persistent.IdentityField);
            List<FieldInfo> values = fields.FindAll(field => field != identity);

            SqliteCommand command = connection.CreateCommand();
            command.CommandText = "CREATE TABLE IF NOT EXISTS \"" + type.Name + "\" (" + string.Join(", ",
                fields.ConvertAll(field => "\"" + field.Name + "\"" + (field == identity ? " INTEGER PRIMARY KEY" : ""))) + ")";
            command.ExecuteNonQuery();

            command.CommandText = "INSERT INTO \"" + type.Name + "\" (" + string.Join(", ", values.ConvertAll(field => "\"" + field.Name + "\""))
                + ") VALUES (" + string.Join(", ", values.ConvertAll(field => "@" + field.Name)) + ")";
            foreach (FieldInfo field in values)
                command.Parameters.AddWithValue("@" + field.Name, field.GetValue(obj));
            command.ExecuteNonQuery();

            if (identity != null)
            {
                command.CommandText = "SELECT last_insert_rowid()";
                identity.SetValue(obj, Convert.ToInt32(command.ExecuteScalar()));
            }
        }
    }
}
