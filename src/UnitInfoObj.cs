/*
 * Adds a unit's spawned lobby model to its type and 2D position, along with a hit test for taps on
 * it.
 */
using UnityEngine;

public class UnitInfoObj : UnitInfo
{
    public UnitInfoObj(game.UID uid, d2.Vector pos, GameObject obj) : base(uid, pos)
    {
        this.obj = obj;
    }

    /// <summary>
    /// Tests a square of side width centred on the unit, with edges included, comparing pos._y with
    /// world z. For example, a converted width of 4 at (10, -20) covers x 8 to 12 and z -22 to -18.
    /// </summary>
    public bool CheckInRect(Vector3 rhs)
    {
        int width = game.Stat.Get(uid)._width;

        float minX = Util.ToFloat(pos._x) - Util.ToFloat(width) / 2.0f;
        float minZ = Util.ToFloat(pos._y) - Util.ToFloat(width) / 2.0f;
        float maxX = Util.ToFloat(pos._x) + Util.ToFloat(width) / 2.0f;
        float maxZ = Util.ToFloat(pos._y) + Util.ToFloat(width) / 2.0f;
                
        if (rhs.x >= minX && rhs.z >= minZ
            && rhs.x <= maxX && rhs.z <= maxZ)
        {
            return true;
        }
        
        return false;
    }

    public GameObject obj;
}
