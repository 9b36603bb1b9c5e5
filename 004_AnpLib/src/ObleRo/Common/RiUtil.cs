/*
 * Exposes one process-wide, lazily loaded Ri table whose source file path must be set through
 * ConfigFile before RiList is first read. The first get with a path set builds the table from that
 * file and caches it, and the setter can replace or clear the cached table.
 */
using System;
namespace AnpLib.Common
{
    /// <summary>
    /// AIソフトAIS2で使用されているRIマップへの参照を用意
    /// 
    /// RI番号(1～100)名称は共通化されているので、その意味付けを共有する仕組みの
    /// 一つを提供する。
    /// 
    /// AIS2に依存性がないようにしている
    /// 
    /// </summary>
    public class RiUtil
    {
        /// <summary>
        /// 設定ファイル名("Ri.en.xml"とか)を格納するクラスprivateプロパティ
        /// </summary>
        private static string _configFile;
        /// <summary>
        /// Ri一覧を参照するクラスprivateプロパティ
        /// </summary>
        private static AnpLib.DataStructure.Ri _riList;
        /// <summary>
        /// 設定ファイル名("Ri.en.xml"とか)を格納するクラスprivateプロパティ
        /// へのpublicアクセサ
        /// </summary>
        public static string ConfigFile { get { return _configFile; } set { _configFile = value; } }
        /// <summary>
        /// Ri一覧を参照するクラスへのpublicアクセサ
        /// </summary>
        public static AnpLib.DataStructure.Ri RiList
        {
            get
            {
                // Loading is attempted only while nothing is cached and a path is known; with no
                // path, null is returned without touching any file.
                if ((_riList == null) && (_configFile != null))
                {
                    try
                    {
                        _riList = new AnpLib.DataStructure.Ri(_configFile);
                        _riList.LoadRis();
                        RiList = _riList;
                    }
                    catch (Exception)
                    {
                        // Any load or parse failure yields null, and since nothing is then cached,
                        // the next get tries the file again.
                        _riList = null;
                    }
                }
                return _riList;
            }
            set { _riList = value; }
        }
        public RiUtil()
        {
            //なにもしない。
        }
    }
}
