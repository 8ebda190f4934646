/// <summary>
/// Void delegate with no parameters, for callbacks that pass no data.
/// </summary>
public delegate void Callback();
