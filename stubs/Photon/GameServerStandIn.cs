// Stands in for the app's Photon game server (not rebuilt). It answers, in process, the operations
// the client's PhotonManager.Request sends: operation code, sub-code under key 80, arguments under
// keys 0.... Every reply carries the sub-code under key 80 again.
//   0 account   sub 1 register (0 account, 1 password): 0 registered, -1 account exists, -2 empty
//               sub 0 login (0 AccountDto JSON {Account, Password}): 0 ok, -1 no such account, -2 wrong password
//   1 player    sub 0 get info: 0 has a player, -1 not logged in or player already online, -2 no player
//               sub 1 create (0 name, optional; else the account name): 0 created, -1 refused
//               sub 2 online: 0 with param 0 = PlayerDto JSON {id, name, division}, -1 refused
//               sub 19 offline (0 player id): 0 offline, -1 not online
//               sub 9 leave the match queue (0 player id): 0 left, -1 not queued
//   4 fight     sub 0 enter the match queue: param 0 = number of players waiting (int), -1 when the
//               player is not online; once two wait, each gets sub 13 with param 0 = PlayerDto[] JSON.
// Anything else is answered with ReturnCode -1. Accounts and players are kept in a file under
// Application.persistentDataPath; logins, online state and the queue live as long as the connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    internal class GameServerStandIn
    {
        class AccountRow
        {
            public string Account { get; set; }
            public string Password { get; set; }
            public int PlayerId { get; set; }
        }

        class PlayerRow
        {
            public int id { get; set; }
            public string name { get; set; }
            public int division { get; set; }
        }

        class Saved
        {
            public List<AccountRow> Accounts { get; set; } = new List<AccountRow>();
            public List<PlayerRow> Players { get; set; } = new List<PlayerRow>();
        }

        class Session
        {
            public AccountRow Account;
            public bool Online;
        }

        static GameServerStandIn instance;
        public static GameServerStandIn Instance
        {
            get { return instance ?? (instance = new GameServerStandIn()); }
        }

        readonly Dictionary<PhotonPeer, Session> sessions = new Dictionary<PhotonPeer, Session>();
        readonly List<PhotonPeer> queue = new List<PhotonPeer>();
        Saved saved;
        string path;

        public void Open(PhotonPeer peer)
        {
            if (saved == null)
            {
                path = Path.Combine(Application.persistentDataPath, "photon_server.json");
                saved = File.Exists(path)
                    ? JsonSerializer.Deserialize<Saved>(File.ReadAllText(path)) : new Saved();
            }
            sessions[peer] = new Session();
        }

        public void Close(PhotonPeer peer)
        {
            sessions.Remove(peer);
            queue.Remove(peer);
        }

        public void Handle(PhotonPeer peer, OperationRequest request)
        {
            Session session;
            if (!sessions.TryGetValue(peer, out session))
            {
                return;
            }
            object sub;
            request.Parameters.TryGetValue(80, out sub);
            byte subCode = sub is byte ? (byte)sub : (byte)255;
            OperationResponse response = new OperationResponse();
            response.OperationCode = request.OperationCode;
            response[80] = subCode;

            if (request.OperationCode == 0 && subCode == 1) Register(request, response);
            else if (request.OperationCode == 0 && subCode == 0) Login(session, request, response);
            else if (request.OperationCode == 1 && subCode == 0) GetInfo(session, response);
            else if (request.OperationCode == 1 && subCode == 1) Create(session, request, response);
            else if (request.OperationCode == 1 && subCode == 2) Online(session, response);
            else if (request.OperationCode == 1 && subCode == 19) Offline(peer, session, request, response);
            else if (request.OperationCode == 1 && subCode == 9) LeaveQueue(peer, session, request, response);
            else if (request.OperationCode == 4 && subCode == 0)
            {
                EnterQueue(peer, session, response);
                return;
            }
            else Reply(response, -1, "不支持的操作");
            peer.Deliver(response);
        }

        void Register(OperationRequest request, OperationResponse response)
        {
            string account = Arg(request, 0) as string;
            string password = Arg(request, 1) as string;
            if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
            {
                Reply(response, -2, "账号或密码为空");
            }
            else if (FindAccount(account) != null)
            {
                Reply(response, -1, "账号已存在");
            }
            else
            {
                AccountRow row = new AccountRow();
                row.Account = account;
                row.Password = password;
                saved.Accounts.Add(row);
                Save();
                Reply(response, 0, "注册成功");
            }
        }

        void Login(Session session, OperationRequest request, OperationResponse response)
        {
            string account = null, password = null;
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(Arg(request, 0) as string ?? "{}"))
                {
                    JsonElement e;
                    if (doc.RootElement.TryGetProperty("Account", out e) && e.ValueKind == JsonValueKind.String) account = e.GetString();
                    if (doc.RootElement.TryGetProperty("Password", out e) && e.ValueKind == JsonValueKind.String) password = e.GetString();
                }
            }
            catch (JsonException)
            {
            }
            AccountRow row = account == null ? null : FindAccount(account);
            if (row == null)
            {
                Reply(response, -1, "账号不存在");
            }
            else if (row.Password != password)
            {
                Reply(response, -2, "密码错误");
            }
            else
            {
                session.Account = row;
                session.Online = false;
                Reply(response, 0, "登录成功");
            }
        }

        void GetInfo(Session session, OperationResponse response)
        {
            if (session.Account == null) Reply(response, -1, "未登录");
            else if (IsOnline(session.Account.PlayerId)) Reply(response, -1, "角色已在线");
            else if (FindPlayer(session.Account.PlayerId) == null) Reply(response, -2, "没有角色");
            else Reply(response, 0, "获取角色成功");
        }

        void Create(Session session, OperationRequest request, OperationResponse response)
        {
            if (session.Account == null) { Reply(response, -1, "未登录"); return; }
            if (FindPlayer(session.Account.PlayerId) != null) { Reply(response, -1, "已有角色"); return; }
            string name = Arg(request, 0) as string;
            PlayerRow player = new PlayerRow();
            player.name = string.IsNullOrEmpty(name) ? session.Account.Account : name;
            foreach (PlayerRow p in saved.Players)
            {
                player.id = Math.Max(player.id, p.id);
            }
            player.id++;
            saved.Players.Add(player);
            session.Account.PlayerId = player.id;
            Save();
            Reply(response, 0, "创建成功");
        }

        void Online(Session session, OperationResponse response)
        {
            PlayerRow player = session.Account == null ? null : FindPlayer(session.Account.PlayerId);
            if (player == null) { Reply(response, -1, "没有角色"); return; }
            if (!session.Online && IsOnline(player.id)) { Reply(response, -1, "角色已在线"); return; }
            session.Online = true;
            response[0] = JsonSerializer.Serialize(player);
            Reply(response, 0, "上线成功");
        }

        void Offline(PhotonPeer peer, Session session, OperationRequest request, OperationResponse response)
        {
            if (!session.Online || !IsOwnPlayer(session, request)) { Reply(response, -1, "角色不在线"); return; }
            session.Online = false;
            queue.Remove(peer);
            Reply(response, 0, "下线成功");
        }

        void LeaveQueue(PhotonPeer peer, Session session, OperationRequest request, OperationResponse response)
        {
            if (!IsOwnPlayer(session, request) || !queue.Remove(peer)) { Reply(response, -1, "不在匹配中"); return; }
            Reply(response, 0, "已退出匹配");
        }

        void EnterQueue(PhotonPeer peer, Session session, OperationResponse response)
        {
            if (!session.Online)
            {
                response[0] = queue.Count;
                Reply(response, -1, "角色不在线");
                peer.Deliver(response);
                return;
            }
            if (!queue.Contains(peer)) queue.Add(peer);
            response[0] = queue.Count;
            Reply(response, 0, "进入匹配");
            peer.Deliver(response);
            if (queue.Count < 2)
            {
                return;
            }
            PhotonPeer[] pair = { queue[0], queue[1] };
            queue.RemoveRange(0, 2);
            PlayerRow[] players = { FindPlayer(sessions[pair[0]].Account.PlayerId), FindPlayer(sessions[pair[1]].Account.PlayerId) };
            string json = JsonSerializer.Serialize(players);
            foreach (PhotonPeer p in pair)
            {
                OperationResponse start = new OperationResponse();
                start.OperationCode = 4;
                start[80] = (byte)13;
                start[0] = json;
                Reply(start, 0, "开始");
                p.Deliver(start);
            }
        }

        static object Arg(OperationRequest request, byte key)
        {
            object value;
            request.Parameters.TryGetValue(key, out value);
            return value;
        }

        static void Reply(OperationResponse response, short returnCode, string message)
        {
            response.ReturnCode = returnCode;
            response.DebugMessage = message;
        }

        bool IsOwnPlayer(Session session, OperationRequest request)
        {
            object id = Arg(request, 0);
            return session.Account != null && id is int && (int)id == session.Account.PlayerId;
        }

        bool IsOnline(int playerId)
        {
            foreach (Session s in sessions.Values)
            {
                if (s.Online && s.Account != null && s.Account.PlayerId == playerId) return true;
            }
            return false;
        }

        AccountRow FindAccount(string account)
        {
            return saved.Accounts.Find(a => a.Account == account);
        }

        PlayerRow FindPlayer(int id)
        {
            return id == 0 ? null : saved.Players.Find(p => p.id == id);
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(saved));
        }
    }
}
