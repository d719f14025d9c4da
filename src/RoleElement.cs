/*
 * Holds the transform that displays a character's player image.
 */
using UnityEngine;
using UnityEngine.UI;
public class RoleElement : MonoBehaviour {

    public Transform playerImage;
}
