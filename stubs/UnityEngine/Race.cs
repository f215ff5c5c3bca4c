// Stand-in for the engine members the race's code calls that the rest of the stand-in lacks.
namespace UnityEngine
{
	public partial struct Vector2
	{
		public void Set(float newX, float newY) { x = newX; y = newY; }
	}
}
