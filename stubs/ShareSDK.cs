// Stand-in for ShareSDK (cn.sharesdk.unity3d; sharing and sign-in services, not to be had here).
// Sharing prints the content and answers Success with the content as the result table; there are
// no accounts here, so authorizing and asking for user info answer Fail with error_code and
// error_msg. MiniJSON.jsonEncode writes real JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QQ = 24,
        Facebook = 10,
        WeChat = 22,
        WeChatMoments = 23
    }

    public enum ResponseState
    {
        Begin,
        Success,
        Fail,
        Cancel
    }

    public class ShareContent
    {
        private readonly Hashtable m_Content = new Hashtable();

        public void SetText(string text) { m_Content["text"] = text; }
        public void SetTitle(string title) { m_Content["title"] = title; }
        public void SetImagePath(string imagePath) { m_Content["imagePath"] = imagePath; }
        public void SetImageUrl(string imageUrl) { m_Content["imageUrl"] = imageUrl; }
        public void SetUrl(string url) { m_Content["url"] = url; }
        public void SetShareType(int shareType) { m_Content["type"] = shareType; }

        internal Hashtable GetShareParamsHashtable()
        {
            return (Hashtable)m_Content.Clone();
        }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        private int m_ReqID;
        public EventHandler shareHandler;
        public EventHandler authHandler;
        public EventHandler showUserHandler;

        public int ShowShareContentEditor(PlatformType platform, ShareContent content)
        {
            Hashtable table = content.GetShareParamsHashtable();
            Console.WriteLine("Share to " + platform + ": " + MiniJSON.jsonEncode(table));
            return Answer(shareHandler, ResponseState.Success, platform, table);
        }

        public int Authorize(PlatformType platform)
        {
            return Answer(authHandler, ResponseState.Fail, platform, NoAccounts());
        }

        public int GetUserInfo(PlatformType platform)
        {
            return Answer(showUserHandler, ResponseState.Fail, platform, NoAccounts());
        }

        private static Hashtable NoAccounts()
        {
            Hashtable error = new Hashtable();
            error["error_code"] = -1;
            error["error_msg"] = "no accounts here";
            return error;
        }

        private int Answer(EventHandler handler, ResponseState state, PlatformType platform, Hashtable data)
        {
            int reqID = ++m_ReqID;
            // The handler runs at once, inside the call that starts the request, before the
            // request id is returned to the caller; in ShareSDK the answer comes later from the
            // native side, so code that stores the id to match the answer gets it only after its
            // handler has run.
            if (handler != null)
            {
                handler(reqID, state, platform, data);
            }
            return reqID;
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            StringBuilder sb = new StringBuilder();
            Encode(json, sb);
            return sb.ToString();
        }

        private static void Encode(object value, StringBuilder sb)
        {
            if (value == null)
            {
                sb.Append("null");
            }
            else if (value is string || value is char)
            {
                sb.Append('"');
                foreach (char c in value.ToString())
                {
                    if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                    else if (c == '\n') sb.Append("\\n");
                    else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                }
                sb.Append('"');
            }
            else if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
            }
            else if (value is IDictionary)
            {
                IDictionary dict = (IDictionary)value;
                ArrayList keys = new ArrayList(dict.Keys);
                keys.Sort(StringComparer.Ordinal);
                sb.Append('{');
                for (int i = 0; i < keys.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    Encode(keys[i].ToString(), sb);
                    sb.Append(':');
                    Encode(dict[keys[i]], sb);
                }
                sb.Append('}');
            }
            else if (value is IEnumerable)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in (IEnumerable)value)
                {
                    if (!first) sb.Append(',');
                    Encode(item, sb);
                    first = false;
                }
                sb.Append(']');
            }
            else
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
