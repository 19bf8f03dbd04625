/*
 * Spawns a fog sprite every 50 seconds and builds it from scratch with a small collider and a
 * gravity-free Rigidbody2D at x = -36; FixedUpdate then pushes it rightward each physics step.
 */
using UnityEngine;

public class FogsRandSpawn : MonoBehaviour
{

    [SerializeField]
    private Sprite[] fogs;
    [SerializeField]
    private GameObject fogOBJ;
    /// <summary>
    /// Replaced on each spawn, so FixedUpdate pushes only the most recent fog.
    /// </summary>
    private Rigidbody2D rb;

    void Start()
    {
        //0秒後から50秒ごとに呼び出す
        InvokeRepeating("SpawnFogs", 0f, 50f);

    }

    void FixedUpdate()
    {
        if (rb != null)
        {
            rb.AddForce(new Vector2(1.5f, 0) * Time.deltaTime);

        }
    }


    void SpawnFogs()
    {
        // The index stays 0, so every fog uses the first sprite in fogs and is named fog0.
        int randnum = 0;

        fogOBJ = new GameObject("fog" + randnum.ToString());
        fogOBJ.AddComponent<SpriteRenderer>().sprite = fogs[randnum];


        fogOBJ.AddComponent<BoxCollider2D>();
        fogOBJ.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
        fogOBJ.GetComponent<BoxCollider2D>().offset = new Vector2(-7.5f, 0.15f);
        fogOBJ.transform.localScale = new Vector2(3.5f, 3.5f);

        rb = fogOBJ.AddComponent<Rigidbody2D>(); 
        rb.gravityScale = 0f;

        rb.transform.SetPositionAndRotation(new Vector2(-36, 0), Quaternion.identity);
    }
}
