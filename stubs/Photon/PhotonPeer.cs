// Stands in for the Photon client peer (ExitGames.Client.Photon.PhotonPeer). No host is contacted:
// the address is only logged and the peer talks to the in-process game-server stand-in
// (GameServerStandIn.cs). As with Photon, nothing happens between calls to Service(): it sends the
// queued operations and then delivers status changes and responses to the listener on the caller's
// thread. Without network (Application.internetReachability is NotReachable) a connect attempt
// fails after the disconnect timeout, reported as ExceptionOnConnect and then Disconnect.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class PhotonPeer
    {
        enum State { Disconnected, Connecting, Connected, Disconnecting }

        /// <summary>Seconds of game time a connect attempt waits without network before it fails.</summary>
        const float DisconnectTimeout = 10f;

        readonly IPhotonPeerListener listener;
        readonly Queue<OperationRequest> outgoing = new Queue<OperationRequest>();
        readonly Queue<object> incoming = new Queue<object>();   // StatusCode or OperationResponse
        State state;
        bool reachable;
        float connectStarted;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
        }

        /// <summary>Starts connecting; false while a connection is already starting or up.</summary>
        public bool Connect(string serverAddress, string applicationName)
        {
            if (state != State.Disconnected)
            {
                return false;
            }
            reachable = Application.internetReachability != NetworkReachability.NotReachable;
            Debug.Log("Photon: Connect " + serverAddress + " app " + applicationName + " (address not contacted; "
                + (reachable ? "in-process game server)" : "no network)"));
            state = State.Connecting;
            connectStarted = Time.time;
            return true;
        }

        public void Disconnect()
        {
            if (state == State.Connected || state == State.Connecting)
            {
                state = State.Disconnecting;
                outgoing.Clear();
                incoming.Clear();
            }
        }

        /// <summary>Queues an operation for the next Service(); false when not connected.</summary>
        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            if (state != State.Connected)
            {
                listener.DebugReturn(DebugLevel.ERROR, "Cannot send op " + customOpCode + ": not connected.");
                return false;
            }
            OperationRequest request = new OperationRequest();
            request.OperationCode = customOpCode;
            request.Parameters = customOpParameters == null
                ? new Dictionary<byte, object>() : new Dictionary<byte, object>(customOpParameters);
            outgoing.Enqueue(request);
            return true;
        }

        public void Service()
        {
            switch (state)
            {
                case State.Connecting:
                    if (reachable)
                    {
                        state = State.Connected;
                        GameServerStandIn.Instance.Open(this);
                        incoming.Enqueue(StatusCode.Connect);
                    }
                    else if (Time.time - connectStarted >= DisconnectTimeout)
                    {
                        state = State.Disconnected;
                        incoming.Enqueue(StatusCode.ExceptionOnConnect);
                        incoming.Enqueue(StatusCode.Disconnect);
                    }
                    break;
                case State.Connected:
                    while (outgoing.Count > 0)
                    {
                        OperationRequest request = outgoing.Dequeue();
                        GameServerStandIn.Instance.Handle(this, request);
                    }
                    break;
                case State.Disconnecting:
                    GameServerStandIn.Instance.Close(this);
                    state = State.Disconnected;
                    incoming.Enqueue(StatusCode.Disconnect);
                    break;
            }

            // What arrives while the listener runs waits for the next Service().
            int count = incoming.Count;
            for (int i = 0; i < count && incoming.Count > 0; i++)
            {
                object message = incoming.Dequeue();
                if (message is StatusCode)
                {
                    listener.OnStatusChanged((StatusCode)message);
                }
                else
                {
                    listener.OnOperationResponse((OperationResponse)message);
                }
            }
        }

        /// <summary>Called by the game-server stand-in to send this peer a response.</summary>
        internal void Deliver(OperationResponse response)
        {
            if (state == State.Connected)
            {
                incoming.Enqueue(response);
            }
        }
    }
}
