/*
 * Runs a single scene-loading state machine that lives across scene loads. Update calls the
 * delegate for the current SceneState, and each step moves one stage along the path Reset,
 * Preload, Load, Unload, Postload, Ready and Run. SwitchScene only records a target name; the Run
 * step notices that it differs from the current scene and starts the cycle again. Instance creates
 * the controller on first use and requests the first scene. isLoading and loadingProgress report
 * how far the async load has got.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Neuron;
using System;

public class SCMainController : MonoBehaviour
{
    /// <summary>
    /// Each value indexes updateDelegates, so Count must stay last and equal the number of stages.
    /// </summary>
    private enum SceneState
    {
        Reset, // Clean up any state
        Preload, // Start loading the scene
        Load, // Loading the scene
        Unload, // Cleaning up any loose ends from loading (display transitions, etc.)
        Postload,
        Ready, // Any last minute initialization
        Run, // Run waiting for a respond to switch scenes
        Count // Scene state count
    }

    delegate void UpdateDelegate();

    /// <summary>
    /// Set by Instance and cleared in OnDestroy; SwitchScene does nothing while it is null.
    /// </summary>
    private static SCMainController mainController = null;
    private string currentSceneName;
    private string nextSceneName;
    /// <summary>
    /// Copied from nextSceneName at Preload, so a request that arrives during a load does not
    /// change which name becomes currentSceneName.
    /// </summary>
    private string loadingSceneName;
    private AsyncOperation resourceUnloadTask = null;
    private AsyncOperation sceneLoadTask = null;
    private SceneState sceneState = SceneState.Reset;
    private UpdateDelegate[] updateDelegates = null;

    public SCMainController()
    {
        // The Count slot stays null; Update skips null entries.
        updateDelegates = new UpdateDelegate[(int)SceneState.Count];
        updateDelegates[(int)SceneState.Reset] = UpdateSceneReset;
        updateDelegates[(int)SceneState.Preload] = UpdateScenePreload;
        updateDelegates[(int)SceneState.Load] = UpdateSceneLoad;
        updateDelegates[(int)SceneState.Unload] = UpdateSceneUnload;
        updateDelegates[(int)SceneState.Postload] = UpdateScenePostload;
        updateDelegates[(int)SceneState.Ready] = UpdateSceneReady;
        updateDelegates[(int)SceneState.Run] = UpdateSceneRun;
        sceneState = SceneState.Reset;
    }

    /// <summary>
    /// Requests equal to currentSceneName are ignored. A request made during a load overwrites the
    /// target, and Run starts another cycle once the current load finishes.
    /// </summary>
    public static void SwitchScene(string nextSceneName, bool showLoadingProgress = true)
    {
        if (mainController != null && mainController.currentSceneName != nextSceneName)
        {
            mainController.nextSceneName = nextSceneName;

            if (!showLoadingProgress)
            {
            }
        }
    }

    public static SCMainController Instance()
    {
        if (mainController == null)
        {
            GameObject lController = new GameObject("SCMainController");

			GameObject lUtilityParent = InterfaceUtility.GetInterfaceUtilityParent();

			lController.transform.SetParent(lUtilityParent.transform);

            // Assigned before the SwitchScene call below, which needs it to be non-null.
            mainController = lController.AddComponent<SCMainController>();
            DontDestroyOnLoad(lController);

            SwitchScene("GusteauSingle", true);
        }

        return mainController;
    }

    protected void OnDestroy()
    {
        if (updateDelegates != null)
        {
            for (int i = 0; i < (int)SceneState.Count; ++i)
            {
                updateDelegates[i] = null;
            }

            updateDelegates = null;
        }

        if (mainController != null)
        {
            mainController = null;
        }
    }

    /// <summary>
    /// Advances at most one stage per frame, so a switch takes at least seven frames: Reset,
    /// Preload, Load (repeated until isDone), Unload, Postload, Ready, Run.
    /// </summary>
    protected void Update()
    {
        if (updateDelegates != null && updateDelegates[(int)sceneState] != null)
        {
            updateDelegates[(int)sceneState]();
        }
    }

    private void UpdateSceneReset()
    {
        GC.Collect();

        sceneState = SceneState.Preload;
    }

    private void UpdateScenePreload()
    {
        loadingSceneName = nextSceneName;
        sceneLoadTask = SceneManager.LoadSceneAsync(loadingSceneName);

        sceneState = SceneState.Load;
    }

    private void UpdateSceneLoad()
    {
        // Load is the only stage that can last several frames.
        if (sceneLoadTask.isDone)
        {
            sceneState = SceneState.Unload;
        }
        else
        {
        }
    }

    private void UpdateSceneUnload()
    {
        sceneState = SceneState.Postload;
    }

    private void UpdateScenePostload()
    {
        currentSceneName = loadingSceneName;

        sceneState = SceneState.Ready;
    }

    private void UpdateSceneReady()
    {
        System.GC.Collect();

        sceneState = SceneState.Run;
    }

    private void UpdateSceneRun()
    {
        if (currentSceneName != nextSceneName)
        {
            sceneState = SceneState.Reset;
        }
    }

    public bool isLoading()
    {
        return (sceneState == SceneState.Load);
    }

    /// <summary>
    /// Returns 1 before any load starts and once the load is done; otherwise it returns
    /// AsyncOperation.progress.
    /// </summary>
    public float loadingProgress()
    {
        float progress = 1.0f;
        if (sceneLoadTask != null && !sceneLoadTask.isDone)
        {
            progress = sceneLoadTask.progress;
        }

        return progress;
    }
}
