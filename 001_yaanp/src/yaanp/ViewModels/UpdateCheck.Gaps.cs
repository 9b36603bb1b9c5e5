using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The names the update download (002 MainViewModel.29.Unique, .30.Unique) and the dorsarix update pieces
    /// (dorsarix MainViewModel.5) read, written from them.
    /// </summary>
    internal static class VersionHelper
    {
        public static string GetAppVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }

    /// <summary>
    /// The setup file's extension and the current interface language.
    /// </summary>
    internal static class Con_SysConfig
    {
        public const string SetupFileSuperName = ".exe";

        public static string LangType => Thread.CurrentThread.CurrentUICulture.Name;
    }

    /// <summary>
    /// The texts by language and key: the program's string resources of the language in use.
    /// </summary>
    internal static class Con_LangsConfig
    {
        public static LangTexts LangList { get; } = new LangTexts();

        internal sealed class LangTexts
        {
            public AppProxy.TextTable this[string langType] => AppProxy.CurrentApp.Text;
        }
    }

    /// <summary>
    /// The installed program's registry key and the updater's arguments: the same hidden strings the dorsarix copy of
    /// the download's end (dorsarix MainViewModel.5) reads.
    /// </summary>
    internal static class GlobalRes
    {
        public static string ProductRegistryInstallPath => Caa.Di(38298);
        public static string UpdaterParaPrefix => Caa.Di(38484);
        public static string UpdaterPara => Caa.Di(21376);
    }

    internal static class CommonMethods
    {
        /// <summary>
        /// The MD5 of the file, in lower-case hexadecimal.
        /// </summary>
        public static string CalcMd5(string filename)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(filename))
            {
                return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    /// <summary>
    /// The running application's texts by key (its string resources).
    /// </summary>
    internal sealed class AppProxy
    {
        public static AppProxy CurrentApp { get; } = new AppProxy();

        public TextTable Text { get; } = new TextTable();

        internal sealed class TextTable
        {
            public object this[string key] => CommonResources.GetResource(key);
        }
    }

    /// <summary>
    /// The keywords of the model check's context menu text (MainViewModel.46), looked up in the string resources.
    /// </summary>
    internal sealed class EXTENDWORD
    {
        private static readonly EXTENDWORD Instance = new EXTENDWORD();

        public static EXTENDWORD GetInstance()
        {
            return Instance;
        }

        public object GetMemberName(string key)
        {
            return AppProxy.CurrentApp.Text[key];
        }
    }
}
