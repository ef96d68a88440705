/*
 * Button handler that flips between showing the word-choice panel and the arrow: each click hides
 * the panel if it is active, or shows it otherwise, and sets the arrow to the opposite state.
 */
using UnityEngine;
using UnityEngine.UI;

public class RevertChoice : MonoBehaviour
{
    public GameObject wordsChoice;
    public GameObject arrow;

    private Button me;

    void Start()
    {
        me = GetComponent<Button>();
        me.onClick.AddListener(Revert);
    }

    void Revert()
    {
        if (wordsChoice.activeInHierarchy)
        {
            wordsChoice.SetActive(false);
            arrow.SetActive(true);
        }
        else
        {
            wordsChoice.SetActive(true);
            arrow.SetActive(false);
        }
    }

}
