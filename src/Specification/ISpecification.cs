using System;
using System.Linq.Expressions;

namespace VallaLio.Seed.NLayer.Domain.Specification
{
	/// <summary>
	/// Provides a generic interface for the Specification pattern, which allows rule definitions for objects to be factored out of the objects themselves
	/// </summary>
	public interface ISpecification<TEntity> where TEntity : class
	{
		/// <summary>
		/// Returns an expression tree rather than a delegate, so a query provider can translate the
		/// rule.
		/// </summary>
		Expression<Func<TEntity, bool>> SatisfiedBy();
	}
}
