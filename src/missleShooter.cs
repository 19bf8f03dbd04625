/*
 * On each left click, spawns a missile as a child of this object and swaps the launcher to its
 * open sprites for half a second before closing it again.
 */
using UnityEngine;
using System.Collections;

public class missleShooter : MonoBehaviour
{
    private soundManager SEmanager;
    [SerializeField]
    private Transform missleSpawn;
    [SerializeField]
    private GameObject missle;
    [SerializeField]
    private GameObject missileLclose;
    [SerializeField]
    private GameObject missileLopen1;
    [SerializeField]
    private GameObject missileLopen2;
    // Start is called before the first frame update
    void Start()
    {
        missileLclose.SetActive(true);
        SEmanager = GetComponentInParent<soundManager>();
        // Instantiate is later called without a position, so each copy appears where the missle
        // object was placed here.
        missle.transform.position = missleSpawn.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Each click restarts the open animation.
            StopAllCoroutines();
            StartCoroutine(OpenCloseLauncher());
            // Parenting lets each missile look up soundManager through GetComponentInParent in
            // this object's hierarchy.
            Instantiate(missle).transform.SetParent(this.gameObject.transform);
        }
        
    }

    IEnumerator OpenCloseLauncher()
    {
        missileLclose.SetActive(false);
        missileLopen1.SetActive(true);
        missileLopen2.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        missileLclose.SetActive(true);
        missileLopen1.SetActive(false);
        missileLopen2.SetActive(false);
    }
}
