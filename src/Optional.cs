/// <summary>
/// 有効/無効を持つ値
/// </summary>
public class Optional<T>
{
	public T Value { get; set; }

	/// <summary>
	/// Starts false until Valid is called, independent of Value.
	/// </summary>
	public bool IsValid { get; private set; }

	public void Valid()
	{
		IsValid = true;
	}

	public void Invalide()
	{
		IsValid = false;
	}
}
