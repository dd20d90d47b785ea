/*
 * A context type that need only be disposable, with no members.
 */
namespace OpenAccess.Samples.Infrastructure.Context
{
    public interface IManagedContext : System.IDisposable
    {
    }
}
