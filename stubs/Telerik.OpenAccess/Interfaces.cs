// Stand-in for the ORM library's types that the model and the infrastructure only name; nothing
// here implements them.
namespace Telerik.OpenAccess.Util
{
    public interface IObjectScopeProvider
    {
    }

    public interface IObjectContextProvider
    {
    }
}

namespace Telerik.OpenAccess.SPI
{
    public interface IPersistenceManager
    {
    }
}

namespace Telerik.OpenAccess.SPI.dataobjects
{
    public interface PersistenceCapable
    {
    }

    public interface ObjectIdFieldSupplier
    {
    }

    public interface ObjectIdFieldConsumer
    {
    }

    public interface StateManager
    {
        bool isLoaded(PersistenceCapable pc, int field);
        bool isPersistent(PersistenceCapable pc);
        bool isTransactional(PersistenceCapable pc);
        bool isNew(PersistenceCapable pc);
        bool isDirty(PersistenceCapable pc);
        bool isDeleted(PersistenceCapable pc);
        void makeDirty(PersistenceCapable pc, string fieldName);
        void preSerialize(PersistenceCapable pc);
        short replacingFlags(PersistenceCapable pc);
        StateManager replacingStateManager(PersistenceCapable pc, StateManager sm);
        SPI.IPersistenceManager GetPersistenceManager(PersistenceCapable pc);
        object getObjectId(PersistenceCapable pc);
        object getTransactionalObjectId(PersistenceCapable pc);
        int getIntField(PersistenceCapable pc, int field, int currentValue);
        void setIntField(PersistenceCapable pc, int field, int currentValue, int newValue);
        int replacingIntField(PersistenceCapable pc, int field);
        void providedIntField(PersistenceCapable pc, int field, int currentValue);
        string getStringField(PersistenceCapable pc, int field, string currentValue);
        void setStringField(PersistenceCapable pc, int field, string currentValue, string newValue);
        string replacingStringField(PersistenceCapable pc, int field);
        void providedStringField(PersistenceCapable pc, int field, string currentValue);
    }
}
