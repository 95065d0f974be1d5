/*
 * Adapters that let a plain delegate stand in for IReceiver or IPhotonPeerListener. A caller can
 * register a lambda with lists such as BaseReceiver's instead of writing a class. Each method
 * checks its delegate for null before invoking it.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using UnityEngine.Events;

public class ReceiverHandle : IReceiver
{
    UnityAction<byte, OperationResponse> OnReceiveCall;

    public ReceiverHandle(UnityAction<byte, OperationResponse> OnReceiveCall)
    {
        this.OnReceiveCall = OnReceiveCall;
    }

    public void OnReceive(byte subCode, OperationResponse response)
    {
        if (OnReceiveCall != null)
            OnReceiveCall(subCode, response);
    }
}

public class PhotonPeerListenerHandle : IPhotonPeerListener
{

    UnityAction<DebugLevel, string> DebugReturnCall;
    UnityAction<EventData> OnEventCall;
    UnityAction<OperationResponse> OnOperationResponseCall;
    UnityAction<StatusCode> OnStatusChangedCall;

    /// <summary>
    /// Only the status callback is taken; nothing else in this class assigns the other three
    /// delegates, so their calls are skipped.
    /// </summary>
    public PhotonPeerListenerHandle(UnityAction<StatusCode> OnStatusChangedCall)
    {
        this.OnStatusChangedCall = OnStatusChangedCall;
    }

    public void DebugReturn(DebugLevel level, string message)
    {
        if (DebugReturnCall != null)
            DebugReturnCall(level, message);
    }

    public void OnEvent(EventData eventData)
    {
        if (OnEventCall != null)
            OnEventCall(eventData);
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        if (OnOperationResponseCall != null)
            OnOperationResponseCall(operationResponse);
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        if (OnStatusChangedCall != null)
            OnStatusChangedCall(statusCode);
    }
}
