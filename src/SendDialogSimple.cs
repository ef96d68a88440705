/*
 * Sends the player's typed text to their chat box, then hides the choice panel and sets send to
 * true.
 */
using UnityEngine;

public class SendDialogSimple : InputTextBox
{
    public GameObject Isend;
    public GameObject choosePanel;
    DisplayDialoge myDialog;
    public bool send;

    protected override void Start()
    {
        base.Start();
        myDialog = Isend.GetComponent<DisplayDialoge>();
    }

    void SendDialog()
    {
        // Empty text or a lone "|" is ignored, so nothing is sent and the panel stays open.
        if (currentInputText == "" || currentInputText == "|")
        {
            return;
        }
        myDialog.Send(currentInputText);
        choosePanel.SetActive(false);
        send = true;
        currentInputText = "";
    }
}
