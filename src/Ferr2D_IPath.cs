/// <summary>
/// Lets a path be rebuilt; the flag requests a full rather than a partial rebuild.
/// </summary>
public interface Ferr2D_IPath
{
	void RecreatePath(bool aFullRebuild);
}
