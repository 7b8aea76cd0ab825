/*
 * Reads and writes string values in the Windows registry. GetMainKey maps hive names to root keys,
 * and the one-string overloads split a path into hive, subkey and value name with StringOper
 * before calling the longer overloads. Errors are swallowed: reads report them as "NONE" and
 * failed writes are dropped without notice.
 */
using System;
using Microsoft.Win32;

namespace Common
{
    public class OpertionRegedit
    {

        #region
        /// <summary>
        /// 读取注册表数值
        /// </summary>
        /// <param name="mainKey"></param>
        /// <param name="subKey"></param>
        /// <param name="keyName"></param>
        /// <returns></returns>
        public string GetRegistry(string mainKey, string subKey, string keyName)
        {
            // Returns "NONE" for any failure, such as a missing subkey, where OpenSubKey gives
            // null and the next call throws. Returns "none" when the subkey exists but the value
            // doesn't.
            string valueStr = "NONE";
            try
            {
                RegistryKey rootKey = GetMainKey(mainKey);

                RegistryKey childKey = rootKey.OpenSubKey(subKey);
                valueStr = childKey.GetValue(keyName, "none").ToString();
                childKey.Close();

                rootKey.Close();
            }
            catch (Exception ex)
            {
            }
            return valueStr;
        }


        /// <summary>
        /// 读取注册表的数据
        /// </summary>
        /// <param name="fullPathKey"></param>
        /// <returns></returns>
        public string GetRegistry(string fullPathKey)
        {
            // Splits fullPathKey at "\" into the hive name and the rest, then splits the rest at
            // "," into subkey path and value name.
            string mainKey = StringOper.GetLeftStr(fullPathKey, "\\");
            string subKey;
            string keyName;
            string remainStr = StringOper.GetRightStr(fullPathKey, "\\");
            subKey = StringOper.GetLeftStr(remainStr, ",");
            keyName = StringOper.GetRightStr(remainStr, ",");
            return GetRegistry(mainKey, subKey, keyName);


        }

        /// <summary>
        /// 设置注册表数值
        /// </summary>
        /// <param name="mainKey"></param>
        /// <param name="subKey"></param>
        /// <param name="keyName"></param>
        /// <param name="value"></param>
        public void SetRegistry(string mainKey, string subKey, string keyName, string value)
        {
            try
            {
                RegistryKey rootKey = GetMainKey(mainKey);
                // CreateSubKey opens the subkey for writing and creates it and any missing parents
                // if needed. The value is stored as a string, and failures such as missing rights
                // are ignored.
                RegistryKey childKey = rootKey.CreateSubKey(subKey);
                childKey.SetValue(keyName, value, RegistryValueKind.String);
                childKey.Close();
                rootKey.Close();
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 设置注册表的数据
        /// </summary>
        /// <param name="fullPathKey"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public void SetRegistry(string fullPathKey, string value)
        {
            string mainKey = StringOper.GetLeftStr(fullPathKey, "\\");
            string subKey;
            string keyName;
            string remainStr = StringOper.GetRightStr(fullPathKey, "\\");
            subKey = StringOper.GetLeftStr(remainStr, ",");
            keyName = StringOper.GetRightStr(remainStr, ",");
            SetRegistry(mainKey, subKey, keyName, value);

        }


        #endregion
        /// <summary>
        /// Any unlisted name, including "HKEY_LOCAL_MACHINE" itself and any misspelling, maps to
        /// LocalMachine, so a typo targets that hive.
        /// </summary>
        private RegistryKey GetMainKey(string mainKey)
        {
            RegistryKey registKey = null;
            switch (mainKey)
            {
                case "HKEY_CLASSES_ROOT": registKey = Registry.ClassesRoot; break;
                case "HKEY_CURRENT_USER": registKey = Registry.CurrentUser; break;
                case "HKEY_USERS": registKey = Registry.Users; break;
                case "HKEY_CURRENT_CONFIG": registKey = Registry.CurrentConfig; break;
                default: registKey = Registry.LocalMachine; break;
            }
            return registKey;
        }

    }
}
