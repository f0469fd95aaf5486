using UnityEngine;

/// <summary>
/// The main camera's script.
/// </summary>
public class CameraController : SingletonScript<CameraController> {
}
