/*
 * An integer block position.
 */
namespace Torlelix.Data.Storage.Structures
{
    /// <summary>
    /// A value type: assigning or passing a GridPos copies its three coordinates.
    /// </summary>
    public struct GridPos
    {
        public int x, y, z;

        public GridPos(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }
}
