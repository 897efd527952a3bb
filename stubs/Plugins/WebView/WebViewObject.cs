// Stand-in for the web view plug-in (WebViewObject): reports each page load as started and loaded;
// nothing is drawn and no script runs.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    private Action<string> _onLoaded;
    private Action<string> _onStarted;

    public void Init(Action<string> cb, bool transparent, string ua, Action<string> err, Action<string> httpErr, Action<string> ld, bool enableWKWebView, Action<string> started)
    {
        _onLoaded = ld;
        _onStarted = started;
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
    }

    public void SetVisibility(bool v)
    {
    }

    public void LoadURL(string url)
    {
        _onStarted?.Invoke(url);
        _onLoaded?.Invoke(url);
    }

    public void EvaluateJS(string js)
    {
    }
}
