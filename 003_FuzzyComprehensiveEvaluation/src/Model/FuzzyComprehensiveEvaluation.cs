/*
 * Holds the data for a fuzzy comprehensive evaluation. ExaminerScore gathers one examiner's Score
 * items, all built with that examiner's level count, and moves them to and from JSON through
 * Newtonsoft.Json. FCEResult stores a computed result together with its evaluation vector and
 * matrix, and exposes them read-only. LevelValue links an evaluation level ID and its text to a
 * numeric score.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model
{
	public class ExaminerScore
	{
		private string _id;

		private string _name;

		private List<Score> _scores;

		/// <summary>
		/// Passed to the Score constructor each time AddScore runs, so it must be set before scores
		/// are added.
		/// </summary>
		private int _levelNumber = 0;

		/// <summary>
		/// 评委ID
		/// </summary>
		public string ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// 评委Name
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		/// <summary>
		/// 评价等级数量
		/// </summary>
		public int LevelNumber
		{
			get
			{
				return _levelNumber;
			}
			set
			{
				_levelNumber = value;
			}
		}

		/// <summary>
		/// The getter returns a new array each call, so changing that array leaves the stored list
		/// unchanged. The setter likewise copies the given array into a fresh list.
		/// </summary>
		public Score[] Scores
		{
			get
			{
				return (_scores as List<Score>).ToArray();
			}
			set
			{
				_scores = new List<Score>(value);
			}
		}

		public ExaminerScore(string id, string name, int lvNumber, int scoreNum = 6)
		{
			ID = id;
			Name = name;
			// scoreNum only sets the list's starting capacity and does not limit how many scores
			// can be added.
			_scores = new List<Score>(scoreNum);
			_levelNumber = lvNumber;
		}

		public void AddScore(string id, int val, string levelTypeName = null, bool isObjective = false, double oriObjectiveValue = 0.0)
		{
			Score score = new Score(id, val, _levelNumber, levelTypeName);
			score.IsObjective = isObjective;
			score.OriObjectiveValue = oriObjectiveValue;
			_scores.Add(score);
		}

		/// <summary>
		/// Throws if index is outside 0 to Count-1.
		/// </summary>
		public void RemoveScoreByIndex(int index)
		{
			_scores.RemoveAt(index);
		}

		/// <summary>
		/// Removes only the first score whose ID matches. Does nothing when no ID matches.
		/// </summary>
		public void RemoveScoreByID(string id)
		{
			for (int i = 0; i < _scores.Count; i++)
			{
				if (_scores[i].ID == id)
				{
					_scores.RemoveAt(i);
					break;
				}
			}
		}

		public void RemoveAllScore()
		{
			_scores.Clear();
		}

		/// <summary>
		/// With withObjective false, objective scores are skipped and the kept scores get the
		/// default OriObjectiveValue of 0.0. Example: four scores with one objective give a clone
		/// holding three.
		/// </summary>
		public ExaminerScore Clone(bool withObjective = false)
		{
			// Uses the current score count as the clone's capacity, or 1 when the list is null.
			ExaminerScore examinerScore = new ExaminerScore(this.ID, this.Name, this._levelNumber, (this._scores != null) ? this._scores.Count : 1);
			if (this._scores != null)
			{
				foreach (Score item in this._scores)
				{
					if (withObjective)
					{
						examinerScore.AddScore(item.ID, item.Value, item.LevelTypeName, item.IsObjective, item.OriObjectiveValue);
					}
					else if (!item.IsObjective)
					{
						examinerScore.AddScore(item.ID, item.Value, item.LevelTypeName, item.IsObjective);
					}
				}
				return examinerScore;
			}
			return examinerScore;
		}

		public string GetJsonString()
		{
			return JsonConvert.SerializeObject(this);
		}

		public void Write(string filepathname)
		{
			string value = JsonConvert.SerializeObject(this);
			// File.CreateText overwrites any existing file at the path.
			TextWriter textWriter = File.CreateText(filepathname);
			textWriter.Write(value);
			textWriter.Close();
		}

		public static ExaminerScore Read(string filepathname)
		{
			StreamReader streamReader = new StreamReader(filepathname);
			string value = streamReader.ReadToEnd();
			streamReader.Close();
			return JsonConvert.DeserializeObject(value, typeof(ExaminerScore)) as ExaminerScore;
		}

		public static ExaminerScore ReadFromString(string content)
		{
			return JsonConvert.DeserializeObject(content, typeof(ExaminerScore)) as ExaminerScore;
		}
	}
	public class FCEResult
	{
		private string id;

		private string name;

		private double result;

		private double[] _evaVector;

		private double[][] _evaMatrix;

		/// <summary>
		/// 标段 ID
		/// </summary>
		public string ID => id;

		/// <summary>
		/// 标段 Name
		/// </summary>
		public string Name => name;

		/// <summary>
		/// 模糊综合评判结果
		/// </summary>
		public double Result => result;

		public double[] EvaVector => _evaVector;

		public double[][] EvaMatrix => _evaMatrix;

		public FCEResult(string id, string name, double rst, double[] evaVector, double[][] evaMatrix)
		{
			this.id = id;
			this.name = name;
			result = rst;
			if (evaVector != null)
			{
				// The vector is copied element by element, so later edits to the caller's array do
				// not reach this result.
				_evaVector = new double[evaVector.Length];
				for (int i = 0; i < evaVector.Length; i++)
				{
					_evaVector[i] = evaVector[i];
				}
			}
			else
			{
				_evaVector = null;
			}
			if (evaMatrix != null)
			{
				// Array.Clone copies only the outer array, so the inner row arrays are still
				// shared with the caller.
				_evaMatrix = (double[][])evaMatrix.Clone();
			}
			else
			{
				_evaMatrix = null;
			}
		}
	}
	public class LevelValue
	{
		private int _id;

		private string _text;

		private double _value;

		/// <summary>
		/// 评价等级ID
		/// </summary>
		public int ID
		{
			get
			{
				return _id;
			}
			set
			{
				_id = value;
			}
		}

		/// <summary>
		/// 等级的描述性文字
		/// </summary>
		public string Text
		{
			get
			{
				return _text;
			}
			set
			{
				_text = value;
			}
		}

		/// <summary>
		/// 等级对应的分数
		/// </summary>
		public double Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}

		public LevelValue(int id, string text, double val)
		{
			ID = id;
			Text = text;
			Value = val;
		}

		/// <summary>
		/// Builds a new instance from the same ID, text and value.
		/// </summary>
		public LevelValue Clone()
		{
			return new LevelValue(ID, Text, Value);
		}
	}
}
