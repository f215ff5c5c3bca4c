/*
 * Lists texture filtering modes, including the four mipmap combinations.
 */
namespace Spine {
public enum TextureFilter {
	Nearest,
	Linear,
	MipMap,
	MipMapNearestNearest,
	MipMapLinearNearest,
	MipMapNearestLinear,
	MipMapLinearLinear
}
}
