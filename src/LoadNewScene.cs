using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景的加载：先黑屏，再加载
/// </summary>
public class LoadNewScene : MonoBehaviour
{
    public static LoadNewScene instance;
    [Tooltip("黑屏后等待多久加载")]
    public float waitForSeconds = 1f;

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
        yield return new WaitForSeconds(waitForSeconds);
        SceneManager.LoadScene(sceneName);
    }
}
