using UnityEngine;

/// <summary>
/// Something on the wall of the second mode: height is its row (the passRow it came in on), width its column.
/// </summary>
public class RowItem : MonoBehaviour {

	public int height;
	public int width;
}
