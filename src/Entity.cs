namespace VallaLio.Seed.NLayer.Domain
{
	/// <summary>
	/// Base of the entities that an IDataView stores, keyed by Id.
	/// </summary>
	public abstract class Entity<T>
	{
		public T Id { get; set; }
	}
}
