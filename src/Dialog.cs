/*
 * A dialog of the canvas: Show activates it, lets its own scripts fill it (the OnShow message)
 * and runs the caller's onShow; Hide deactivates it and runs the onQuit given to Show.
 */
using UnityEngine;

public class Dialog : MonoBehaviour
{
    private System.Action mOnQuit;

    public bool IsVisible
    {
        get
        {
            return gameObject.activeSelf;
        }
    }

    public void Show(System.Action onShow, System.Action onQuit)
    {
        mOnQuit = onQuit;
        gameObject.SetActive(true);
        SendMessage("OnShow", null, SendMessageOptions.DontRequireReceiver);
        if (onShow != null)
        {
            onShow();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        if (mOnQuit != null)
        {
            mOnQuit();
        }
    }

    public void OnClickExit()
    {
        Application.Quit();
    }
}
