/*
 * Exposes one entity type of an EF Core DbContext through IDataView. Add, Remove, Modify and Merge
 * each call SaveChanges at once. Reads either return values or return IQueryable objects that run
 * against the store only when enumerated. Specification overloads turn the specification into its
 * expression with SatisfiedBy and hand it to the expression overload. Ordered and paged queries
 * all build on Query(orderBy).
 */
using VallaLio.Seed.NLayer.Data.Ordering;
using VallaLio.Seed.NLayer.Domain;
using VallaLio.Seed.NLayer.Domain.Specification;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace VallaLio.Seed.NLayer.Data
{
	/// <summary>
	/// IDataView over a DbContext; each write is saved at once.
	/// </summary>
	public class DataView<TEntity, T>(DbContext context) : IDataView<TEntity, T> where TEntity : Entity<T>
	{
		private DbSet<TEntity> Set => context.Set<TEntity>();
		public void Add(TEntity item) { Set.Add(item); context.SaveChanges(); }
		public bool Exists(ISpecification<TEntity> specification) => Exists(specification.SatisfiedBy());
		public bool Exists(Expression<Func<TEntity, bool>> selector) => Set.Any(selector);
		public void Remove(TEntity item) { Set.Remove(item); context.SaveChanges(); }
		/// <summary>
		/// Loads the entity by key first, so it is deleted through the same path as Remove(item).
		/// </summary>
		public void Remove(T itemId) => Remove(Get(itemId));
		/// <summary>
		/// Entry.Reload overwrites the entity's properties with the stored row, discarding unsaved
		/// changes.
		/// </summary>
		public TEntity Reload(TEntity entity) { context.Entry(entity).Reload(); return entity; }
		/// <summary>
		/// Detaching first stops Find from returning the tracked instance, so Get loads a new
		/// instance from the store, which replaces the caller's variable.
		/// </summary>
		public TEntity FullReload(ref TEntity entity) { NoTrackEntity(entity); return entity = Get(entity.Id); }
		public void Modify(TEntity item) { Set.Update(item); context.SaveChanges(); }
		public void TrackEntity(TEntity item) => Set.Attach(item);
		public void NoTrackEntity(TEntity item) => context.Entry(item).State = EntityState.Detached;
		/// <summary>
		/// Copies current's property values onto the tracked persisted entity and saves; current
		/// itself is never attached.
		/// </summary>
		public void Merge(TEntity persisted, TEntity current) { context.Entry(persisted).CurrentValues.SetValues(current); context.SaveChanges(); }
		/// <summary>
		/// Find checks tracked entities before the store and gives null when no row has this key.
		/// </summary>
		public TEntity Get(T id) => Set.Find(id);
		public TEntity GetFirst(Expression<Func<TEntity, bool>> selector) => Set.FirstOrDefault(selector);
		public TEntity GetFirst(ISpecification<TEntity> specification) => GetFirst(specification.SatisfiedBy());
		public IQueryable<TEntity> GetAll() => Set;
		public int Count() => Set.Count();
		public int Count(ISpecification<TEntity> specification) => Count(specification.SatisfiedBy());
		public int Count(Expression<Func<TEntity, bool>> selector) => Set.Count(selector);
		public int Sum(Expression<Func<TEntity, int>> selector) => Set.Sum(selector);
		public decimal Sum(Expression<Func<TEntity, decimal>> selector) => Set.Sum(selector);
		public double Sum(Expression<Func<TEntity, double>> selector) => Set.Sum(selector);
		public long Sum(Expression<Func<TEntity, long>> selector) => Set.Sum(selector);
		public float Sum(Expression<Func<TEntity, float>> selector) => Set.Sum(selector);
		public TResult Min<TResult>(Expression<Func<TEntity, TResult>> selector) => Set.Min(selector);
		public TResult Max<TResult>(Expression<Func<TEntity, TResult>> selector) => Set.Max(selector);
		public double Average(Expression<Func<TEntity, int>> selector) => Set.Average(selector);
		public decimal Average(Expression<Func<TEntity, decimal>> selector) => Set.Average(selector);
		public double Average(Expression<Func<TEntity, double>> selector) => Set.Average(selector);
		public double Average(Expression<Func<TEntity, long>> selector) => Set.Average(selector);
		public float Average(Expression<Func<TEntity, float>> selector) => Set.Average(selector);
		public IQueryable<TEntity> Query(ISpecification<TEntity> specification) => Query(specification.SatisfiedBy());
		/// <summary>
		/// Needs at least one key: the first orders Set and each later key wraps the result with
		/// ThenBy, so [Rank, Id descending] becomes Set.OrderBy(Rank).ThenByDescending(Id).
		/// </summary>
		public IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy) => orderBy.Skip(1).Aggregate(orderBy[0].OrderBy(Set), (ordered, next) => next.ThenBy(ordered));
		public IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy, ISpecification<TEntity> specification) => Query(orderBy, specification.SatisfiedBy());
		/// <summary>
		/// The filter is applied after the ordering; the sort order still holds on the filtered
		/// rows.
		/// </summary>
		public IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy, Expression<Func<TEntity, bool>> selector) => Query(orderBy).Where(selector);
		public IQueryable<TEntity> Query(Expression<Func<TEntity, bool>> selector) => Set.Where(selector);
		/// <summary>
		/// pageIndex counts from zero: index 1 with size 2 skips 2 rows and takes the next 2.
		/// </summary>
		public IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy) => Query(orderBy).Skip(pageIndex * pageSize).Take(pageSize);
		public IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy, Expression<Func<TEntity, bool>> selector) => Query(orderBy, selector).Skip(pageIndex * pageSize).Take(pageSize);
		public IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy, ISpecification<TEntity> whereExpression) => Query(pageIndex, pageSize, orderBy, whereExpression.SatisfiedBy());
	}
}
