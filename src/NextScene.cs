/*
 * Waits one second of scaled time, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(_skipSplashscreen());
    }

    IEnumerator _skipSplashscreen()
    {
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene(1);
    }
}
