/// <summary>
/// Void delegate that passes one argument of type T to its target.
/// </summary>
public delegate void Callback<T>(T arg1);
