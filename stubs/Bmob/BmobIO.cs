// Stands in for the Bmob SDK's data classes (cn.bmob.io: BmobTable, BmobUser, BmobInt, BmobInput,
// BmobOutput, BmobQuery; cn.bmob.exception: BmobException; cn.bmob.response: the callback data;
// cn.bmob.http: the callback delegate). A row travels through its class's own write/readFields;
// the stand-in service behind them is BmobUnity.cs and BmobStore.cs.
using System.Collections.Generic;

namespace cn.bmob.io
{
    /// <summary>A Bmob integer column: a class, so an absent column reads as null.</summary>
    public class BmobInt
    {
        int value;

        public BmobInt(int value)
        {
            this.value = value;
        }

        public static implicit operator BmobInt(int value)
        {
            return new BmobInt(value);
        }

        public int Get()
        {
            return value;
        }

        public void Set(int value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    /// <summary>Collects the columns a row writes; a null value is left out.</summary>
    public class BmobOutput
    {
        internal readonly Dictionary<string, object> Columns = new Dictionary<string, object>();

        public void Put(string column, object value)
        {
            BmobInt i = value as BmobInt;
            if (i != null)
            {
                Columns[column] = i.Get();
            }
            else if (value != null)
            {
                Columns[column] = value;
            }
        }
    }

    /// <summary>Hands a row's columns to readFields; an absent column reads as null.</summary>
    public class BmobInput
    {
        readonly Dictionary<string, object> columns;

        internal BmobInput(Dictionary<string, object> columns)
        {
            this.columns = columns;
        }

        public BmobInt getInt(string column)
        {
            object value;
            columns.TryGetValue(column, out value);
            return value is int ? new BmobInt((int)value) : null;
        }

        public string getString(string column)
        {
            object value;
            columns.TryGetValue(column, out value);
            return value as string;
        }
    }

    public class BmobTable
    {
        public string objectId { get; set; }
        public string createdAt { get; set; }
        public string updatedAt { get; set; }

        public virtual void write(BmobOutput output, bool all)
        {
        }

        public virtual void readFields(BmobInput input)
        {
            objectId = input.getString("objectId");
            createdAt = input.getString("createdAt");
            updatedAt = input.getString("updatedAt");
        }
    }

    public class BmobUser : BmobTable
    {
        public string username { get; set; }
        public string password { get; set; }
        public string sessionToken { get; set; }

        public override void write(BmobOutput output, bool all)
        {
            base.write(output, all);
            output.Put("username", username);
            output.Put("password", password);
        }

        public override void readFields(BmobInput input)
        {
            base.readFields(input);
            username = input.getString("username");
            sessionToken = input.getString("sessionToken");
        }
    }

    public class BmobQuery
    {
        internal int limit = -1;
        internal string orderDescending;

        public BmobQuery Limit(int limit)
        {
            this.limit = limit;
            return this;
        }

        public BmobQuery OrderByDescending(string column)
        {
            orderDescending = column;
            return this;
        }
    }
}

namespace cn.bmob.exception
{
    /// <summary>A refused request; Message holds the service's JSON answer {"code":..,"error":".."}.</summary>
    public class BmobException : System.Exception
    {
        public BmobException(string message) : base(message)
        {
        }
    }
}

namespace cn.bmob.response
{
    public class QueryCallbackData<T>
    {
        public List<T> results;
        public cn.bmob.io.BmobInt count;
    }

    public class UpdateCallbackData
    {
        public string updatedAt;
    }
}

namespace cn.bmob.http
{
    public delegate void BmobCallback<T>(T response, cn.bmob.exception.BmobException exception);
}
