using System;

namespace OpenAccess.Samples.Infrastructure
{
    /// <summary>
    /// A context that a context manager keeps for one request and disposes when it is detached.
    /// </summary>
    public interface IManagedContext : IDisposable
    {
    }
}
