/*
 * Exposes the current context manager's context to derived repositories on every access.
 */
using OpenAccess.Samples.Model;
using OpenAccess.Samples.Infrastructure;

namespace OpenAccess.Samples.Data.Repository
{
  public class BaseRepository
  {
    protected ObjectScopeContext Context
    {
      get
      {
        // The as cast yields null when the current context is not an ObjectScopeContext.
        return (ContextManagerFactory.Default.Current as ObjectScopeContext);
      }
    }
  }
}
