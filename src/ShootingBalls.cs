/*
 * Fires a ball from a spawn point when Space is pressed, aiming it with the mouse's world
 * position.
 */
using UnityEngine;

public class ShootingBalls : MonoBehaviour
{
    [SerializeField] private GameObject ballObject;
    [SerializeField] private Transform ballSpawnPos;
    [SerializeField] private float speed;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            shoot();
        }
    }

    void shoot()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mousePos.z = 0;

        //球を生成
        GameObject targetObject = Instantiate(ballObject, ballSpawnPos.position, ballSpawnPos.rotation);
        // Velocity is the mouse's world point times speed, measured from the world origin: mouse
        // at (2, 1) with speed 3 gives (6, 3).
        targetObject.GetComponent<Rigidbody2D>().velocity = (Vector2)mousePos * speed;
    }
}
