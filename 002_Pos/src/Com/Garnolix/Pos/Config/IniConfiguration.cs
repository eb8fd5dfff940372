/*
 * Reads and writes typed settings in Windows INI files through the kernel32 profile-string API.
 * The static constructor fixes the main file as pos-config.ini in the application base directory
 * and reads a route suffix from its development section. Every later read or write appends that
 * suffix to the section name when it is not empty. GetConfigContent does the raw read into a fixed
 * buffer, ReadSectionConfig turns the text into the requested type, and the sub-application
 * helpers bind both to the main file and its sub-application section.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Com.Garnolix.Pos.Config
{
    public class IniConfiguration
    {
        [DllImport("kernel32")]
        public static extern long WritePrivateProfileString(string section, string key, string val, string filepath);

        [DllImport("kernel32")]
        public static extern int GetPrivateProfileString(string section, string key, string def,
            StringBuilder retval, int size, string filePath);

        private const string SUB_APPLICATION_SECTION = "sub-application"; // 子系统（本系统配置）

        /// <summary>
        /// Route suffix read once at type initialization; a non-empty value redirects every
        /// section, so 'sub-application' with suffix 'dev' becomes 'sub-application_dev'.
        /// </summary>
        private static readonly string ConfigSectionSuffix;

        private static string UserConfigPath
        {
            get
            {
                var username = "";
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigSectionSuffix + "_" + username + ".ini");
            }
        }

        private static readonly string AppConfigPath;

        static IniConfiguration()
        {
            AppConfigPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pos-config.ini");
            // AppConfigPath must be assigned first because the suffix is read from that file; a
            // missing file or key leaves the suffix empty, so sections keep their plain names.
            ConfigSectionSuffix = GetConfigContent(AppConfigPath, "development", "SectionRoute", "");
        }

        private const int MaxPath = 260;

        private static string GetConfigContent(string configFilePath, string sectionName, string keyName,
            string defaultVal = "", int length = 0)
        {
            // A length of zero or less falls back to 260 characters; the API cuts a longer value
            // to fit the buffer.
            var len = length <= 0 ? MaxPath : length;
            var sb = new StringBuilder(len);
            var i = GetPrivateProfileString(sectionName, keyName, string.Empty, sb, len, configFilePath);
            // The API default passed is empty, so both a missing key and a key with an empty value
            // return 0 characters and yield defaultVal instead.
            return i > 0 ? sb.ToString() : defaultVal;
        }

        public static T GetSubApplicationConfig<T>(string key, T defaultVal = default(T), int len = 0)
        {
            return ReadSectionConfig(AppConfigPath, key, SUB_APPLICATION_SECTION, defaultVal, len);
        }

        public static void WriteSubApplicationConfig<T>(string key, T val)
        {
            WriteSectionConfig(AppConfigPath, key, SUB_APPLICATION_SECTION, val);
        }

        /// <summary>
        /// 读取节配置
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="configFilePath"></param>
        /// <param name="key">获取节中的属性</param>
        /// <param name="section">节对于的名称</param>
        /// <param name="defaultVal">默认值</param>
        /// <returns></returns>
        public static T ReadSectionConfig<T>(string configFilePath, string key, string section,
            T defaultVal = default(T), int length = 0)
        {
            if (!string.IsNullOrEmpty(ConfigSectionSuffix))
            {
                section = $"{section}_{ConfigSectionSuffix}";
            }

            try
            {
                // The default goes in as text, so a missing key yields the default's string, which
                // is parsed back below; for a string T with a null default that text is empty, so
                // the result is an empty string rather than null.
                var str = GetConfigContent(configFilePath, section, key, defaultVal == null
                    ? string.Empty
                    : defaultVal.ToString(), length);
                // Booleans accept true/false in any letter case or an integer, where any nonzero
                // number counts as true: '1' gives true, '0' gives false, and anything else
                // returns defaultVal.
                if (typeof(T) == typeof(bool))
                {
                    if (bool.TryParse(str, out var b))
                    {
                        return (T) Convert.ChangeType(b, typeof(T));
                    }
                    else if (int.TryParse(str, out var i))
                    {
                        return (T) Convert.ChangeType(i != 0, typeof(T));
                    }
                    else
                    {
                        return defaultVal;
                    }
                }

                if (typeof(T).IsEnum)
                {
                    // Enum names match ignoring case; an unknown name throws and the catch below
                    // returns defaultVal.
                    return (T) Enum.Parse(typeof(T), str, true);
                }
                else
                {
                    return (T) Convert.ChangeType(str, typeof(T));
                }
            }
            catch
            {
                // Any failed parse or conversion, for example 'abc' read as an int, lands here and
                // returns the caller's default.
                return defaultVal;
            }
        }

        /// <summary>
        /// 写入节配置
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <param name="key"></param>
        /// <param name="section"></param>
        /// <param name="value"></param>
        public static void WriteSectionConfig<T>(string configFilePath, string key, string section, T value)
        {
            if (!string.IsNullOrEmpty(ConfigSectionSuffix))
            {
                section = $"{section}_{ConfigSectionSuffix}";
            }

            // A null value writes an empty string, which a later read treats as missing and
            // replaces with its default.
            WritePrivateProfileString(section, key, value == null ? string.Empty : value.ToString(), configFilePath);
        }
    }
}
