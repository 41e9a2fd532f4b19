/*
 * Has no members. The attribute requires a SpriteRenderer on any object this is attached to.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class ChildrenSortingLayersUpdater : MonoBehaviour
{
}
