// Stand-in for ShareSDK (cn.sharesdk.unity3d, the social sharing and sign-in plugin): the ShareSDK component with
// the result handlers the app assigns, PlatformType and ResponseState. No sharing or sign-in service is rebuilt:
// the platforms' clients count as installed (IsClientValid) unless the environment variable GAME_CLIENTS lists the
// ones the device has (comma-separated PlatformType names; "none": none), each call is logged, and the answer comes
// back as the plugin's own does, as a JSON message delivered to the component (Callback), which goes to the app's
// handler. A share answers Success with an empty result one frame later (nothing is sent anywhere). A user-info
// request (the sign-in) waits for the user's answer in the platform's app: no user data is made up. The start
// delivers that answer, or any other, with `send OBJECT Callback JSON`, JSON being
// {"reqID":1,"action":"share|auth|userinfo|friends|follow","platform":"WeChat","state":"Success|Fail|Cancel","res":{...}}.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        SinaWeibo,
        QQ,
        WeChat,
        WeChatMoments,
        WechatPlatform
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;
        public EventHandler getFriendsHandler;
        public EventHandler followFriendHandler;

        private List<string> mPendingMessages = new List<string>();

        public bool IsClientValid(PlatformType type)
        {
            Debug.Log("ShareSDK: IsClientValid(" + type + ")");
            string clients = Environment.GetEnvironmentVariable("GAME_CLIENTS");
            return clients == null || Array.IndexOf(clients.Split(','), type.ToString()) >= 0;
        }

        public void ShareContent(int reqID, PlatformType platform, Hashtable content)
        {
            Debug.Log("ShareSDK: ShareContent(" + reqID + ", " + platform + ", " + MiniJSON.jsonEncode(content) + ")");
            Answer(reqID, "share", platform);
        }

        public void GetUserInfo(int reqID, PlatformType platform)
        {
            Debug.Log("ShareSDK: GetUserInfo(" + reqID + ", " + platform + ")");
        }

        private void Answer(int reqID, string action, PlatformType platform)
        {
            Hashtable message = new Hashtable();
            message["reqID"] = reqID;
            message["action"] = action;
            message["platform"] = platform.ToString();
            message["state"] = ResponseState.Success.ToString();
            message["res"] = new Hashtable();
            mPendingMessages.Add(MiniJSON.jsonEncode(message));
        }

        private void Update()
        {
            if (mPendingMessages.Count == 0)
                return;
            string[] messages = mPendingMessages.ToArray();
            mPendingMessages.Clear();
            foreach (string message in messages)
                Callback(message);
        }

        /// <summary>A result message from the native side (UnitySendMessage): decodes it and calls the handler of its action.</summary>
        public void Callback(string data)
        {
            Hashtable message = MiniJSON.jsonDecode(data) as Hashtable;
            if (message == null)
            {
                Debug.LogError("ShareSDK: unreadable result message: " + data);
                return;
            }
            int reqID = Convert.ToInt32(message["reqID"] ?? 0);
            PlatformType platform = (PlatformType)Enum.Parse(typeof(PlatformType), Convert.ToString(message["platform"]));
            ResponseState state = (ResponseState)Enum.Parse(typeof(ResponseState), Convert.ToString(message["state"]));
            Hashtable res = message["res"] as Hashtable ?? new Hashtable();
            EventHandler handler;
            switch (Convert.ToString(message["action"]))
            {
                case "auth": handler = authHandler; break;
                case "share": handler = shareHandler; break;
                case "userinfo": handler = showUserHandler; break;
                case "friends": handler = getFriendsHandler; break;
                case "follow": handler = followFriendHandler; break;
                default: handler = null; break;
            }
            Debug.Log("ShareSDK: result " + data);
            if (handler != null)
                handler(reqID, state, platform, res);
        }
    }
}
