/*
 * Destroys any object whose collider enters this trigger area.
 */
using UnityEngine;

public class DestroyArea : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collider2D)
    {
        Destroy(collider2D.gameObject);
    }
}
