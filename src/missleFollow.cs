/*
 * Drives one launched missile: Start plays the launch sound and lobs it upward under gravity, and
 * after one second the coroutine clears gravity and lets FixedUpdate steer it toward the object
 * tagged bomb. Its first trigger contact makes it explode once, with sound from the parent
 * soundManager, a camera shake and particles, and removes it three seconds later.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class missleFollow : MonoBehaviour
{
    private soundManager SEmanager;
    private CameraShake cameraShake;

    [SerializeField]
    private float speed = 5f;
    [SerializeField]
    private float rotatespeed = 200f;
    private Transform target;
    private Rigidbody2D rb;
    bool wait = true;

    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip launchmissileSE;

    private bool dead = false;
    private int deadnum = 0;


    [SerializeField]
    private ParticleSystem smokeEF;//メイン
    [SerializeField]
    private ParticleSystem explosionEF;//爆発

    void Start()
    {
        cameraShake = FindObjectOfType<CameraShake>();
        audioSource.PlayOneShot(launchmissileSE);
        SEmanager = GetComponentInParent<soundManager>();
        target = GameObject.FindGameObjectWithTag("bomb")?.transform;
        rb = GetComponent<Rigidbody2D>();
        gameObject.transform.localScale = new Vector2(0.44f, 0.22f);
        StartCoroutine(throwMissile());
        smokeEF.Play();
    }


    void FixedUpdate()
    {
        if(wait == false)
        {
            if(dead == false && target != null)
            {
                Vector2 direction = (Vector2)target.position - rb.position;
                direction.Normalize();

                // The cross product's z is positive when the target lies clockwise of the nose.
                // Facing up (0, 1) with the target to the right (1, 0) gives 1, so angular
                // velocity -200 turns it clockwise, and it reaches 0 once aligned.
                float rotateAmount = Vector3.Cross(direction, transform.up).z;
                rb.angularVelocity = -rotateAmount * rotatespeed;
                rb.velocity = transform.up * speed;
            }
        }
    }

    void OnTriggerEnter2D()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = null;

        // deadnum lets only the first trigger explode; the 3-second delay lets the explosion and
        // the fading smoke finish.
        if (deadnum == 0)
        {
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
            SEmanager.PlayExplosionSE();
            explosionEF.Play();
            cameraShake.ShakeCamera(0.2f, 0.7f);
            dead = true;
            var emission = smokeEF.emission;
            emission.enabled = false;
            Destroy(gameObject, 3f);
            deadnum++;
        }
    }

    IEnumerator throwMissile()
    {
        rb.gravityScale = 0.9f;

        //ミサイルを飛ばすやつ
        rb.AddForce(transform.up * 400);
        yield return new WaitForSeconds(1f);

        //重力消す
        rb.gravityScale = 0f;

        wait = false;
    }
}
