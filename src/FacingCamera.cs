using UnityEngine;

/// <summary>
/// Marks HUD text that a tutorial hides while it runs and shows again after it.
/// </summary>
[System.Serializable]
public class FacingCamera : MonoBehaviour {
}
