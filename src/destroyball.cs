using UnityEngine;

public class destroyball : MonoBehaviour
{
    PlayerController playerController;

    int i = 0;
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
        i++;
        // Only the first collision of any kind counts; if that first contact is not the floor, the
        // ball is never auto-removed.
        if (collision.gameObject.tag == "floor" && i == 1)
        {
            Debug.Log("des");
            Invoke("destroy", 2.0f);
        }
    }

    private void destroy()
    {
        i = 0;
        playerController.DestroySound();
        Destroy(gameObject);

    }

   
}
