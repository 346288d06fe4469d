/*
 * Holds an entity set in an in-memory list loaded from a named JSON file at construction. Add,
 * Update and Remove change only that list until SaveChanges writes the whole list back to the same
 * file.
 */
namespace MeuVirtualMonitor.Infrastructure.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MeuFrameWork.CrossCutting;
    using MeuVirtualMonitor.Domain.Entities;
    using MeuVirtualMonitor.Domain.Interfaces;

    public class BaseRepository<TEntity> : IRepository<TEntity> where TEntity : Entity
    {
        protected readonly List<TEntity> DbSet;
        protected readonly string _nomeArquivo;

        public BaseRepository(string nomeArquivo)
        {
            _nomeArquivo = nomeArquivo;
            DbSet = _nomeArquivo.GetListaFromJson<TEntity>(null);
        }

        public virtual void Add(TEntity obj)
        {
            DbSet.Add(obj);
        }

        public virtual IQueryable<TEntity> GetListAll()
        {
            return DbSet.AsQueryable();
        }

        public virtual void Update(TEntity obj)
        {
            // Matching uses the entity's Equals, so the equal entry is taken out and the new
            // object is appended at the end; when nothing matches, the object is simply added.
            TEntity objRemover = DbSet.Find(o => o.Equals(obj));
            if (!ReferenceEquals(objRemover, null)) DbSet.Remove(obj);
            DbSet.Add(obj);
        }

        public virtual void Remove(TEntity obj)
        {
            TEntity objRemover = DbSet.Find(o => o.Equals(obj));
            if (!ReferenceEquals(objRemover, null)) DbSet.Remove(obj);
        }

        public virtual int SaveChanges()
        {
            // Returns 1 whatever the list holds.
            _nomeArquivo.SetListaFromJson(DbSet);
            return 1;
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
