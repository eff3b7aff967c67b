/*
 * Brings customers in one at a time. npcs are activated in list order, and count holds the index
 * of the current one, −1 before the first. Start and each next call run wait: it hides the current
 * customer, waits 2.5 seconds, plays both door clips, waits half a second and shows the next.
 * After the last customer it fires the camera's end trigger and loads targetScene one second
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainCode : MonoBehaviour
{
    private AudioSource audioSource1;
    private AudioSource audioSource2;
    public List<GameObject> npcs = new List<GameObject>();

    public int count = -1;
    public int targetScene;
    void Start()
    {
        audioSource1 = gameObject.AddComponent<AudioSource>();
        audioSource1.clip = Resources.Load<AudioClip>("door1");

        audioSource2 = gameObject.AddComponent<AudioSource>();
        audioSource2.clip = Resources.Load<AudioClip>("door2");

        audioSource1.playOnAwake = false;
        audioSource2.playOnAwake = false;
        audioSource2.loop = false;
        audioSource1.loop = false;

        count = -1;
        StartCoroutine(wait());
    }
    public void next()
    {
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {

        if (count == npcs.Count - 1)
        {
            // The last customer is hidden at once, without the door delay or sounds.
            npcs[count].SetActive(false);


            Camera.main.GetComponent<Animator>().SetTrigger("end");
            StartCoroutine(waitScene());

        }
        else
        {

            if (count >= 0)
            {
                npcs[count].SetActive(false);

            }
            yield return new WaitForSeconds(2.5f);


            audioSource1.Play();
            audioSource2.Play();

            yield return new WaitForSeconds(.5f);

            count++;
            npcs[count].SetActive(true);

        }


    }
    IEnumerator waitScene()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(targetScene);
    }
}
