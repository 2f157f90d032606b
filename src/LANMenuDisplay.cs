/*
 * Shows the LAN join code: when this client hosts, it joins part of the local IPv4 address with
 * the server's TCP and UDP ports; otherwise it shows a notice.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class LANMenuDisplay : MonoBehaviour
{
    public static LANMenuDisplay instance;

    public GameObject displayObject;
    public UnityEngine.UI.Text displayText;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        displayObject.SetActive(true);
        if (!Config.Runtime.Values.LocalHosting)
        {
            displayText.text = "You're not Hosting this World.";
        }
        else
        {
            string lanSecret = "";
            string ip = GetIPAddress();
            if (ip.Contains("192.168."))
            {
                var strs = ip.Split('.');
                lanSecret = strs[2] + "." + strs[3];
            }
            else
            {
                lanSecret = ip;
            }
            displayText.text = "The LAN-Secret is:\n<b>" + lanSecret + "." + Config.Runtime.Values.ServerTcpPort + "." + Config.Runtime.Values.ServerUdpPort + "</b>";
        }
    }
    public static string GetIPAddress()
    {
        // Stays "?" if the host has no IPv4 address; with several, the last one listed wins.
        string finalIp = "?";
        var host = Dns.GetHostEntry(Dns.GetHostName());
        foreach (var ip in host.AddressList)
        {
            if (ip.AddressFamily == AddressFamily.InterNetwork)
            {
                finalIp = ip.ToString();
            }
        }
        return finalIp;
    }
}
