namespace VallaLio.Seed.NLayer.Domain
{
	/// <summary>
	/// An entity keyed by Id.
	/// </summary>
	public abstract class Entity<T>
	{
		public T Id { get; set; }
	}
}
