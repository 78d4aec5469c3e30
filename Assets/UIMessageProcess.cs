/*
 * Keeps a list of UIMessage handlers and calls each one for every message passed to
 * ProcessMessage.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIMessageProcess : Immortal<UIMessageProcess>
{
    public delegate void OnMessage(UIMessage message);

    private List<OnMessage> listenerList = new List<OnMessage>();

    public void AddListener(OnMessage func)
    {
        listenerList.Add(func);
    }

    public void RemoveListener(OnMessage func)
    {
        listenerList.Remove(func);
    }

    public void ProcessMessage(UIMessage message)
    {
        // The copy lets a handler add or remove listeners mid-dispatch without breaking the loop.
        foreach (OnMessage listener in listenerList.ToArray())
        {
            listener(message);
        }
    }
}
