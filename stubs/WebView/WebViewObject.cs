// Stand-in for the web view plug-in's WebViewObject: no browser, it prints which page it shows or hides,
// with its margins.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    Action<string> callback;
    int left, top, right, bottom;
    public string url { get; private set; }
    public bool visible { get; private set; }

    public void Init(Action<string> cb) => callback = cb;

    public void SetMargins(int left, int top, int right, int bottom)
    {
        this.left = left; this.top = top; this.right = right; this.bottom = bottom;
    }

    public void LoadURL(string url) => this.url = url;

    public void SetVisibility(bool v)
    {
        visible = v;
        EngineHost.Print("[web] " + (v ? "show " : "hide ") + url + " margins " + left + "," + top + "," + right + "," + bottom);
    }
}
