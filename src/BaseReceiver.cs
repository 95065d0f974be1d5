/*
 * Base for response receivers that relay each OnReceive to child IReceivers, ignoring null and
 * duplicate registrations.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class BaseReceiver : MonoBehaviour, IReceiver
{
    List<IReceiver> receiver = new List<IReceiver>();

    public void AddReceiver(IReceiver re)
    {
        if (re == null) { return; }
        if (!receiver.Contains(re)) { receiver.Add(re); }
    }

    public void DelReceiver(IReceiver re)
    {
        if (re == null) { return; }
        if (receiver.Contains(re)) { receiver.Remove(re); }
    }

    /// <summary>
    /// Subclasses that override this call base first, as AccountReceiver does, so registered
    /// receivers still see every response.
    /// </summary>
    public virtual void OnReceive(byte subCode, OperationResponse response)
    {
        foreach (IReceiver re in receiver)
        {
            if (re != null)
            {
                re.OnReceive(subCode, response);
            }
        }
    }
}
