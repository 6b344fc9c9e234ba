/*
 * Helpers that convert between the game's integer values in hundredths and Unity floats, plus
 * random shuffling, debug line drawing and collider setup. Positions scale by 100, and rotations
 * are hundredths of a degree offset from D450. DrawLine puts each line under a shared "Grid"
 * object and destroys it after a set time.
 */
using game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Util
{
    public const int D450 = 45000;
    private static System.Random _sysRand = new System.Random();

    /// <summary>
    /// This is a Fisher–Yates shuffle done in place; lists with 0 or 1 items are left as they are.
    /// </summary>
    public static void ShuffleSysRand<T>(IList<T> list)
    {
        int count = list.Count;
        while (count > 1)
        {
            // The upper bound is exclusive, so the index can be the current last slot, and an item
            // may stay where it is.
            int index = _sysRand.Next(0, count);
            --count;
            T value = list[index];
            list[index] = list[count];
            list[count] = value;
        }
    }

    public static int SysRandNext(int min, int max)
    {
        return _sysRand.Next(min, max);
    }

    /// <summary>
    /// The value is returned unchanged; no byte reordering happens here.
    /// </summary>
    public static int ntoh(int rhs)
    {
        return rhs;
    }

    public static int hton(int rhs)
    {
        return rhs;
    }

    public static Quaternion ToQuaternion(int rotation)
    {
        // The rotation in hundredths of a degree is subtracted from 45000 and divided by 100;
        // rotation 9000 gives 360°, and rotation 0 gives 450°, which is the same as 90°.
        return Quaternion.Euler(0.0f, Convert.ToSingle(D450 - rotation) / 100f, 0.0f);
    }

    public static Vector3 ToVector3(d2.Vector vec, int height = 0)
    {
        // The game's x goes to Unity x and the game's y goes to Unity z, with height as Unity y;
        // (150, -200) becomes (1.5, 0, -2).
        return new Vector3(Util.ToFloat(vec._x), Util.ToFloat(height), Util.ToFloat(vec._y));
    }

    public static d2.Vector ToD2Vector(Vector3 vec)
    {
        return new d2.Vector(Util.ToInt100(vec.x), Util.ToInt100(vec.z));
    }

    public static float ToFloat(int rhs)
    {
        return Convert.ToSingle(rhs) / 100f;
    }

    public static int ToInt100(float rhs)
    {
        // Convert.ToInt32 rounds to the nearest whole number instead of cutting off the fraction;
        // 1.234 becomes 123.4, which becomes 123.
        return Convert.ToInt32(rhs * 100.0f);
    }

    public static Quaternion GetFlagRotation()
    {
        return Util.ToQuaternion(game.BaseUnit.GetRotationBySide(MatchInfo._mySide));
    }

    public static void DrawLine(
      Vector3 start,
      Vector3 end,
      Color color,
      float duration = 0.2f)
    {
        // All debug lines share one parent, which is created the first time it is needed.
        GameObject grid = GameObject.Find("Grid");
        if (grid == null)
            grid = new GameObject("Grid");
        GameObject line = new GameObject("DrawLine");
        line.transform.position = start;
        line.transform.parent = grid.transform;
        line.AddComponent<LineRenderer>();
        LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
        lineRenderer.material = new Material(Shader.Find("Particles/Alpha Blended Premultiply"));
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
        lineRenderer.startWidth = 0.2f;
        lineRenderer.endWidth = 0.2f;
        lineRenderer.SetPosition(0, start);
        lineRenderer.SetPosition(1, end);
        // Each line removes itself after duration seconds.
        UnityEngine.Object.Destroy(line, duration);
    }

    public static void DrawDownGrid(int xStep = 2, int yStep = 2)
    {
        float minX = -26f;
        float maxX = 26f;
        float minZ = -40f;
        // The down half runs from z -40 to -0.1 and the up half from 0.1 to 40, which leaves a
        // thin gap at z = 0.
        float maxZ = -0.1f;
        // The duration is 86400 seconds (one day), so the outline stays for the whole session in
        // practice.
        float duration = 24f * 60f * 60f;
        Util.DrawLine(new Vector3(minX, 0.1f, minZ), new Vector3(minX, 0.1f, maxZ), VIEW_CONSTANT.DOWN_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(maxX, 0.1f, minZ), new Vector3(maxX, 0.1f, maxZ), VIEW_CONSTANT.DOWN_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(minX, 0.1f, minZ), new Vector3(maxX, 0.1f, minZ), VIEW_CONSTANT.DOWN_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(minX, 0.1f, maxZ), new Vector3(maxX, 0.1f, maxZ), VIEW_CONSTANT.DOWN_LINE_COLOR, duration);
    }

    public static void DrawUpGrid(int xStep = 2, int yStep = 2)
    {
        float minX = -26f;
        float maxX = 26f;
        float minZ = 0.1f;
        float maxZ = 40f;
        float duration = 24f * 60f * 60f;
        Util.DrawLine(new Vector3(minX, 0.1f, minZ), new Vector3(minX, 0.1f, maxZ), VIEW_CONSTANT.UP_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(maxX, 0.1f, minZ), new Vector3(maxX, 0.1f, maxZ), VIEW_CONSTANT.UP_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(minX, 0.1f, minZ), new Vector3(maxX, 0.1f, minZ), VIEW_CONSTANT.UP_LINE_COLOR, duration);
        Util.DrawLine(new Vector3(minX, 0.1f, maxZ), new Vector3(maxX, 0.1f, maxZ), VIEW_CONSTANT.UP_LINE_COLOR, duration);
    }

    public static void AddCollider(GameObject obj, game.UID uid)
    {
        BoxCollider boxCollider = obj.AddComponent<BoxCollider>();
        Props prop = game.Stat.Get(uid);
        // Unit types not listed here keep the center and size that AddComponent gave the collider.
        if (prop._type == UNIT_TYPE.H)
        {
            boxCollider.center = VIEW_CONSTANT.H_COL_CENTER;
            boxCollider.size = VIEW_CONSTANT.H_COL_SIZE;
        }
        else if (prop._type == UNIT_TYPE.L)
        {
            boxCollider.center = VIEW_CONSTANT.L_COL_CENTER;
            boxCollider.size = VIEW_CONSTANT.L_COL_SIZE;
        }
        else if (prop._type == UNIT_TYPE.M)
        {
            boxCollider.center = VIEW_CONSTANT.M_COL_CENTER;
            boxCollider.size = VIEW_CONSTANT.M_COL_SIZE;
        }
    }
}
