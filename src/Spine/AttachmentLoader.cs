/*
 * Creates each kind of Spine attachment for a skin; region and mesh kinds take both a name and a
 * path, while bounding boxes take only a name.
 */
using System;

namespace Spine {
public interface AttachmentLoader {
	RegionAttachment NewRegionAttachment (Skin skin, String name, String path);

	MeshAttachment NewMeshAttachment (Skin skin, String name, String path);

	SkinnedMeshAttachment NewSkinnedMeshAttachment (Skin skin, String name, String path);

	BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
}
}
