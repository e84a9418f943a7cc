// Stand-in for the EntityFramework.Utilities package, which is not served here: only the batch
// insert that the order closes call. It adds the rows on the given context and saves them in one
// SaveChanges, so they join the ambient TransactionScope.
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;

namespace EntityFramework.Utilities
{
    public static class EFBatchOperation
    {
        public static BatchOperation<TContext, T> For<TContext, T>(TContext context, DbSet<T> set)
            where TContext : DbContext where T : class
        {
            return new BatchOperation<TContext, T>(context, set);
        }
    }

    public class BatchOperation<TContext, T> where TContext : DbContext where T : class
    {
        private readonly TContext context;
        private readonly DbSet<T> set;

        public BatchOperation(TContext context, DbSet<T> set)
        {
            this.context = context;
            this.set = set;
        }

        public void InsertAll(IEnumerable<T> items)
        {
            set.AddRange(items);
            context.SaveChanges();
        }
    }
}
