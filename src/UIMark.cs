/*
 * Marker component: UIObject indexes children that carry it under their GameObject names.
 */
using UnityEngine;

public class UIMark : MonoBehaviour
{
}
