using System;
using System.IO;
using System.Security.Cryptography;

namespace yaanp.ViewModels
{
    /// <summary>
    /// The installed program's registry key and the updater's arguments: the same hidden strings the download's end
    /// (dorsarix MainViewModel.5) reads.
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
