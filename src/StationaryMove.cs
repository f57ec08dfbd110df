using UnityEngine;

/// <summary>
/// Ties a furniture piece to the cage it stands in.
/// </summary>
public class StationaryMove : MonoBehaviour
{
	public CageManager cageManager;
}
