// Stand-in for UnityEngine.WWWForm (form fields for a WWW POST): url-encoded while it holds only text fields,
// multipart/form-data once binary data is added.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<string> m_Names = new List<string>();
        readonly List<byte[]> m_Values = new List<byte[]>();
        readonly List<string> m_FileNames = new List<string>();
        readonly List<string> m_Types = new List<string>();
        readonly string m_Boundary = System.Guid.NewGuid().ToString("N");
        bool m_Multipart;

        public void AddField(string fieldName, string value)
        {
            Add(fieldName, Encoding.UTF8.GetBytes(value), null, "text/plain; charset=\"utf-8\"");
        }

        public void AddBinaryData(string fieldName, byte[] contents)
        {
            m_Multipart = true;
            Add(fieldName, contents, "file.dat", "application/octet-stream");
        }

        void Add(string name, byte[] value, string fileName, string type)
        {
            m_Names.Add(name);
            m_Values.Add(value);
            m_FileNames.Add(fileName);
            m_Types.Add(type);
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", m_Multipart ? "multipart/form-data; boundary=" + m_Boundary : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                var body = new MemoryStream();
                void Write(string s) { byte[] b = Encoding.UTF8.GetBytes(s); body.Write(b, 0, b.Length); }
                for (int i = 0; i < m_Names.Count; i++)
                {
                    if (m_Multipart)
                    {
                        Write("--" + m_Boundary + "\r\nContent-Type: " + m_Types[i] + "\r\nContent-disposition: form-data; name=\"" + m_Names[i] + "\"");
                        if (m_FileNames[i] != null) Write("; filename=\"" + m_FileNames[i] + "\"");
                        Write("\r\n\r\n");
                        body.Write(m_Values[i], 0, m_Values[i].Length);
                        Write("\r\n");
                    }
                    else
                    {
                        if (i > 0) Write("&");
                        Write(WebUtility.UrlEncode(m_Names[i]) + "=");
                        byte[] v = WebUtility.UrlEncodeToBytes(m_Values[i], 0, m_Values[i].Length);
                        body.Write(v, 0, v.Length);
                    }
                }
                if (m_Multipart) Write("--" + m_Boundary + "--\r\n");
                return body.ToArray();
            }
        }
    }
}
