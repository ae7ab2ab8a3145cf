// Stand-in for the native SDK plugins (Umeng analytics, event stream, behaviour log, share, Facebook invite and rating, store rating, rewarded video ads, Valvirel SDK sign-in): each call is logged; nothing is sent, shown or granted.
using System.Collections.Generic;
using UnityEngine;

namespace norroliaClient.Platform
{
    /// <summary>
    /// The game's door to the native SDKs. Each call is written to the log as
    /// "PluginToolWrapper.Name(arguments)".
    /// </summary>
    public class PluginToolWrapper : global::Common.Singleton<PluginToolWrapper>
    {
        public void UmengEvent(string eventId)
        {
            Debug.Log("PluginToolWrapper.UmengEvent(" + eventId + ")");
        }

        public void UmengEvent(string eventId, Dictionary<string, string> param)
        {
            Debug.Log("PluginToolWrapper.UmengEvent(" + eventId + ", {" + Join(param) + "})");
        }

        public void UmengEventBegin(string eventId)
        {
            Debug.Log("PluginToolWrapper.UmengEventBegin(" + eventId + ")");
        }

        public void UmengEventEnd(string eventId)
        {
            Debug.Log("PluginToolWrapper.UmengEventEnd(" + eventId + ")");
        }

        public void EventStream_Level_played(int mode, string key)
        {
            Debug.Log("PluginToolWrapper.EventStream_Level_played(" + mode + ", " + key + ")");
        }

        public void EventStream_Level_played(int mode, int step, int score, int extra, string key)
        {
            Debug.Log("PluginToolWrapper.EventStream_Level_played(" + mode + ", " + step + ", " + score + ", " + extra + ", " + key + ")");
        }

        public void EventStream_Level_started(int mode, string key)
        {
            Debug.Log("PluginToolWrapper.EventStream_Level_started(" + mode + ", " + key + ")");
        }

        public void EventStream_ButtonClicked(string key, string extra)
        {
            Debug.Log("PluginToolWrapper.EventStream_ButtonClicked(" + key + ", " + extra + ")");
        }

        public void LogBehaviour(int code, string data)
        {
            Debug.Log("PluginToolWrapper.LogBehaviour(" + code + ", " + data + ")");
        }

        /// <summary>
        /// No rewarded video is ever ready.
        /// </summary>
        public bool IsIncentInterstitialReady()
        {
            Debug.Log("PluginToolWrapper.IsIncentInterstitialReady() = false");
            return false;
        }

        public void ShowRewardedInterstitial()
        {
            Debug.Log("PluginToolWrapper.ShowRewardedInterstitial()");
        }

        public void ShowSharePlatformList(bool flag = false)
        {
            Debug.Log("PluginToolWrapper.ShowSharePlatformList(" + flag + ")");
        }

        public void ShowFaceBookInvite()
        {
            Debug.Log("PluginToolWrapper.ShowFaceBookInvite()");
        }

        public void AppraiseFaceBook()
        {
            Debug.Log("PluginToolWrapper.AppraiseFaceBook()");
        }

        public void AppraiseInStore()
        {
            Debug.Log("PluginToolWrapper.AppraiseInStore()");
        }

        public void ValvirelSDK_Login()
        {
            Debug.Log("PluginToolWrapper.ValvirelSDK_Login()");
        }

        private static string Join(Dictionary<string, string> param)
        {
            string text = "";
            if (param == null)
            {
                return text;
            }
            foreach (KeyValuePair<string, string> pair in param)
            {
                if (text.Length > 0)
                {
                    text += ", ";
                }
                text += pair.Key + "=" + pair.Value;
            }
            return text;
        }
    }
}
