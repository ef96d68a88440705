/*
 * On start, asks the shared Endings instance to show the ending.
 */
using UnityEngine;

/// <summary>
/// 结局场景开始时，显示结局
/// </summary>
public class BeginInstruction : MonoBehaviour
{
    void Start()
    {
        Endings.instance.ShowEnd();
    }
}
