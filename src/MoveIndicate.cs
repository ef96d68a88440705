/*
 * Shows indicate each frame while continueGo is true; nothing here hides it.
 */
using UnityEngine;

/// <summary>
/// 剧情说continue之后出现的提示
/// </summary>
public class MoveIndicate : MonoBehaviour
{
    public static bool continueGo = false;
    public GameObject indicate;

    void Update()
    {
        if (continueGo)
            indicate.SetActive(true);
    }
}
