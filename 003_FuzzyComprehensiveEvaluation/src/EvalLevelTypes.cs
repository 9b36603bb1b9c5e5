/*
 * Holds a named grading scale as a list of LevelValue entries and round-trips it through JSON with
 * Newtonsoft. The constructor numbers the given level texts from 1. Clone builds a fresh object
 * and then swaps in cloned levels. Write and Read move the JSON through a file, while
 * GetJsonString and ReadFromString work on strings. Only the public properties Name and Levles are
 * serialized, so the levels appear in the JSON under the key "Levles".
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FuzzyComprehensiveEvaluation.Model;
using System.Runtime.CompilerServices;

namespace FuzzyComprehensiveEvaluation
{
    /// <summary>
    /// 评价等级标准
    /// </summary>
    public class EvalLevelTypes
    {
        private string _name;
        private List<LevelValue> _levels;

        /// <summary>
        /// 等级层模型类型名称
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _name = value; }
        }

        /// <summary>
        /// 等级层
        /// </summary>
        public List<LevelValue> Levles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _levels; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _levels = value; }
        }

        /// <summary>
        /// initialize
        /// </summary>
        /// <param name="name"></param>
        /// <param name="levels"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EvalLevelTypes(string name, string[] levels)
        {
            // A null array yields an empty list, so Levles is never null straight after
            // construction.
            if (levels!=null)
            {
                _levels = new List<LevelValue>(levels.Length);
                for (int i = 0; i < levels.Length; i++)
                {
                    // Numbers come from array position, so {"low","high"} gives 1 "low" and 2
                    // "high"; every level gets -1 as its third argument.
                    LevelValue item = new LevelValue(i + 1, levels[i], -1);
                    _levels.Add(item);
                }
            }
            else
            {
                _levels = new List<LevelValue>();
            }
            this.Name = name;
        }

        /// <summary>
        /// clone
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EvalLevelTypes Clone()
        {
            // The texts are gathered only so the constructor gets a non-null array of the same
            // length; the levels it builds are discarded below.
            var names = new string[_levels.Count];

            for (var i = 0; i < _levels.Count; i++)
                names[i] = _levels[i].Text;

            var returnValue = new EvalLevelTypes(this.Name, names);


            // The copy's levels are replaced by LevelValue.Clone results, so they keep each item's
            // own values rather than the constructor's fresh numbering and -1.
            var list = new List<LevelValue>();

            foreach (LevelValue item in this._levels)
            {
                list.Add(item.Clone());
            }

            returnValue.Levles = list;
            return returnValue;
        }

        /// <summary>
        /// Serialize current object to json string using newtonsoft json library
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetJsonString()
        {
            // Json.NET writes the public properties, not the private fields.
            string s = JsonConvert.SerializeObject(this);
            return s;
        }

        /// <summary>
        /// to json string and write to specified file
        /// </summary>
        /// <param name="filepathname"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Write(string filepathname)
        {
            string s = JsonConvert.SerializeObject(this);
            // File.CreateText creates the file or overwrites an existing one.
            var tw = File.CreateText(filepathname);
            tw.Write(s);
            tw.Close();
        }

        /// <summary>
        /// read from file
        /// </summary>
        /// <param name="filepathname"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EvalLevelTypes Read(string filepathname)
        {
            StreamReader sr = new StreamReader(filepathname);
            string content = sr.ReadToEnd();
            sr.Close();
            // With no parameterless constructor, Json.NET calls the public one, matching JSON keys
            // to parameter names; JSON "null" makes this return null.
            EvalLevelTypes value = JsonConvert.DeserializeObject(content, typeof(EvalLevelTypes)) as EvalLevelTypes;
            return value;
        }

        /// <summary>
        /// read from the json string
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EvalLevelTypes ReadFromString(string content)
        {
            var value = JsonConvert.DeserializeObject(content, typeof(EvalLevelTypes)) as EvalLevelTypes;
            return value;
        }
    }
}
