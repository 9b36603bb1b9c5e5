/*
 * Loads, saves and builds grade sets for a line-based UTF-8 text file at
 * Const.FceLvlsConfigFilePathname. Each set is an AFceLevel holding a name and a list of FceLevel
 * grades. The file starts with a "levels:N" header, followed by N blocks. Each block is a
 * "name:X:K" line and then K "level:T" lines. SaveFceLevelSettings writes this format and
 * GetFceLevelSettings parses it back. When parsing throws, the reader appends the three built-in
 * sets from application resources, the same ones GetDefaultFceLevelSettings builds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using yaanp.DataStructures;

namespace yaanp.Helper
{
    public partial class FceLvlsTypeHelper
    {
        #region FceLevels setting

        /// <summary>
        /// Example: "levels:2", "name:Scale:2", "level:Bad", "level:Good", "name:Size:1",
        /// "level:Small" gives two sets, indexed 0 and 1. Every format error, a missing file, a bad
        /// number and a too-short file all land in the catch below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<AFceLevel> GetFceLevelSettings()
        {
            var Levels = new List<AFceLevel>();

            var FilePathname = Const.FceLvlsConfigFilePathname;
            try
            {
                // FileMode.Open throws when the file does not exist, so a first run goes straight
                // to the built-in sets.
                using (var fs = File.Open(FilePathname, FileMode.Open))
                {
                    var sr = new StreamReader(fs, Encoding.UTF8);
                    string str = sr.ReadLine();
                    Int32 c = 0;
                    if (str != null)
                    {
                        // The header must begin with "levels:" at position 0; a leading space or a
                        // different prefix counts as a failure.
                        if (str.IndexOf("levels:") != 0)
                        {
                            throw new Exception("Failed to read file Pathname: ");
                        }

                        int IndexOfTemp = str.LastIndexOf(':');
                        // The count is parsed from the text after the last colon, so "levels:3"
                        // gives 3. Non-numeric text makes Convert.ToInt32 throw, and the catch
                        // handles it.
                        c = Convert.ToInt32(str.Substring(IndexOfTemp + 1));
                    }
                    else
                    {
                        throw new Exception("Failed to read file Pathname: ");
                    }

                    // A header count of zero or less is treated like a bad file, which sends the
                    // method to the built-in sets.
                    if (c <= 0)
                    {
                        throw new Exception("Failed to read file Pathname: ");
                    }


                    for (int i = 0; i < c; i++)
                    {
                        var FceLevels = new List<FceLevel>();
                        // ReadLine returns null at the end of the stream, and the IndexOf call on
                        // it then throws. A file with fewer blocks than its header claims
                        // therefore also ends in the catch.
                        string s = sr.ReadLine();
                        if (s.IndexOf("name:") != 0)
                        {
                            throw new Exception("Failed to read file Pathname: ");
                        }

                        Int32 _levelsCount = 0;
                        string _name;
                        {
                            // The name is taken from after the "name:" prefix up to the last colon,
                            // and the count after that colon. For "name:Scale:5" the count is 5 and
                            // the name is "Scale".
                            int IndexOfTemp = s.LastIndexOf(':');
                            // Because the last colon separates the count, a name may itself
                            // contain colons: "name:A:B:2" gives the name "A:B" and the count 2.
                            _name = s.Substring(5, IndexOfTemp - 5);
                            _levelsCount = Convert.ToInt32(s.Substring(IndexOfTemp + 1));
                        }
                        // A count of zero reads no "level:" lines and produces a set with an empty
                        // grade list.
                        for (int j = 0; j < _levelsCount; j++)
                        {
                            string ss = sr.ReadLine();
                            if (ss.IndexOf("level:") != 0)
                            {
                                throw new Exception("Failed to read file Pathname: ");
                            }

                            // The grade text is everything after the "level:" prefix.
                            String name = ss.Substring(6);
                            FceLevels.Add(new FceLevel(name));

                        }
                        // The set's index is its block position in the file, not a value stored in
                        // it.
                        var le = new AFceLevel(i, _name, FceLevels);
                        Levels.Add(le);

                    }
                }
            }
            catch (Exception)
            {

                //Init data
                var levels1 = new List<FceLevel>();
                // Sets parsed before the failure stay in Levels, and these three are added after
                // them with indexes 0, 1 and 2. The grades come from resource keys: five for the
                // first set, four for the second and three for the third.
                var badly = Application.Current.Resources["Define_badly"].ToString();
                var weakly = Application.Current.Resources["Define_weakly"].ToString();
                var medium = Application.Current.Resources["Define_medium"].ToString();
                var good = Application.Current.Resources["Define_good"].ToString();
                var veryGood = Application.Current.Resources["Define_verygood"].ToString();

                levels1.Add(new FceLevel(badly));
                levels1.Add(new FceLevel(weakly));
                levels1.Add(new FceLevel(medium));
                levels1.Add(new FceLevel(good));
                levels1.Add(new FceLevel(veryGood));

                var levels2 = new List<FceLevel>();
                var less = Application.Current.Resources["Define_Less"].ToString();
                var equal = Application.Current.Resources["Define_Equal"].ToString();
                var more = Application.Current.Resources["Define_More"].ToString();
                var veryMore = Application.Current.Resources["Define_VeryMore"].ToString();
                levels2.Add(new FceLevel(less));
                levels2.Add(new FceLevel(equal));
                levels2.Add(new FceLevel(more));
                levels2.Add(new FceLevel(veryMore));

                var levels3 = new List<FceLevel>();
                var low = Application.Current.Resources["Define_Low"].ToString();
                var general = Application.Current.Resources["Define_General"].ToString();
                var high = Application.Current.Resources["Define_High"].ToString();
                levels3.Add(new FceLevel(low));
                levels3.Add(new FceLevel(general));
                levels3.Add(new FceLevel(high));

                var levelName0 = Application.Current.Resources["Define_LevelName0"].ToString();
                var levelName1 = Application.Current.Resources["Define_LevelName1"].ToString();
                var levelName2 = Application.Current.Resources["Define_LevelName2"].ToString();

                // These indexes match the sets' positions only when nothing was parsed before the
                // exception.
                var la1 = new AFceLevel(0, levelName0, levels1);
                var la2 = new AFceLevel(1, levelName1, levels2);
                var la3 = new AFceLevel(2, levelName2, levels3);
                Levels.Add(la1);
                Levels.Add(la2);
                Levels.Add(la3);

            }

            return Levels;
        }

        /// <summary>
        /// A null list throws at the Count check, outside the try. An empty list returns without
        /// creating or truncating the file. Otherwise FileMode.Create replaces any existing
        /// content.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SaveFceLevelSettings(List<AFceLevel> levels)
        {
            if (levels.Count <= 0)
                return;

            string FilePathname = Const.FceLvlsConfigFilePathname;
            try
            {
                using (var fs = File.Open(FilePathname, FileMode.Create))
                {
                    using (StreamWriter sr = new StreamWriter(fs, Encoding.UTF8))
                    {
                        // The header count leaves out sets that are skipped further down, null or
                        // empty. The reader then expects that many "name:" blocks.
                        int writtenCount = 0;
                        foreach (var fl in levels)
                        {
                            if (fl != null && fl.FceLevels != null && fl.FceLevels.Count > 0)
                                writtenCount++;
                        }
                        sr.WriteLine("levels:" + writtenCount.ToString());

                        foreach (var fl in levels)
                        {
                            if (fl != null)
                            {
                                if (fl.FceLevels != null && fl.FceLevels.Count > 0)
                                {
                                    // Set indexes are not written, so on reload they are
                                    // renumbered by position. If an empty set at position 1 is
                                    // skipped, the set after it comes back with index 1.
                                    sr.WriteLine("name:" + fl.LevelsName + ":" + fl.FceLevels.Count.ToString());
                                    foreach (var f in fl.FceLevels)
                                    {
                                        // Grade names are written after "level:" unchanged, and
                                        // the reader takes everything after that prefix back as
                                        // the name.
                                        sr.WriteLine("level:" + f.Name);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // The rethrown exception keeps only the message, so callers cannot tell an I/O
                // error from another failure by its type.
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// Builds a fresh list on each call, holding three sets: five grades from bad to very good,
        /// four from less to very much more, and three from low to high. All texts are looked up in
        /// Application.Current.Resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<AFceLevel> GetDefaultFceLevelSettings()
        {
            List<AFceLevel> Levels = new List<AFceLevel>();
            //Init data

            var FceLevels1 = new List<FceLevel>();
            var badly = Application.Current.Resources["Define_badly"].ToString();
            var weakly = Application.Current.Resources["Define_weakly"].ToString();
            var medium = Application.Current.Resources["Define_medium"].ToString();
            var good = Application.Current.Resources["Define_good"].ToString();
            var veryGood = Application.Current.Resources["Define_verygood"].ToString();

            FceLevels1.Add(new FceLevel(badly));
            FceLevels1.Add(new FceLevel(weakly));
            FceLevels1.Add(new FceLevel(medium));
            FceLevels1.Add(new FceLevel(good));
            FceLevels1.Add(new FceLevel(veryGood));

            var FceLevels2 = new List<FceLevel>();
            var less = Application.Current.Resources["Define_Less"].ToString();
            var equal = Application.Current.Resources["Define_Equal"].ToString();
            var more = Application.Current.Resources["Define_More"].ToString();
            var veryMore = Application.Current.Resources["Define_VeryMore"].ToString();
            FceLevels2.Add(new FceLevel(less));
            FceLevels2.Add(new FceLevel(equal));
            FceLevels2.Add(new FceLevel(more));
            FceLevels2.Add(new FceLevel(veryMore));


            var FceLevels3 = new List<FceLevel>();
            var low = Application.Current.Resources["Define_Low"].ToString();
            var general = Application.Current.Resources["Define_General"].ToString();
            var high = Application.Current.Resources["Define_High"].ToString();
            FceLevels3.Add(new FceLevel(low));
            FceLevels3.Add(new FceLevel(general));
            FceLevels3.Add(new FceLevel(high));

            // The local names are one ahead of the keys: LevelName1 holds Define_LevelName0, and
            // so on.
            var LevelName1 = Application.Current.Resources["Define_LevelName0"].ToString();
            var LevelName2 = Application.Current.Resources["Define_LevelName1"].ToString();
            var LevelName3 = Application.Current.Resources["Define_LevelName2"].ToString();

            AFceLevel la1 = new AFceLevel(0, LevelName1, FceLevels1);
            AFceLevel la2 = new AFceLevel(1, LevelName2, FceLevels2);
            AFceLevel la3 = new AFceLevel(2, LevelName3, FceLevels3);

            Levels.Add(la1);
            Levels.Add(la2);
            Levels.Add(la3);


            return Levels;
        }

        #endregion
    }
}
