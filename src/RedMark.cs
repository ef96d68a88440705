/*
 * Single indicator image that hides itself in Awake; other code tints it red, as SecondRobot does
 * on each robot message, or back to white, and Red does nothing while the object is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class RedMark : MonoBehaviour
{
    /// <summary>
    /// Static, so the last RedMark to wake owns the image, while instance keeps the first.
    /// </summary>
    private static Image image;
    public static RedMark instance;
    void Awake()
    {
        if(instance== null)
        {
            instance = this;
        }
        image = GetComponent<Image>();
        gameObject.SetActive(false);
    }

    public void Red()
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        image.color = Color.red;
    }

    public void White()
    {
        image.color = Color.white;
    }
}
