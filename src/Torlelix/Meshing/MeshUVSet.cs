/*
 * Holds texture grid coordinates for the six cube faces, one X,Y pair per axis direction; being a
 * struct, it is copied on assignment.
 */
namespace Torlelix.Meshing
{
	public struct MeshUVSet
	{
		// Positive X
		public int  PX_X;
		public int  PX_Y;

		// Negative X
		public int  NX_X;
		public int  NX_Y;


		// Positive Y
		public int  PY_X;
		public int  PY_Y;

		// Negative Y
		public int  NY_X;
		public int  NY_Y;


		// Positive Z
		public int  PZ_X;
		public int  PZ_Y;

		// Negative Z
		public int  NZ_X;
		public int  NZ_Y;
	}
}
