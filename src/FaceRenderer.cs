using UnityEngine;

/// <summary>
/// Sits beside FaceTracking, which looks it up; it draws nothing yet.
/// </summary>
public class FaceRenderer : MonoBehaviour {
}
