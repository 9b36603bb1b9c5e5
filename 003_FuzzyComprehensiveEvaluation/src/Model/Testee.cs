/*
 * Holds one person under review, with an ID, a name and a list of examiner scores, and moves that
 * record to and from JSON. The scores live in a private list. The ExaminerScores property hands
 * out an array copy and replaces the whole list when set, so editing the returned array never
 * reaches the object. The Add and Remove methods change the list in place. Clone builds a new
 * object from each non-null score's own Clone, while Write and Read carry the JSON text through a
 * file and ReadFromString through a string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace FuzzyComprehensiveEvaluation.Model
{
    /// <summary>
    /// 被评审人实体类
    /// </summary>
    public class Testee
    {
        /// <summary>
        /// 构造函数:需要被评审人的ID，被评审人的姓名以及评审专家数量，可以不传入评审专家数量
        /// </summary>
        public Testee(String id, String name, Int32 examinerNum = 3)
        {
            this.ID = id;
            // examinerNum only sets the list's starting capacity, so a new object always begins
            // with no scores.
            this._examinerScores = new List<ExaminerScore>(examinerNum);
            this.Name = name;
        }

        /// <summary>
        /// 被评审人ID
        /// </summary>
        public String ID { get; set; }

        /// <summary>
        /// 被评审人姓名
        /// </summary>
        public String Name { get; set; }


        /// <summary>
        /// 评审专家的评审得分
        /// </summary>
        private List<ExaminerScore> _examinerScores;

        /// <summary>
        /// 评审专家的评审得分集合
        /// </summary>
        public ExaminerScore[] ExaminerScores
        {
            get { return this._examinerScores.ToArray(); }
            set { this._examinerScores = new List<ExaminerScore>(value); }
        }

        /// <summary>
        /// 添加一个评审专家的评审得分
        /// </summary>
        public void AddExaminerScore(ExaminerScore es)
        {
            this._examinerScores.Add(es);
        }

        /// <summary>
        /// 根据索引位置删除评审专家的评审得分
        /// </summary>
        public void RemoveExaminerScoreByIndex(Int32 index)
        {
            this._examinerScores.RemoveAt(index);
        }

        /// <summary>
        /// 根据评审专家的ID删除评审专家的评审得分
        /// </summary>
        public void RemoveExaminerScoreByID(String id)
        {
            for(Int32 i = 0; i < this._examinerScores.Count; i++)
            {
                // Only the first score with a matching ID is removed, and later duplicates stay.
                // The break also stops the loop from going on over indices that RemoveAt has just
                // shifted.
                if (this._examinerScores[i].ID == id)
                {
                    this._examinerScores.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// 根据Testee对象克隆得到一个具备所有成员变量值的新的Testee对象
        /// </summary>
        /// <param name="withObjective">是否克隆ExaminerScore中的客观评分</param>
        public Testee Clone(bool withObjective = false)
        {
            // The capacity follows the current count, for example 4 for four scores, with 1 used
            // when there is no list.
            Testee _cloneObj = new Testee(this.ID, this.Name, this._examinerScores == null ? 1 : this._examinerScores.Count);
            if(this._examinerScores != null)
            {
                foreach(ExaminerScore _examinerScore in this._examinerScores)
                {
                    if (_examinerScore != null)
                        _cloneObj.AddExaminerScore(_examinerScore.Clone(withObjective));
                }
            }
            return _cloneObj;
        }

        /// <summary>
        /// 获取Testee实体的JSON序列化字符串
        /// </summary>
        public String GetJsonString()
        {
            // Json.NET writes public properties, so the scores go out as the ExaminerScores array.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// 写Testee对象的序列化字符串到指定的文件
        /// </summary>
        public void Write(String filepathname)
        {
            String _res = this.GetJsonString();
            // File.CreateText replaces any file that is already at this path.
            TextWriter _tw = File.CreateText(filepathname);
            _tw.Write(_res);
            _tw.Close();
        }

        /// <summary>
        /// 通过指定的包含被评审人实体对象序列化字符串的JSON文件，反序列化得到被评审人实体对象
        /// </summary>
        public static Testee Read(String filepathname)
        {
            StreamReader _strr = new StreamReader(filepathname);
            String _objectStr = _strr.ReadToEnd();
            _strr.Close();
            Object _obj = JsonConvert.DeserializeObject(_objectStr, typeof(Testee));
            // The as cast gives null when the JSON text does not produce a Testee, for example the
            // literal null.
            return _obj as Testee;
        }

        /// <summary>
        /// 通过指定的被评审人实体对象序列化字符串反序列化得到被评审人实体对象
        /// </summary>
        public static Testee ReadFromString(String content)
        {
            Object _obj = JsonConvert.DeserializeObject(content, typeof(Testee));
            return _obj as Testee;
        }
    }
}
