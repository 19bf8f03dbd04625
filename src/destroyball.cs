/*
 * Removes a ball when it is clicked, or two seconds after it lands on the floor, and plays
 * PlayerController's destroy sound each time.
 */
using UnityEngine;

public class destroyball : MonoBehaviour
{
    PlayerController playerController;

    int collisionCount = 0;
    void Start()
    {
        playerController = GameObject.Find("PlayerController").GetComponent<PlayerController>();
    }

    void OnMouseDown()
    {
        destroy();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        collisionCount++;
        // Only the very first contact counts: if it isn't the floor, later floor hits won't
        // schedule removal.
        if (collision.gameObject.tag == "floor" && collisionCount == 1)
        {
            Debug.Log("des");
            Invoke("destroy", 2.0f);
        }
    }

    private void destroy()
    {
        collisionCount = 0;
        playerController.DestroySound();
        Destroy(gameObject);

    }

   
}
