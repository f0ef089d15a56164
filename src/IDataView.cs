/*
 * Declares the persistence contract for one entity type TEntity identified by keys of type T. It
 * has methods to add, remove, modify, reload and track entities, and methods to read them. Filters
 * come in two interchangeable forms: a raw expression predicate, or an ISpecification whose
 * SatisfiedBy supplies that predicate. Query overloads return IQueryable, so callers can keep
 * composing the query before it runs.
 */
using VallaLio.Seed.NLayer.Data.Ordering;
using VallaLio.Seed.NLayer.Domain.Specification;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;

namespace VallaLio.Seed.NLayer.Domain
{
	/// <summary>
	/// T can be declared contravariant because it only appears as an input, in Remove(T) and
	/// Get(T). TEntity is both taken and returned, so it stays invariant.
	/// </summary>
	public interface IDataView<TEntity, in T> where TEntity : Entity<T>
	{
		#region Insert/Delete
		void Add(TEntity item);

		bool Exists(ISpecification<TEntity> specification);

		bool Exists(Expression<Func<TEntity, bool>> selector);

		void Remove(TEntity item);

		void Remove(T itemId);

		TEntity Reload(TEntity entity);

		/// <summary>
		/// The ref parameter lets an implementation replace the caller's variable, not just return
		/// an entity.
		/// </summary>
		TEntity FullReload(ref TEntity entity);

		void Modify(TEntity item);

		void TrackEntity(TEntity item);

		void NoTrackEntity(TEntity item);

		void Merge(TEntity persisted, TEntity current);
		#endregion

		#region Queries
		TEntity Get(T id);

		TEntity GetFirst(Expression<Func<TEntity, bool>> selector);

		TEntity GetFirst(ISpecification<TEntity> specification);

		IQueryable<TEntity> GetAll();

		int Count();

		int Count(ISpecification<TEntity> specification);

		int Count(Expression<Func<TEntity, bool>> selector);

		/// <summary>
		/// Sum has one overload per numeric type, so the selector's return type picks the result
		/// type.
		/// </summary>
		int Sum(Expression<Func<TEntity, int>> selector);

		decimal Sum(Expression<Func<TEntity, decimal>> selector);

		double Sum(Expression<Func<TEntity, double>> selector);

		long Sum(Expression<Func<TEntity, long>> selector);

		float Sum(Expression<Func<TEntity, float>> selector);

		TResult Min<TResult>(Expression<Func<TEntity, TResult>> selector);

		TResult Max<TResult>(Expression<Func<TEntity, TResult>> selector);

		/// <summary>
		/// As with LINQ's Average, int and long selectors yield double.
		/// </summary>
		double Average(Expression<Func<TEntity, int>> selector);

		decimal Average(Expression<Func<TEntity, decimal>> selector);

		double Average(Expression<Func<TEntity, double>> selector);

		double Average(Expression<Func<TEntity, long>> selector);

		float Average(Expression<Func<TEntity, float>> selector);

		IQueryable<TEntity> Query(ISpecification<TEntity> specification);

		IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy);

		IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy, ISpecification<TEntity> specification);

		IQueryable<TEntity> Query(IOrderByExpression<TEntity>[] orderBy, Expression<Func<TEntity, bool>> selector);

		IQueryable<TEntity> Query(Expression<Func<TEntity, bool>> selector);

		IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy);

		IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy, Expression<Func<TEntity, bool>> selector);

		IQueryable<TEntity> Query(int pageIndex, int pageSize, IOrderByExpression<TEntity>[] orderBy, ISpecification<TEntity> whereExpression);
		#endregion
	}
}
