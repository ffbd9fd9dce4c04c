/*
 * Stand-in for the phone's share sheet plug-in (not the plug-in itself): logs what would be shared.
 */
using UnityEngine;

public static class NativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mime, bool chooser, string chooserText)
    {
        Debug.Log("share (" + mime + "): " + body.Replace("\n", " ") + (filePath == null ? string.Empty : " file: " + filePath));
    }
}
