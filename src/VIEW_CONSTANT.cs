using UnityEngine;

/// <summary>
/// Colours, collider boxes and names shared by the views.
/// </summary>
public static class VIEW_CONSTANT
{
	public static readonly Color DOWN_LINE_COLOR = new Color(0.0f, 0.5f, 1.0f, 1.0f);
	public static readonly Color UP_LINE_COLOR = new Color(1.0f, 0.2f, 0.2f, 1.0f);

	// Collider boxes of placed units by type: light, medium and heavy vehicles.
	public static readonly Vector3 L_COL_CENTER = new Vector3(0.0f, 0.5f, 0.0f);
	public static readonly Vector3 L_COL_SIZE = new Vector3(2.0f, 1.0f, 3.0f);
	public static readonly Vector3 M_COL_CENTER = new Vector3(0.0f, 0.75f, 0.0f);
	public static readonly Vector3 M_COL_SIZE = new Vector3(2.5f, 1.5f, 4.0f);
	public static readonly Vector3 H_COL_CENTER = new Vector3(0.0f, 1.0f, 0.0f);
	public static readonly Vector3 H_COL_SIZE = new Vector3(3.0f, 2.0f, 5.0f);

	// Uid prefixes in the order of game.NATION after NONE.
	public static readonly string[] NATION_PREFIXES = { "U_", "G_", "S_" };
}
