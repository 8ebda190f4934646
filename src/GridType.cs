/// <summary>
/// Grid sizes listed 9x9, 7x7, then 5x5, so a larger value means a smaller grid.
/// </summary>
public enum GridType
{
	Grid_9x9,
	Grid_7x7,
	Grid_5x5
}
