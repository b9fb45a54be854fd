// Stand-in for the sign-in SDK's account service (an outside SDK and its servers): not the real
// SDK. A small account table kept in PlayerPrefs: user id -> record (mobile, password, real name,
// ID number, trial start...), the guest account of this device, and the accounts used on it.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Fish
{
    public static class SdkAccounts
    {
        const string AccountsKey = "SDK_ACCOUNTS";
        const string NextIdKey = "SDK_NEXT_USER_ID";
        const string DeviceUsersKey = "SDK_DEVICE_USERS";
        const int FirstUserId = 10001;

        static JObject Table()
        {
            string text = PlayerPrefs.GetString(AccountsKey, "");
            return text == "" ? new JObject() : JObject.Parse(text);
        }

        static void Save(JObject table)
        {
            PlayerPrefs.SetString(AccountsKey, table.ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>The record of a user id, or null.</summary>
        public static JObject Get(int userId)
        {
            return Table()[userId.ToString()] as JObject;
        }

        /// <summary>The user id bound to a mobile number, or 0.</summary>
        public static int FindByMobile(string mobile)
        {
            foreach (var pair in Table())
                if ((string)pair.Value["mobile"] == mobile)
                    return int.Parse(pair.Key);
            return 0;
        }

        /// <summary>The user id whose record has this key/value (e.g. a channel's own uid), or 0.</summary>
        public static int FindBy(string key, string value)
        {
            foreach (var pair in Table())
                if ((string)pair.Value[key] == value)
                    return int.Parse(pair.Key);
            return 0;
        }

        /// <summary>Makes a new account of a login type and returns its user id.</summary>
        public static int Create(string type, string mobile, string password)
        {
            var table = Table();
            int userId = PlayerPrefs.GetInt(NextIdKey, FirstUserId);
            PlayerPrefs.SetInt(NextIdKey, userId + 1);
            table[userId.ToString()] = new JObject
            {
                ["type"] = type,
                ["mobile"] = mobile ?? "",
                ["pwd"] = password ?? "",
                ["name"] = "",
                ["idCard"] = "",
                ["created"] = Now(),
            };
            Save(table);
            return userId;
        }

        /// <summary>Sets fields of an existing record.</summary>
        public static void Update(int userId, Action<JObject> change)
        {
            var table = Table();
            if (table[userId.ToString()] is JObject record)
            {
                change(record);
                Save(table);
            }
        }

        /// <summary>Puts a user first in this device's account list.</summary>
        public static void Remember(int userId)
        {
            var ids = DeviceUsers();
            ids.Remove(userId);
            ids.Insert(0, userId);
            PlayerPrefs.SetString(DeviceUsersKey, new JArray(ids).ToString(Newtonsoft.Json.Formatting.None));
        }

        /// <summary>The accounts used on this device, most recent first.</summary>
        public static List<int> DeviceUsers()
        {
            string text = PlayerPrefs.GetString(DeviceUsersKey, "");
            return text == "" ? new List<int>() : JArray.Parse(text).ToObject<List<int>>();
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
