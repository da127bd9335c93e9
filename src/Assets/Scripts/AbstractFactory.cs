/// <summary>
/// Factory base whose overridable lookups return null by default; the generic overload downcasts
/// the keyed result and gives null on a type mismatch.
/// </summary>
public abstract class AbstractFactory<T, U> where T : class {

	protected AbstractFactory()
	{
	}
	
	protected virtual void Filling()
	{
	}

	public virtual T GetObject()
	{
		return null;
	}
	
	public A GetObject<A>(U value) where A : class
	{
		return GetObject(value) as A;
	}

	public virtual T GetObject(U value)
	{
		return null;
	}
}
