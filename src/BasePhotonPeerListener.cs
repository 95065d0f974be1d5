/*
 * Fans each Photon peer callback out to a list of registered listeners, so several components can
 * observe one connection. Listeners are called in registration order. Adding null or an already
 * registered listener does nothing, and removing an unregistered one does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class BasePhotonPeerListener :BaseReceiverHandle, IPhotonPeerListener {
    List<IPhotonPeerListener> receiver;
    public BasePhotonPeerListener()
    {
        receiver = new List<IPhotonPeerListener>();
    }
    public void AddReceiver(IPhotonPeerListener re)
    {
        if (re == null)   {    return;   }
        if (!receiver.Contains(re))     {      receiver.Add(re);      }
    }

    public void DelReceiver(IPhotonPeerListener re)
    {
        if (re == null)   {  return;    }
        if (receiver.Contains(re))      {      receiver.Remove(re);      }
    }

    #region IPhotonPeerListener
    public void DebugReturn(DebugLevel level, string message)
    {
        // A foreach over a List throws if a listener adds or removes a receiver from inside its
        // callback, so registration changes must happen outside these calls.
        foreach (IPhotonPeerListener re in receiver)
        {
            if (re != null)  { re.DebugReturn(level, message);  }
        }
    }

    public void OnEvent(EventData eventData)
    {
        foreach (IPhotonPeerListener re in receiver)
        { if (re != null) { re.OnEvent(eventData); } }
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        foreach (IPhotonPeerListener re in receiver)
        { if (re != null) { re.OnOperationResponse(operationResponse); } }
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        foreach (IPhotonPeerListener re in receiver)
        { if (re != null) { re.OnStatusChanged(statusCode); } }
    }
    #endregion
}
