// Replacement for Unity Remote Config (namespace Unity.RemoteConfig): a fetch completes on the next frame
// with the values of the JSON object that the host gives in ConfigManager.ServerJson, or fails when it
// gives none.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Unity.RemoteConfig
{
    public enum ConfigRequestStatus { None, Failed, Success, Pending }

    public struct ConfigResponse
    {
        public ConfigRequestStatus status;
    }

    public class RuntimeConfig
    {
        readonly JObject values;
        internal RuntimeConfig(JObject values) { this.values = values; }
        public bool HasKey(string key) => values.ContainsKey(key);
        public int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v.Value<int>() : defaultValue;
        public string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) ? v.Value<string>() : defaultValue;
    }

    public static class ConfigManager
    {
        /// <summary>Set by the host: the server's answer, or null for a failed fetch.</summary>
        public static string ServerJson;
        public static event Action<ConfigResponse> FetchCompleted;
        public static RuntimeConfig appConfig { get; private set; }

        static ConfigManager()
        {
            EngineHost.ResetHooks += () => { FetchCompleted = null; appConfig = null; ServerJson = null; };
        }

        public static void FetchConfigs<TUserAttributes, TAppAttributes>(TUserAttributes userAttributes, TAppAttributes appAttributes)
            where TUserAttributes : struct where TAppAttributes : struct
        {
            EngineHost.NextFrame(() =>
            {
                var response = new ConfigResponse { status = ConfigRequestStatus.Failed };
                if (ServerJson != null)
                {
                    appConfig = new RuntimeConfig(JObject.Parse(ServerJson));
                    response = new ConfigResponse { status = ConfigRequestStatus.Success };
                }
                FetchCompleted?.Invoke(response);
            });
        }
    }
}
