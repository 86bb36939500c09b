/*
 * Holds the updater's shared configuration as static fields: API endpoint URLs, folder and file
 * names, and absolute paths built from them. Static initializers run in textual order, so each
 * derived value must be declared after the fields it concatenates. Every field is computed once
 * when the type is first touched, so reassigning a base field later does not change values already
 * derived from it.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Uni_Boot_Updater {
    /// <summary>
    /// Used only through its static members; no instance state is declared.
    /// </summary>
    public struct GlobalVars {
        public static string apiVersion = "2";
        /// <summary>
        /// With apiVersion "2" this yields the base ".../api/v2", and the four endpoints below
        /// append their paths to it.
        /// </summary>
        public static string apiMainUrl = "https://launcher-api.example/api/v" + apiVersion;
        public static string apiAccountUrl = apiMainUrl + "/account";
        public static string apiAppPacketUrl = apiMainUrl + "/appPacket";
        public static string apiSteamConnectUrl = apiMainUrl + "/steamConnect/?login";
        public static string apiTelemetryUrl = apiMainUrl + "/telemetry";
        public static string[] apiGetResponse = new string[] { "CommonAppsAPIResponse", "response" };
        public static string[] apiGetReturn = new string[] { "CommonAppsAPIResponse", "return" };
        /// <summary>
        /// The language code and its XML document start null, and both dictionaries start empty,
        /// until code assigns them.
        /// </summary>
        public static string lang;
        public static XDocument langXml;
        public static Dictionary<string, string> langDictionary = new Dictionary<string, string>();
        public static List<object[]> allLangDictionaries = new List<object[]>();

        public static string dataFolder = "Data";
        public static string cacheFolder = "Cache";
        public static string logsFolder = "Logs";
        public static string serverFolder = "Server";
        public static string langFolder = "Lang";
        public static string installerFolder = "Installer";
        public static string textFilesFolder = "textFiles";
        public static string designFilesFolder = "designFiles";
        public static string optionalModpackFolder = "uni-launcher_optional";

        public static string settingsFile = "SettingsV2.xml";
        public static string maintenanceFile = "maintenance.txt";
        public static string accessFile = "access.xml";
        public static string gameFile = "game.xml";
        public static string newsJsonFile = "news.json";
        public static string nameServerFile = "nameServer.txt";
        public static string tfrPluginFile = "task_force_radio.ts3_plugin";
        public static string bisignFile = "updateBisign.txt";
        public static string keyFile = "module.key";
        public static string themeFile = "theme.xaml";
        public static string compressFileList = "compressionFileList.csv";
        public static string windowPlacementFile = "window.xml";
        public static string tweakerFile = "tweaker.xml";
        public static string tweakerListFile = "tweakerList.xml";

        /// <summary>
        /// This is the process working directory at type initialization, not necessarily the
        /// executable's folder.
        /// </summary>
        public static string path = Directory.GetCurrentDirectory();
        /// <summary>
        /// Cache, log and server paths are rooted here under the user's roaming application data,
        /// while langPath stays under the working directory.
        /// </summary>
        public static string dataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Launcher";
        public static string cachePath = GlobalVars.dataPath + @"\" + cacheFolder;
        /// <summary>
        /// For a working directory of C:\Apps\Updater this gives C:\Apps\Uni-Launcher Installer, a
        /// sibling folder.
        /// </summary>
        public static string installerPath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName + "\\Uni-Launcher Installer";
        public static string serverSelectorPath = Directory.GetParent(Directory.GetCurrentDirectory()).FullName + "\\Uni-Launcher Server Selector";
        public static string logPath = GlobalVars.dataPath + @"\" + dataFolder + @"\" + logsFolder;
        public static string serverPath = GlobalVars.dataPath + @"\" + dataFolder + @"\" + serverFolder;
        public static string langPath = GlobalVars.path + @"\" + dataFolder + @"\" + langFolder;
    }
}
