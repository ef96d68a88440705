/*
 * Fades to black through Transition, then loads the named scene a second later. The last Awake
 * sets instance, and the coroutine is started by its name, Load.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景的加载：先黑屏，再加载
/// </summary>
public class LoadNewScene : MonoBehaviour
{
    public static LoadNewScene instance;

    void Awake()
    {
        instance = this;
    }

    public void ShrinkLoad(string sceneName)
    {
        Transition.instance.BlackScreenFadeOut();
        StartCoroutine("Load", sceneName);
    }

    IEnumerator Load(string sceneName)
    {
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(sceneName);
    }
}
