// Stands in for the Bmob SDK's Unity component (cn.bmob.api.BmobUnity) and the Bmob cloud behind it:
// sign up, log in, update a user and query a table, answered in process over the rows kept by
// BmobStore (a file under persistentDataPath). Rows go in through the class's own write() and come
// back through readFields(). The work and the callback run on the app's thread one frame later, from
// a coroutine on this component. A refusal is a BmobException whose Message is the JSON answer
// {"code":..,"error":".."}; without network (Application.internetReachability) every call is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using cn.bmob.exception;
using cn.bmob.http;
using cn.bmob.io;
using cn.bmob.response;
using cn.bmob.tools;

namespace cn.bmob.api
{
    public class BmobUnity : MonoBehaviour
    {
        const string UserTable = "_User";

        public void Signup<T>(T user, BmobCallback<T> callback) where T : BmobUser, new()
        {
            Later(() =>
            {
                if (Offline(callback)) return;
                BmobOutput output = new BmobOutput();
                user.write(output, true);
                Dictionary<string, object> row = output.Columns;
                string name = Column(row, "username") as string;
                if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(Column(row, "password") as string))
                {
                    callback(null, Error(304, "username or password is null."));
                    return;
                }
                if (FindUser(name) != null)
                {
                    callback(null, Error(202, "username '" + name + "' already taken."));
                    return;
                }
                row["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
                row["createdAt"] = row["updatedAt"] = Now();
                row["sessionToken"] = Guid.NewGuid().ToString("N");
                // The new user goes only into this device's file, so the account can log in only
                // here. The Bmob cloud shares one user table among every client.
                BmobStore.Table(UserTable).Add(row);
                BmobStore.Save();
                callback(Read<T>(row, "password"), null);
            });
        }

        public void Login<T>(string username, string password, BmobCallback<T> callback) where T : BmobUser, new()
        {
            Later(() =>
            {
                if (Offline(callback)) return;
                Dictionary<string, object> row = FindUser(username);
                if (row == null || password == null || !password.Equals(Column(row, "password")))
                {
                    callback(null, Error(101, "username or password incorrect."));
                    return;
                }
                callback(Read<T>(row, "password"), null);
            });
        }

        public void UpdateUser(string objectId, BmobUser user, string sessionToken, BmobCallback<UpdateCallbackData> callback)
        {
            Later(() =>
            {
                if (Offline(callback)) return;
                Dictionary<string, object> row = BmobStore.Table(UserTable).Find(r => objectId != null && objectId.Equals(Column(r, "objectId")));
                if (row == null)
                {
                    callback(null, Error(101, "object not found for " + objectId + "."));
                    return;
                }
                if (sessionToken == null || !sessionToken.Equals(Column(row, "sessionToken")))
                {
                    callback(null, Error(206, "User cannot be altered without sessionToken Error."));
                    return;
                }
                BmobOutput output = new BmobOutput();
                user.write(output, false);
                foreach (KeyValuePair<string, object> c in output.Columns)
                {
                    if (c.Key != "objectId" && c.Key != "createdAt" && c.Key != "updatedAt" && c.Key != "sessionToken")
                    {
                        row[c.Key] = c.Value;
                    }
                }
                UpdateCallbackData data = new UpdateCallbackData();
                data.updatedAt = Now();
                row["updatedAt"] = data.updatedAt;
                BmobStore.Save();
                callback(data, null);
            });
        }

        public void Find<T>(string tablename, BmobQuery query, BmobCallback<QueryCallbackData<T>> callback) where T : BmobTable, new()
        {
            Later(() =>
            {
                if (Offline(callback)) return;
                IEnumerable<Dictionary<string, object>> rows = BmobStore.Table(tablename);
                if (query.orderDescending != null)
                {
                    string column = query.orderDescending;
                    rows = rows.OrderByDescending(r => Column(r, column), Comparer<object>.Create(CompareValues));
                }
                List<Dictionary<string, object>> all = rows.ToList();
                QueryCallbackData<T> data = new QueryCallbackData<T>();
                data.count = all.Count;
                data.results = (query.limit >= 0 ? all.Take(query.limit) : all)
                    .Select(r => Read<T>(r, "password", "sessionToken")).ToList();
                callback(data, null);
            });
        }

        static bool Offline<T>(BmobCallback<T> callback)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                return false;
            }
            callback(default(T), Error(9016, "The network is not available."));
            return true;
        }

        void Later(Action work)
        {
            StartCoroutine(NextFrame(work));
        }

        static IEnumerator NextFrame(Action work)
        {
            yield return null;
            work();
        }

        static Dictionary<string, object> FindUser(string username)
        {
            return BmobStore.Table(UserTable).Find(r => username != null && username.Equals(Column(r, "username")));
        }

        static object Column(Dictionary<string, object> row, string column)
        {
            object value;
            row.TryGetValue(column, out value);
            return value;
        }

        /// <summary>A new T filled by its readFields from the row, without the hidden columns.</summary>
        static T Read<T>(Dictionary<string, object> row, params string[] hidden) where T : BmobTable, new()
        {
            Dictionary<string, object> shown = new Dictionary<string, object>(row);
            foreach (string h in hidden)
            {
                shown.Remove(h);
            }
            T t = new T();
            t.readFields(new BmobInput(shown));
            return t;
        }

        /// <summary>Absent values sort lowest, then numbers, then text.</summary>
        static int CompareValues(object a, object b)
        {
            int ra = a == null ? 0 : a is string ? 2 : 1;
            int rb = b == null ? 0 : b is string ? 2 : 1;
            if (ra != rb) return ra.CompareTo(rb);
            if (ra == 1) return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            if (ra == 2) return string.CompareOrdinal((string)a, (string)b);
            return 0;
        }

        static BmobException Error(int code, string error)
        {
            Dictionary<string, object> answer = new Dictionary<string, object>();
            answer["code"] = code;
            answer["error"] = error;
            return new BmobException(JsonSerializer.Serialize(answer));
        }

        static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
