/// <summary>
/// Declares a single operation, FreeObject, for handing an object of type T back.
/// </summary>
public interface IPoolManager<T>
{
	void FreeObject(T obj);
}
