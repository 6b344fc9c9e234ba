using UnityEngine;

public static class DiePos
{
    private static d2.Vector[] _diePos = new d2.Vector[]
    {
        new d2.Vector(  10,    0 ),
        new d2.Vector(   0,   10 ),
        new d2.Vector(   7,    7 ),
        new d2.Vector(   7,   -7 ),
        new d2.Vector(  -7,    7 ),
        new d2.Vector(  -7,   -7 ),
        new d2.Vector(   0,  -10 ),
        new d2.Vector( -10,    0 ),
    };

    public static Vector3 Get(Vector3 pos, int unitId)
    {
        // Multiplying by 137 spreads consecutive ids across the 8 offsets; a negative unitId gives
        // a negative index and throws.
        var dp = _diePos[(unitId * 137) % _diePos.Length];
        // The offset is taken from pos, so the point lies beside the unit.
        return pos + new Vector3(dp._x, 0, dp._y);
    }

}
