using UnityEngine;

/// <summary>
/// Counts how often its object has been shown; SceneController.checkPlayed bumps it.
/// </summary>
public class ChildPlayed : MonoBehaviour {

	public int played;
}
