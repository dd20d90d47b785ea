/*
 * Tests the object scopes behind the contexts, in both the Infrastructure and the
 * Infrastructure.Context variants of the provider. The provider's shared scope is handed out
 * again, while a new scope or a new context gets its own. A committed transaction stores a row and
 * gives the object a database id, and a rolled-back one stores nothing. A manager's Detach ends
 * the open transaction of the context that its Attach made.
 */
using OpenAccess.Samples.Infrastructure;
using OpenAccess.Samples.Model;
using Telerik.OpenAccess;
using Xunit;

namespace OpenAccess.Samples.Tests
{
    public class ObjectScopeTests
    {
        /// <summary>
        /// The Context namespace's manager with one key, keeping the context that it made last.
        /// </summary>
        private class OneKeyContextManager : Infrastructure.Context.BaseContextManager
        {
            /// <summary>
            /// Set by CreateManagedContext, so the test can reach the scope of the context that
            /// Attach created.
            /// </summary>
            public Infrastructure.Context.ObjectScopeContext Made;

            protected override string GetContextKey()
            {
                return "call";
            }

            protected override Infrastructure.Context.IManagedContext CreateManagedContext()
            {
                return Made = new Infrastructure.Context.ObjectScopeContext();
            }
        }

        [Fact]
        public void ProviderSharesOneScopeWhileEachContextTakesItsOwn()
        {
            IObjectScope shared = ObjectScopeProvider.ObjectScope();
            Assert.Same(shared, ObjectScopeProvider.ObjectScope());
            Assert.NotSame(shared, ObjectScopeProvider.GetNewObjectScope());
            Assert.NotSame(shared, new ObjectScopeContext().ObjectScope);

            IObjectScope sharedC = Infrastructure.Context.ObjectScopeProvider.ObjectScope();
            Assert.Same(sharedC, Infrastructure.Context.ObjectScopeProvider.ObjectScope());
            Assert.NotSame(sharedC, new Infrastructure.Context.ObjectScopeContext().ObjectScope);
        }

        [Fact]
        public void CommitStoresThePartnerWithADatabaseIdAndRollbackDropsIt()
        {
            using (ObjectScopeContext context = new ObjectScopeContext())
            {
                // A fresh Guid in each name keeps rows left by earlier runs from matching
                // StoredIds.
                BusinessPartner kept = new BusinessPartner { Name = "Kept " + System.Guid.NewGuid() };
                BusinessPartner dropped = new BusinessPartner { Name = "Dropped " + System.Guid.NewGuid() };
                ITransaction transaction = context.ObjectScope.Transaction;

                // Rolling back first shows that an object added but never committed leaves no row,
                // even though the same transaction object commits afterwards.
                transaction.Begin();
                context.ObjectScope.Add(dropped);
                transaction.Rollback();
                Assert.False(transaction.IsActive);

                transaction.Begin();
                context.ObjectScope.Add(kept);
                transaction.Commit();
                Assert.False(transaction.IsActive);

                // Exactly one row, whose id equals the Id written back into the object on commit.
                // The nonzero check rules out an Id still at its default of 0.
                Assert.Equal(new long[] { kept.Id }, SalesServiceTests.StoredIds(kept.Name));
                Assert.NotEqual(0, kept.Id);
                Assert.Empty(SalesServiceTests.StoredIds(dropped.Name));
            }
        }

        [Fact]
        public void DetachEndsTheScopeOfTheContextThatAttachMade()
        {
            OneKeyContextManager manager = new OneKeyContextManager();
            manager.Attach();
            ITransaction transaction = manager.Made.ObjectScope.Transaction;
            transaction.Begin();
            manager.Detach();
            Assert.False(transaction.IsActive);
        }
    }
}
