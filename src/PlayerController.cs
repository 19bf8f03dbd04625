using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject ball;

    public AudioSource audioSE;
    public AudioClip effectSE;
    public AudioClip destroySE;

    public float maxX; //ボールの出現位置

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("spawnBall", 0f, 1f);
    }

    /// <summary>
    /// maxX is the half-width of the spawn range.
    /// </summary>
    void spawnBall()
    {
        //x座標をランダムに生成
        float x = Random.Range(-maxX, maxX);

        //座標ベクトル作成
        Vector2 ballpos = new Vector2(x, 4.4f);

        audioSE.PlayOneShot(effectSE);

        //ボールを生成
        Instantiate(ball, ballpos, Quaternion.identity);
    }

    /// <summary>
    /// Called by destroyball just before a ball is destroyed.
    /// </summary>
    public void DestroySound()
    {
        audioSE.PlayOneShot(destroySE);
    }
}
