/*
 * Sets Loading's target scene from an inspector value when this scene loads.
 */
using UnityEngine;

public class LoadingStartScene : MonoBehaviour
{
    public string loadingScene;

    void Awake()
    {
        Loading.sceneName = loadingScene;
    }
}
