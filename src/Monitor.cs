/*
 * Keeps a rolling on-screen log of the last five messages, shown through the UILabel on this
 * object, and times the stages of a request under a command key. LogBegin makes the entry for a
 * key. RecvEnd, SetServerUseTime and LoadUIEnd fill that entry in, and HandleEnd stamps the end
 * and logs the formatted timings. All of this state is static, but Log shows nothing until an
 * instance has run Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Monitor : MonoBehaviour
{
    private static Monitor g_instance = null;
    private static Queue<string> logList = new Queue<string>(5);
    private static Dictionary<string, LogInfo> infoMap = new Dictionary<string, LogInfo>();

    public class LogInfo
    {
        public long beginTime;
        public long rectTime;
        public long serverUseTime;
        public long loadUITime;
        public long handleEndTime;
    }

    void Awake()
    {
        g_instance = this;
    }

    public void SetShow(string msg)
    {
        transform.GetComponent<UILabel>().text = msg;
    }

    public static void Log(string msg)
    {
        if (g_instance != null)
        {
            // Before each enqueue the queue is trimmed to four entries, so at most five lines are
            // ever shown, oldest first.
            while (logList.Count > 4)
            {
                logList.Dequeue();
            }
            logList.Enqueue(msg);

            string tempMsg = string.Empty;
            foreach (var item in logList)
            {
                tempMsg += item + "\n";
            }
            g_instance.SetShow(tempMsg);
        }
    }

    private static long GetCurrentTime()
    {
        // ToFileTime counts 100-nanosecond ticks, which is why LogInfoToString divides differences
        // by 10,000,000 to get seconds.
        return System.DateTime.Now.ToFileTime();
    }

    public static void LogBegin(string cmd)
    {
        // A repeated LogBegin for the same key replaces the old entry, so every stage time for
        // that key starts again from zero.
        infoMap[cmd] = new LogInfo();
        infoMap[cmd].beginTime = GetCurrentTime();
    }

    public static void RecvEnd(string cmd)
    {
        // A stage reported before LogBegin for its key is dropped without error.
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].rectTime = GetCurrentTime();
        }
    }

    public static void SetServerUseTime(string cmd, long useTime)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].serverUseTime = useTime;
        }
    }

    public static void LoadUIEnd(string cmd)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].loadUITime = GetCurrentTime();
        }
    }

    public static void HandleEnd(string cmd)
    {
        if (infoMap.ContainsKey(cmd))
        {
            infoMap[cmd].handleEndTime = GetCurrentTime();

            Log(LogInfoToString(infoMap[cmd]));
        }
    }

    private static string LogInfoToString(LogInfo info)
    {
        float convert = 10000000;
        float netChatTime = (info.rectTime - info.beginTime) / convert;
        // The server time is treated as milliseconds. For example, 15,000,000 ticks between begin
        // and receive is 1.5 s, and a server time of 400 is 0.4 s, which gives a pingTime of 1.1
        // s.
        float serverTime = info.serverUseTime / 1000f;

        float pingTime = netChatTime - serverTime;
        float netTime = serverTime;
        float receiveTime = (info.loadUITime - info.rectTime) / convert;
        float showTime = (info.handleEndTime - info.loadUITime) / convert;
        float allTime = (info.handleEndTime - info.beginTime) / convert;

        // The "f" format with no precision prints two decimals, giving a line such as
        // "1.10,0.40,0.20,0.05, 1.75".
        string msg = string.Format("{0:f},{1:f},{2:f},{3:f}, {4:f}",
            pingTime, netTime, receiveTime, showTime, allTime);
        return msg;

    }


}
