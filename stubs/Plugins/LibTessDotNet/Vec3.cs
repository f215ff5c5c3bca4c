// Stand-in for LibTessDotNet's Vec3, the vertex position the game's LibTessDotNet files name.
namespace LibTessDotNet
{
	public struct Vec3
	{
		public float X, Y, Z;
	}
}
