/*
 * Starts an asynchronous load of the scene at build index scene one second after Start, holding
 * activation until StartScene is called. StartScene also sets loadScene, which the coroutine
 * copies into allowSceneActivation, so a call made during the wait still lets the scene switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneLoader : MonoBehaviour {


    private bool loadScene = false;

    [SerializeField]
    private int scene;
    private AsyncOperation async;

    void Start () {

        StartCoroutine(LoadNewScene());
    }

    // begin to load the scene
    IEnumerator LoadNewScene() {
        yield return new WaitForSeconds(1);
        async = Application.LoadLevelAsync(scene);
        async.allowSceneActivation = loadScene;

        while (!async.isDone) {
            yield return null;
        }
    }

    public void StartScene() {
        if (async != null) {
            async.allowSceneActivation = true;
            loadScene = true;
        }
        else
        {
            loadScene = true;
        }

    }
}
