using UnityEngine;

/// <summary>
/// The rabbit animation on a level cell; nothing in this code calls it.
/// </summary>
public class PlayAnimRabbit : MonoBehaviour
{
}
