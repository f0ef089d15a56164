/*
 * Runs DataView against EF Core in-memory stores, checking that writes and reloads persist and
 * that filtered, ordered, paged queries and aggregates return the expected values.
 */
using VallaLio.Seed.NLayer.Data;
using VallaLio.Seed.NLayer.Data.Ordering;
using VallaLio.Seed.NLayer.Domain;
using VallaLio.Seed.NLayer.Domain.Specification;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using Xunit;

namespace VallaLio.Seed.NLayer.Tests
{
	public class Item : Entity<int> { public int Rank { get; set; } }
	/// <summary>
	/// Each test names its own store, so the two tests' rows stay apart.
	/// </summary>
	public class Items(string name) : DbContext(new DbContextOptionsBuilder().UseInMemoryDatabase(name).Options) { public DbSet<Item> All { get; set; } }
	public class RankAbove(int rank) : ISpecification<Item> { public Expression<Func<Item, bool>> SatisfiedBy() => i => i.Rank > rank; }

	public class DataViewTests
	{
		[Fact]
		public void WritesAndReloadsHold()
		{
			var view = new DataView<Item, int>(new Items("writes"));
			var item = new Item { Id = 1, Rank = 1 };
			view.Add(item);
			item.Rank = 9;
			Assert.Equal(1, view.Reload(item).Rank);
			view.Merge(item, new Item { Id = 1, Rank = 5 });
			item.Rank = 7;
			// Merge saved Rank 5, so the unsaved 7 is lost when FullReload fetches a fresh
			// instance.
			view.FullReload(ref item);
			Assert.Equal(5, item.Rank);
			view.Remove(1);
			Assert.Null(view.Get(1));
		}

		[Fact]
		public void QueriesPickTheRightEntities()
		{
			var view = new DataView<Item, int>(new Items("queries"));
			foreach (var rank in new[] { 3, 2, 2, 1, 3, 4 })
				view.Add(new Item { Rank = rank });
			// The store assigns Ids 1 to 6 in insertion order. RankAbove(1) drops Id 4, and
			// sorting by Rank then Id descending gives 3, 2, 5, 1, 6. Page 1 of size 2 is
			// therefore 5 and 1.
			var page = view.Query(1, 2, [new OrderByExpression<Item, int>(i => i.Rank), new OrderByExpression<Item, int>(i => i.Id, true)], new RankAbove(1));
			Assert.Equal([5, 1], page.Select(i => i.Id));
			// The six ranks sum to 15, and 15 / 6 = 2.5.
			Assert.Equal(2.5, view.Average(i => i.Rank));
		}
	}
}
