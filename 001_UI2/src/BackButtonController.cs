using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device back key closes what opened last: each popup adds its close action when it opens
/// and removes it when it closes, and the key runs the latest one still added.
/// </summary>
public class BackButtonController : MonoBehaviour
{
    private readonly List<Action> _backs = new List<Action>();

    public void OnAddBack(Action back)
    {
        _backs.Add(back);
    }

    public void OnRemoveBack(Action back)
    {
        int index = _backs.LastIndexOf(back);
        if (index >= 0)
        {
            _backs.RemoveAt(index);
        }
    }

    public void OnBack()
    {
        if (_backs.Count > 0)
        {
            _backs[_backs.Count - 1].Invoke();
        }
    }

    private void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }
}
