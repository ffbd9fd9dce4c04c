/*
 * Sets the canvas width to keep a height of 720 at the screen's aspect ratio, for example
 * 720*1920/1080 = 1280.
 */
using UnityEngine;

public class CanvasResizer : MonoBehaviour
{
    const int HEIGHT = 720;

    void Start()
    {
        var canvasRect = gameObject.GetComponent<RectTransform>();
        canvasRect.SetWidth(HEIGHT * Screen.width / Screen.height);
    }

    void Update()
    {
    }
}
