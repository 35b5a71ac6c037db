/*
 * Performs a two-step scene switch. LoadScene stores the target in static sceneName and opens the
 * loading scene, whose Loading component waits time seconds and then loads the target
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using ObreDor.Constants;

public class Loading : MonoBehaviour
{
    public float time = 1;
    public static string sceneName;

    public static void LoadScene(string scene)
    {
        sceneName = scene;
        LoadLast();
    }

    public static void LoadLast()
    {
        Time.timeScale = 1;
        Application.LoadLevel(Scenes.LOADING);
    }

    void Start()
    {
        Time.timeScale = 1;
        StartCoroutine(WaitAndLoad());
    }

    IEnumerator WaitAndLoad()
    {
        yield return new WaitForSeconds(time);
        yield return Application.LoadLevelAsync(sceneName);
    }	
}
