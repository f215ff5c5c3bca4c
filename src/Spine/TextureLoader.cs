/*
 * Loads a texture for an atlas page from a path and unloads it later.
 */
using System;

namespace Spine {
public interface TextureLoader {
	void Load (AtlasPage page, String path);

	void Unload (Object texture);
}
}
