using MeuVirtualMonitor.Domain.Entities;
using System;
using System.Linq;

namespace MeuVirtualMonitor.Domain.Interfaces
{
    public interface IRepository<TEntity> : IDisposable where TEntity : Entity
    {
        void Add(TEntity obj);
        IQueryable<TEntity> GetListAll();
        void Update(TEntity obj);
        void Remove(TEntity obj);
        int SaveChanges();
    }
}
