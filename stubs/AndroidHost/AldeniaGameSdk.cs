// Stand-in for the Android host's com.aldenia.sdk.AldeniaGameSdk (Java), the publisher SDK, and for the game's server behind its
// competition calls: it keeps the best total score that addScoreT was sent for this device and answers by a message to the
// named object, in the JSON the game parses ({"status":1,"data":{id,title,time,myrank,rank:[{uid,nickname,score,rank}]}}).
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace AndroidHost
{
    public static class AldeniaGameSdk
    {
        public static bool initialized;
        static int s_bestScore = -1;

        internal static void Reset() { initialized = false; s_bestScore = -1; }

        public static void init(Activity activity) { initialized = true; }

        public static void getZhengBaiSaiT(string objectName, string methodName)
        {
            UnityPlayer.UnitySendMessage(objectName, methodName, Reply(false));
        }

        public static void addScoreT(string scoreJson, string objectName, string methodName)
        {
            using (JsonDocument doc = JsonDocument.Parse(scoreJson))
                s_bestScore = Math.Max(s_bestScore, doc.RootElement.GetProperty("totalScore").GetInt32());
            UnityPlayer.UnitySendMessage(objectName, methodName, Reply(true));
        }

        static string Reply(bool onlyRank)
        {
            MemoryStream stream = new MemoryStream();
            using (Utf8JsonWriter w = new Utf8JsonWriter(stream))
            {
                w.WriteStartObject();
                w.WriteNumber("status", 1);
                w.WriteStartObject("data");
                if (!onlyRank)
                {
                    w.WriteString("id", "1");
                    w.WriteString("title", "Weekly race");
                    w.WriteNumber("time", DateTimeOffset.UtcNow.AddDays(7).ToUnixTimeSeconds());
                }
                if (s_bestScore < 0) w.WriteBoolean("myrank", false);
                else
                {
                    w.WriteStartObject("myrank");
                    w.WriteNumber("score", s_bestScore);
                    w.WriteNumber("rank", 1);
                    w.WriteEndObject();
                }
                w.WriteStartArray("rank");
                if (s_bestScore >= 0)
                {
                    w.WriteStartObject();
                    w.WriteString("uid", SystemInfo.deviceUniqueIdentifier);
                    w.WriteString("nickname", "player");
                    w.WriteNumber("score", s_bestScore);
                    w.WriteNumber("rank", 1);
                    w.WriteEndObject();
                }
                w.WriteEndArray();
                w.WriteEndObject();
                w.WriteEndObject();
            }
            return Encoding.UTF8.GetString(stream.ToArray());
        }
    }
}
