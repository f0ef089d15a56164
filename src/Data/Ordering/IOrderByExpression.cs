using System;
using System.Linq;
using System.Linq.Expressions;

namespace VallaLio.Seed.NLayer.Data.Ordering
{
	/// <summary>
	/// One sort key: the first in an order array orders, each next one breaks ties.
	/// </summary>
	public interface IOrderByExpression<TEntity>
	{
		IOrderedQueryable<TEntity> OrderBy(IQueryable<TEntity> query);

		IOrderedQueryable<TEntity> ThenBy(IOrderedQueryable<TEntity> query);
	}

	/// <summary>
	/// A sort key by a selector.
	/// </summary>
	public class OrderByExpression<TEntity, TKey>(Expression<Func<TEntity, TKey>> selector, bool descending = false) : IOrderByExpression<TEntity>
	{
		public IOrderedQueryable<TEntity> OrderBy(IQueryable<TEntity> query) => descending ? query.OrderByDescending(selector) : query.OrderBy(selector);

		public IOrderedQueryable<TEntity> ThenBy(IOrderedQueryable<TEntity> query) => descending ? query.ThenByDescending(selector) : query.ThenBy(selector);
	}
}
