// Stand-in for the game engine: the platform, the language, the data folder and the screenshot.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

    public enum SystemLanguage
    {
        Arabic, Chinese, ChineseSimplified, ChineseTraditional, Dutch, English, French, German, Italian,
        Japanese, Korean, Portuguese, Russian, Spanish, Unknown,
    }

    public static class Application
    {
        // The game is built for Android (UNITY_ANDROID).
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;

        /// <summary>From LANG, read on each call: zh_CN and other Chinese → simplified, zh_TW/zh_HK → traditional, ja → Japanese.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = (Environment.GetEnvironmentVariable("LANG") ?? "").ToLowerInvariant().Replace('-', '_');
                if (lang.StartsWith("zh_tw") || lang.StartsWith("zh_hk") || lang.StartsWith("zh_mo") || lang.StartsWith("zh_hant"))
                    return SystemLanguage.ChineseTraditional;
                if (lang == "zh" || lang.StartsWith("zh_") || lang.StartsWith("zh."))
                    return SystemLanguage.ChineseSimplified;
                if (lang == "ja" || lang.StartsWith("ja_") || lang.StartsWith("ja."))
                    return SystemLanguage.Japanese;
                return SystemLanguage.English;
            }
        }

        /// <summary>PERSISTENT_DATA_PATH if set, else a folder under the user's local application data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                        Environment.SpecialFolderOption.Create), "portrait-shooter");
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }

        // A valid 1x1 white PNG: there is no renderer to capture.
        static readonly byte[] BlankPng =
        {
            0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A,
            0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52, 0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01,
            0x08, 0x02, 0x00, 0x00, 0x00, 0x90, 0x77, 0x53, 0xDE,
            0x00, 0x00, 0x00, 0x0C, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0xF8, 0xFF, 0xFF, 0x3F, 0x00, 0x05, 0xFE, 0x02, 0xFE, 0x0D, 0xEF, 0x46, 0xB8,
            0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44, 0xAE, 0x42, 0x60, 0x82,
        };

        /// <summary>Writes a blank placeholder image at persistentDataPath/filename.</summary>
        public static void CaptureScreenshot(string filename)
        {
            try
            {
                string path = Path.Combine(persistentDataPath, filename);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, BlankPng);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                Debug.LogError("Could not save the screenshot " + filename + ": " + e.Message);
            }
        }
    }
}
