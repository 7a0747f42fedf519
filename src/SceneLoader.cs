/*
 * Loads and unloads scenes in two phases joined by a transition. LoadAsync and UnloadAsync store
 * the request, disable Manager events, resume the game and start one of eight random transitions.
 * The scene work only begins when StartCourotineLoadAscync or StartUnload is called afterwards;
 * each reads the stored request. Both coroutines show a loading object, raise a start event, run
 * the async operation, hide the loading object, start the out transition and raise an end event.
 * The first instance keeps the static Instance, and later ones are destroyed.
 */
using System;
using System.Collections;
using _Scripts.MiniGames._3.NPC;
using Zenbedor.UI;
using Misc;
using MiniGames;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public static SceneLoader Instance;
    [SerializeField] private Manager uiManager;

    public event Action<SceneNames> OnStartLoad, OnEndLoad, OnStartUnload, OnEndUnload;

    /// <summary>
    /// These hold the request between the two phases, so a second request made before the coroutine
    /// starts overwrites the first.
    /// </summary>
    private SceneNames sceneNameRecive;
    private LoadSceneMode modeRecive;
    private float hideTransitionRecive;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
    }

    public void LoadAsync(SceneNames sceneName, LoadSceneMode mode)
    {
        Manager.Instance.EnableEvent(false);
        sceneNameRecive = sceneName;
        modeRecive = mode;

        Manager.Instance.ResumeGame();
        // The int overload of Random.Range excludes 8, so the cast value is between 0 and 7.
        TransitionsManager.Instance.StartTransition((TransitionsType.transitions)UnityEngine.Random.Range(0, 8), true);
    }

    public void StartCourotineLoadAscync()
    {
        StartCoroutine(LoadAsyncProcess(sceneNameRecive, modeRecive));
    }

    IEnumerator LoadAsyncProcess(SceneNames sceneName, LoadSceneMode mode)
    {
        // WaitForSeconds uses scaled time, so the time scale is set back to 1 first; at 0 the
        // waits would never finish.
        Time.timeScale = 1f;
        yield return new WaitForSeconds(.5f);
        uiManager.loadingObj.SetActive(true);
        Manager.Instance.loadingSlider.value = 0;
        yield return new WaitForSeconds(.5f);
        OnStartLoad?.Invoke(sceneName);
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneName.ToString(), mode);
        while (!asyncLoad.isDone)
        {
            Manager.Instance.loadingSlider.value = asyncLoad.progress;
            yield return null;
        }

        yield return new WaitForSeconds(1f);
        Manager.Instance.EndLoadTOFindEntities();
        uiManager.loadingObj.SetActive(false);
        TransitionsManager.Instance.OutTransition();
        
        yield return new WaitForSeconds(1.5f);
        // OnEndLoad fires 1.5 seconds after the out transition is started.
        OnEndLoad?.Invoke(sceneName);
    }

    public void UnloadAsync(SceneNames sceneName, float hideTransition)
    {
        Manager.Instance.EnableEvent(false);
        Manager.Instance.ShowPause(false, SceneNames.BoardScreen);
        sceneNameRecive = sceneName;
        hideTransitionRecive = hideTransition;
        Manager.Instance.ResumeGame();
        TransitionsManager.Instance.StartTransition((TransitionsType.transitions)UnityEngine.Random.Range(0, 8), false);
    }

    public void StartUnload()
    {
        StartCoroutine(UnloadAsyncProcess(sceneNameRecive, hideTransitionRecive));
    }

    IEnumerator UnloadAsyncProcess(SceneNames sceneName, float hideTransition)
    {
        Time.timeScale = 1f;
        yield return new WaitForSeconds(.5f);
        uiManager.loadingObj.SetActive(true);
        Manager.Instance.loadingSlider.value = 0;
        yield return new WaitForSeconds(.5f);
        OnStartUnload?.Invoke(sceneName);
        AsyncOperation asyncUnload = SceneManager.UnloadSceneAsync(sceneName.ToString());
        while (!asyncUnload.isDone)
        {
            yield return null;
        }

        // Unloading has no progress value to show, so the slider jumps to 0.4 and then 0.9, each
        // held for a quarter of hideTransition. For example, a hideTransition of 2 gives two 0.5
        // second steps.
        Manager.Instance.loadingSlider.value = 0.4f;
        yield return new WaitForSeconds(hideTransition / 4);
        Manager.Instance.loadingSlider.value = 0.9f;
        yield return new WaitForSeconds(hideTransition / 4);
        uiManager.loadingObj.SetActive(false);
        TransitionsManager.Instance.OutTransition();
        OnEndUnload?.Invoke(sceneName);

        // Two seconds after the unload ends, every active Npc object left in the loaded scenes is
        // destroyed.
        StartCoroutine(DestroyNPC());
    }

    IEnumerator DestroyNPC()
    {
        yield return new WaitForSeconds(2f);

        var npcs = FindObjectsOfType<Npc>();

        foreach (var t in npcs)
        {
            Destroy(t.gameObject);
        }
    }
}
