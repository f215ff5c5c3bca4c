/*
 * Lists how texture coordinates outside the 0 to 1 range are handled.
 */
namespace Spine {
public enum TextureWrap {
	MirroredRepeat,
	ClampToEdge,
	Repeat
}
}
