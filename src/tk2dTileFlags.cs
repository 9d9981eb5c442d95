/*
 * Bit flags for horizontal flip, vertical flip and 90-degree rotation, occupying bits 24 to 26.
 */
using System;

/// <summary>
/// Values combine bitwise, e.g. FlipX | Rot90 gives 0x05000000.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
	None = 0,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26,
}
