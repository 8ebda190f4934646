/// <summary>
/// Status codes of the server's reply envelope ("code").
/// </summary>
public enum StatusCodeType
{
	Status200_OK = 200
}
