/*
 * Opens the device's mail client with a prefilled feedback message whose body appends the device
 * model and operating system.
 */
using UnityEngine;


public class mMailMessenger : MonoBehaviour
{
    void Start()
    {
       
    }
    public void SendEmail()
    {
        
        string email = "feedback@studio.example";
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION - Ultimate Fishing Mania: Hook Fish Catching Games");
        string body = MyEscapeURL("Please Enter your message here" + "\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");

        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    string MyEscapeURL(string url)
    {
        // EscapeURL writes spaces as '+', which mail clients keep literally, so they become %20;
        // real plus signs are already %2B.
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
