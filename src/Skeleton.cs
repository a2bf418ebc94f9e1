using UnityEngine;

/// <summary>
/// Marks a character's skeleton object, whose Animator the movement, life and dinosaur scripts
/// read. Holds no behaviour.
/// </summary>
public class Skeleton : MonoBehaviour {

}
