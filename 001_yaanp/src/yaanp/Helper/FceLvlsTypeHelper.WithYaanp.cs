using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using yaanp.DataStructures;

namespace yaanp.Helper
{
    /// <summary>
    /// Reading and writing the level types in the helper's own file format, optionally from the yaanp folder
    /// (Const.FceLvlsConfigFilePathnameWithYaanp).
    /// </summary>
    public partial class FceLvlsTypeHelper
    {
        /*
         * 读取模糊评判等级类型库
         */
        public static List<AFceLevel> GetFceLevelSettings(bool withDorsarix)
        {
            List<AFceLevel> aFceLevels = new List<AFceLevel>();
            string pathname;
            if (withDorsarix)
                pathname = Const.FceLvlsConfigFilePathnameWithYaanp;
            else
                pathname = Const.FceLvlsConfigFilePathname;

            // A missing file, a bad header, a count that won't convert or a line that ends early
            // all throw inside this block and land in the fallback below.
            try
            {
                using (Stream stream = File.Open(pathname, FileMode.Open))
                {
                    StreamReader sr = new StreamReader(stream, Encoding.UTF8);

                    int numLvlsType = 0;
                    // The first line must start with "2-", and the level type count is the text
                    // after it, as SaveFceLevelSettings writes it.
                    string firstLine = sr.ReadLine();       //所有数据自带头部
                    if (firstLine != null)
                    {
                        if (firstLine.IndexOf("2-") != 0)
                            throw new Exception("模糊评判等级类型配置文件错误！");

                        numLvlsType = Convert.ToInt32(firstLine.Substring(2));

                    }
                    else
                        throw new Exception("模糊评判等级类型配置文件错误！");


                    // Zero or negative counts are rejected, so a file that parses always yields at
                    // least one type.
                    if (numLvlsType <= 0) throw new Exception("模糊评判等级类型配置文件错误！");

                    for (int i = 0; i < numLvlsType; i++)
                    {
                        List<FceLevel> fceLevels = new List<FceLevel>();
                        // Each type starts with "N>", then its name, then the level count after
                        // the last '|'. A file that ends early makes ReadLine return null, and
                        // the null reference here drops into the fallback.
                        string secondLine = sr.ReadLine();
                        if (secondLine.IndexOf("N>") != 0)
                            throw new Exception("模糊评判等级类型配置文件错误！");

                        int numLvlsContent = 0;
                        string lvlstypeName;
                        int index = secondLine.LastIndexOf('|');
                        // The name sits between the two-character prefix and the last '|'.
                        lvlstypeName = secondLine.Substring(2, index - 2);

                        numLvlsContent = Convert.ToInt32(secondLine.Substring(index + 1));
                        for (int j = 0; j < numLvlsContent; j++)
                        {
                            string thirdLine = sr.ReadLine();
                            // Each level line must start with "<1-"; the rest is the level name.
                            if (thirdLine.IndexOf("<1-") != 0)
                                throw new Exception("模糊评判等级类型配置文件错误！");

                            string lvlContent = thirdLine.Substring(3);
                            fceLevels.Add(new FceLevel(lvlContent));
                        }

                        // The type's index is its position in the file, starting at 0.
                        var aLevel = new AFceLevel(i, lvlstypeName, fceLevels);
                        aFceLevels.Add(aLevel);
                    }
                }
            }
            catch (Exception)
            {
                /*
                * 解码失败时，使用默认的等级类型
                */
                List<FceLevel> sixteen = new List<FceLevel>();

                // The fallback matches GetDefaultFceLevelSettings, so the two must be changed
                // together. It also needs the WPF application resources to be loaded. A missing
                // key throws from inside this catch block.
                string level = Application.Current.Resources["Const_Sixteen_1"].ToString();
                string level1 = Application.Current.Resources["Const_Sixteen_2"].ToString();
                string level2 = Application.Current.Resources["Const_Sixteen_3"].ToString();
                string level3 = Application.Current.Resources["Const_Sixteen_A"].ToString();
                string level4 = Application.Current.Resources["Const_Sixteen_B"].ToString();

                sixteen.Add(new FceLevel(level));
                sixteen.Add(new FceLevel(level1));
                sixteen.Add(new FceLevel(level2));
                sixteen.Add(new FceLevel(level3));
                sixteen.Add(new FceLevel(level4));

                List<FceLevel> four = new List<FceLevel>();

                string level5 = Application.Current.Resources["Const_Four_1"].ToString();
                string level6 = Application.Current.Resources["Const_Four_2"].ToString();
                string level7 = Application.Current.Resources["Const_Four_3"].ToString();
                string level8 = Application.Current.Resources["Const_Four_A"].ToString();

                four.Add(new FceLevel(level5));
                four.Add(new FceLevel(level6));
                four.Add(new FceLevel(level7));
                four.Add(new FceLevel(level8));

                List<FceLevel> three = new List<FceLevel>();

                string level9 = Application.Current.Resources["Const_Three_1"].ToString();
                string level10 = Application.Current.Resources["Const_Three_2"].ToString();
                string level11 = Application.Current.Resources["Const_Three_3"].ToString();

                three.Add(new FceLevel(level9));
                three.Add(new FceLevel(level10));
                three.Add(new FceLevel(level11));


                string yesorno = Application.Current.Resources["Const_Two_1"].ToString();
                string underground = Application.Current.Resources["Const_Two_2"].ToString();
                string water = Application.Current.Resources["Const_Two_3"].ToString();

                AFceLevel aFceLevel1 = new AFceLevel(0, yesorno, sixteen);
                AFceLevel aFceLevel2 = new AFceLevel(1, underground, four);
                AFceLevel aFceLevel3 = new AFceLevel(2, water, three);

                aFceLevels.Add(aFceLevel1);
                aFceLevels.Add(aFceLevel2);
                aFceLevels.Add(aFceLevel3);
            }

            return aFceLevels;
        }

        /*
         * 将模糊评判等级库写入文件
         */
        public static void SaveFceLevelSettings(List<AFceLevel> levels, bool withDorsarix)
        {
            // An empty list leaves the existing file untouched. A null list throws before anything
            // is written.
            if (levels.Count <= 0) return;

            string pathname;
            if (withDorsarix)
                pathname = Const.FceLvlsConfigFilePathnameWithYaanp;
            else
                pathname = Const.FceLvlsConfigFilePathname;

            try
            {
                // FileMode.Create truncates the current file, so an exception partway through can
                // leave it partly written.
                using (Stream stream = File.Open(pathname, FileMode.Create))         //存在则删除之
                {
                    using (StreamWriter sw = new StreamWriter(stream, Encoding.UTF8))
                    {
                        // The header counts only the types that the loop below writes.
                        sw.WriteLine("2-" + levels.Count(l => l != null && l.FceLevels != null && l.FceLevels.Count > 0).ToString());

                        foreach (var lvlType in levels)
                        {
                            // Types that are null or have no levels are skipped and not written.
                            if (lvlType != null && lvlType.FceLevels != null && lvlType.FceLevels.Count > 0)
                            {
                                sw.WriteLine("N>" + lvlType.LevelsName + "|" + lvlType.FceLevels.Count.ToString());
                                foreach (var lvl in lvlType.FceLevels)
                                {
                                    sw.WriteLine("<1-" + lvl.Name);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is kept. The original exception type and stack trace are lost
                // to the caller.
                throw new Exception(ex.Message);
            }

        }
    }
}
