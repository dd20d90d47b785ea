/*
 * Declares attaching and detaching a managed context around a unit of work.
 */
namespace OpenAccess.Samples.Infrastructure.Context
{
    public interface IContextManager
    {
        void Attach();
        void Detach();
    }
}
