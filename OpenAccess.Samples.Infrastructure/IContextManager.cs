/*
 * Contract for attaching, looking up and detaching the current managed context.
 */
namespace OpenAccess.Samples.Infrastructure
{
    public interface IContextManager
    {
        void Attach();
        void Detach();
        IManagedContext Current { get; }
    }
}
