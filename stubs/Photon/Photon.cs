// Stands in for the Photon client library (ExitGames.Client.Photon, Photon3Unity3D): the listener
// interface, the operation/event data classes and the enums the app names. The peer itself is in
// PhotonPeer.cs; the game server it talks to is the in-process stand-in in GameServerStandIn.cs.
using System.Collections.Generic;
using System.Text;

namespace ExitGames.Client.Photon
{
    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
        void OnEvent(EventData eventData);
    }

    /// <summary>
    /// Only Udp is declared here, while Photon's ConnectionProtocol also has Tcp among other
    /// members.
    /// </summary>
    public enum ConnectionProtocol : byte
    {
        Udp = 0,
    }

    /// <summary>
    /// Only ERROR is declared here; Photon's DebugLevel also has OFF, WARNING, INFO and ALL.
    /// </summary>
    public enum DebugLevel : byte
    {
        ERROR = 1,
    }

    /// <summary>
    /// Photon's StatusCode has many more codes than these three.
    /// </summary>
    public enum StatusCode
    {
        ExceptionOnConnect = 1023,
        Connect = 1024,
        Disconnect = 1025,
    }

    public class OperationRequest
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public short ReturnCode;
        public string DebugMessage;
        public Dictionary<byte, object> Parameters;

        /// <summary>The parameter under the key, or null when the response has none.</summary>
        public object this[byte parameterCode]
        {
            get
            {
                object value;
                if (Parameters != null && Parameters.TryGetValue(parameterCode, out value))
                {
                    return value;
                }
                return null;
            }
            set
            {
                if (Parameters == null)
                {
                    Parameters = new Dictionary<byte, object>();
                }
                Parameters[parameterCode] = value;
            }
        }

        public string ToStringFull()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("OperationResponse ").Append(OperationCode).Append(": ReturnCode: ").Append(ReturnCode)
              .Append(" (").Append(DebugMessage).Append("). Parameters: {");
            if (Parameters != null)
            {
                bool first = true;
                foreach (KeyValuePair<byte, object> kv in Parameters)
                {
                    if (!first) sb.Append(", ");
                    first = false;
                    sb.Append(kv.Key).Append('=');
                    if (kv.Value == null) sb.Append("null");
                    else sb.Append('(').Append(kv.Value.GetType().Name).Append(')').Append(kv.Value);
                }
            }
            return sb.Append('}').ToString();
        }
    }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }
}
