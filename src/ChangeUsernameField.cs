/*
 * Shows the saved username in the field at start and saves the field's text to the 'Username'
 * setting when editing ends. Network.Start sends that setting during the handshake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeUsernameField : MonoBehaviour
{
    public static ChangeUsernameField instance;

    public InputField inputField;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        inputField.text = (string)Settings.Get("Username", "");
        inputField.onEndEdit.AddListener((string none) => 
        { 
            Settings.Set("Username", inputField.text);
        });
    }
}
