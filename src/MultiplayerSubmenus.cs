/*
 * Holds the multiplayer sub-panels and their input fields, and publishes itself through instance
 * in Awake so other code can reach them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplayerSubmenus : MonoBehaviour
{
    public static MultiplayerSubmenus instance;

    public GameObject directConnect;
    public GameObject addServer;

    public InputField directAddress;
    public InputField directPort;
    public InputField lanSecret;

    public InputField addAddress;
    public InputField addPort;
    public InputField addName;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Replaces path, separator and wildcard characters with underscores. ':' is included, so an
    /// address typed as host:port becomes host_port.
    /// </summary>
    public void OnFieldEdit(InputField field)
    {
        field.text = field.text.Replace('/', '_');
        field.text = field.text.Replace(':', '_');
        field.text = field.text.Replace('!', '_');
        field.text = field.text.Replace('?', '_');
        field.text = field.text.Replace('\\', '_');
        field.text = field.text.Replace('~', '_');
        field.text = field.text.Replace('*', '_');
        field.text = field.text.Replace(';', '_');
        field.text = field.text.Replace('"', '_');
    }
}
