/*
 * Every 5 seconds builds a cloud from a random sprite, parents it to this object and places it at
 * x = -12 at a random height from 3 to 4.5. FixedUpdate then pushes the latest cloud right with
 * randspeed.
 */
using UnityEngine;

public class cloudsrandomspawn : MonoBehaviour
{
    [SerializeField]
    private Sprite[] clouds;
    [SerializeField]
    private int randspeed = 20;
    [SerializeField]
    private GameObject cloudOBJ;
    private Rigidbody2D rb;

    void Start()
    {
        //0秒後から5秒ごとに呼び出す
        InvokeRepeating("spawnCloud", 0f, 5f);

    }

    void FixedUpdate()
    {
        if (rb != null)
        {
            rb.AddForce(new Vector2(randspeed, 0) * Time.deltaTime);
 
        }
    }

    void spawnCloud()
    {
        //ランダムな数
        int randnum = Random.Range(0, clouds.Length);
        float height = Random.Range(3f, 4.5f);

        cloudOBJ = new GameObject("cloud" + randnum.ToString());
        cloudOBJ.transform.SetParent(gameObject.transform);
        cloudOBJ.AddComponent<SpriteRenderer>().sprite = clouds[randnum];


        cloudOBJ.AddComponent<BoxCollider2D>();
        cloudOBJ.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.1f);
        rb = cloudOBJ.AddComponent<Rigidbody2D>();
        // Freezing rotation keeps the cloud level when it is pushed or hit.
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        rb.gravityScale = 0f;

        rb.transform.SetPositionAndRotation(new Vector2(-12, height), Quaternion.identity);
        // rb and randspeed are set in the same call, so every push uses a drawn value; integer
        // Range excludes 10, giving 5 to 9.
        randspeed = Random.Range(5, 10);

    }


    
}
