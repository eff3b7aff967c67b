/*
 * Menu button handlers. play fires the animator's start trigger and loads scene index 1 three
 * seconds later; quit closes the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenu : MonoBehaviour
{
    public void play()
    {
        GetComponent<Animator>().SetTrigger("start");
        StartCoroutine(wait());
    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        SceneManager.LoadScene(1);
    }
    public void quit()
    {
        Application.Quit();
    }
}
