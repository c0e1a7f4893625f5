/*
 * Declares a behaviour with no fields or methods.
 */
using UnityEngine;

public class opponentFreeFallScript : MonoBehaviour {
}
