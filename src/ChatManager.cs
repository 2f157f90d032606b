/*
 * Runs the chat panel and a notification area. Append adds rich-text lines to a log capped at 8192
 * characters and, while the panel is closed, shows them in notif for 8 seconds. Closing the
 * message field leads to ProcessText, which sends text starting with a slash to CommandManager and
 * any other text to the server on packet 27. Static Append needs Awake to have set instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatManager : MonoBehaviour
{
    static ChatManager instance;

    public UnityEngine.UI.Text notif;
    public UnityEngine.UI.Text chat;
    public UnityEngine.UI.Text limit;
    public GameObject display;
    public UnityEngine.UI.InputField messageField;

    public GameObject[] objectsToHide;

    void Awake()
    {
        instance = this;
    }

    float timer = 0f;

    // Update is called once per frame
    void Update()
    {
        if (display.activeSelf == true)
        {
            // Refocused every frame so typing always lands in the field while the panel is open.
            messageField.ActivateInputField();
            if (Input.GetKeyDown(KeyCode.Return) || 
                Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetMouseButton(0) ||
                Input.GetMouseButton(1) ||
                Input.GetMouseButton(2))
            {
                Close();
                // Returning keeps the Return press that closed the panel from reopening it below,
                // since Close has just hidden the cursor.
                return;
            }
        }
        else
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
                // Only the crossing below zero clears notif; the timer then stays negative until
                // the next message.
                if (timer < 0)
                {
                    notif.text = "";
                }
            }
        }
        //Check if any MenuController is active, if it is then don't process
        if (Cursor.visible)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.Return))
        {
            Open();
        }
        if (Input.GetKeyDown(KeyCode.Slash))
        {
            Open();
            // Prefills the slash so the typed text is handled as a command.
            messageField.text = "/";
        }
    }

    public void Open()
    {
        display.SetActive(true);
        foreach(GameObject v in this.objectsToHide)
        {
            v.SetActive(false);
        }
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        // Cleared because the open panel shows the full log.
        notif.text = "";
    }

    public void Close()
    {
        display.SetActive(false);
        foreach (GameObject v in this.objectsToHide)
        {
            v.SetActive(true);
        }
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    public static void Append(string message, Color color)
    {
        instance._Append(message, color);
    }

    void _Append(string message, Color color)
    {
        // Wraps the message in a color tag; Color.red gives the hex ff0000ff, the RGB hex in lower
        // case plus an ff alpha.
        Append("<color=#" + ColorUtility.ToHtmlStringRGB(color).ToLower() + "ff>" + message + "</color>");
    }

    public static void Append(string message)
    {
        instance._Append(message);
    }

    void _Append(string message)
    {
        chat.text += System.Environment.NewLine + message;
        if (chat.text.Length > 8192)
        {
            // Removing the surplus from the front keeps the newest 8192 characters; at 8300 the
            // first 108 go.
            while (chat.text.Length > 8192)
            {
                chat.text = chat.text.Remove(0, chat.text.Length - 8192);
            }
        }
        if (display.activeSelf == false)
        {
            notif.text += System.Environment.NewLine + message;
            // Each message restarts the 8-second countdown for the whole notification block.
            timer = 8f;
        }
    }

    public void OnFieldChange()
    {
        limit.text = messageField.text.Length.ToString() + " / " + messageField.characterLimit;
    }

    public void OnFieldClose()
    {
        Invoke("ProcessText", 0.1f);
    }

    void ProcessText()
    {
        if (messageField.text != "")
        {
            // A lone "/" fails the length test and is sent as ordinary chat.
            if (messageField.text.Length > 1 && messageField.text[0] == '/')
            {
                CommandManager.ProcessCommand(messageField.text);
                messageField.text = "";
                limit.text = "0 / " + messageField.characterLimit;
                return;
            }
            BlitzBit.BlitPacket p = new BlitzBit.BlitPacket();
            p.Append(messageField.text);
            Network.tcpClient.Send(27, p.ToArray());
            messageField.text = "";
            limit.text = "0 / " + messageField.characterLimit;
        }
    }
}
