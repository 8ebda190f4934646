/*
 * Tile flag bits that combine with bitwise OR: FlipX is bit 24, FlipY is bit 25 and Rot90 is bit
 * 26, so these flags leave bits 0 to 23 clear.
 */
using System;

/// <summary>
/// With Flags, combined values are legal; for example, FlipX | Rot90 is 16777216 + 67108864 =
/// 83886080.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 16777216,
	FlipY = 33554432,
	Rot90 = 67108864
}
