/*
 * Tile flags occupy bits 24 to 26 and combine with OR; FlipX together with Rot90 gives 0x05000000.
 */
using System;

[Flags]
public enum tk2dTileFlags
{
    None    = 0,
    FlipX   = 1 << 24,
    FlipY   = 1 << 25,
    Rot90   = 1 << 26
}
