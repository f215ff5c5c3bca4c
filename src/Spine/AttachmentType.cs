/*
 * Lists the four kinds of attachment, named in lowercase.
 */
namespace Spine {
public enum AttachmentType {
	region, boundingbox, mesh, skinnedmesh
}
}
