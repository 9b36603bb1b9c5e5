/*
 * Holds a fuzzy comprehensive evaluation model. The model has top-level weight vectors,
 * middle-layer weights, AHP matrix results, level values and level types, and the testees with
 * their examiner scores. Callers fill the model through the Add, Remove and Clear methods, then
 * call CalcFCE. CalcFCE normalizes the top-level weights in place and builds an evaluation matrix
 * for each testee from the examiners' boolean term selections. It combines that matrix with the
 * weights through the chosen fuzzy operator and reduces the result to one score using the level
 * values. The whole model round-trips through JSON with Newtonsoft, and Clone copies it element by
 * element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace FuzzyComprehensiveEvaluation.Model
{
	public partial class FCEModel
	{
		/// <summary>
		/// The count arguments only set the initial list capacities, so every list starts empty.
		/// The two JSON strings are stored exactly as given and are not parsed here.
		/// </summary>
		public FCEModel(int wvNum = 3, int middleLayNum = 3, int lvNum = 3, int testeeNum = 3, string weightsJson = null, string matricesJson = null)
		{
			this._weightVectors = new List<WeightVector>(wvNum);
			this._middleWeights = new List<MiddleWeight>(middleLayNum);
			this._levelValue = new List<LevelValue>(lvNum);
			this._matrices = new List<AhpMatrixResult>();
			this._levelTypes = new List<EvalLevelTypes>();
			this._testees = new List<Testee>(testeeNum);
			this._weightsAndMiddleWeightsJson = weightsJson;
			this._matricesJson = matricesJson;
		}

		public string WeightsAndMiddleWeightsJson
		{
			get
			{
				return this._weightsAndMiddleWeightsJson;
			}
			set
			{
				this._weightsAndMiddleWeightsJson = value;
			}
		}

		public string MatricesJson
		{
			get
			{
				return this._matricesJson;
			}
			set
			{
				this._matricesJson = value;
			}
		}

		public string ModelType
		{
			get
			{
				return this._modelType;
			}
			set
			{
				this._modelType = value;
			}
		}

		public string XlsTitle
		{
			get
			{
				return this._xls_title;
			}
			set
			{
                this._xls_title = value;
			}
		}

		public string ModelXml
		{
			get
			{
				return this._modelXml;
			}
			set
			{
                this._modelXml = value;
			}
		}

		public string GoalId
		{
			get
			{
				return this._goalId;
			}
			set
			{
				this._goalId = value;
			}
		}

		/// <summary>
		/// The getter builds a fresh array on each call, but the WeightVector objects in it are the
		/// model's own, so changing an element's Value changes the model. The setter copies the
		/// array into a new list.
		/// </summary>
		public WeightVector[] WeightVectors
		{
			get
			{
				return this._weightVectors.ToArray();
			}
			set
			{
				this._weightVectors = new List<WeightVector>(value);
			}
		}

		/// <summary>
		/// Searches by ID first and returns at the first match. Text is compared with name only
		/// when no ID matches or id is null. Only top-level weight vectors are searched, never
		/// middle layers. If nothing matches, nothing changes.
		/// </summary>
		public void SetWeightVector(string id, string name, double val)
		{
			if (id != null)
			{
				using (List<WeightVector>.Enumerator enumerator = this._weightVectors.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						WeightVector weightVector = enumerator.Current;
						if (weightVector.ID.Equals(id))
						{
							weightVector.Value = val;
							return;
						}
					}
				}
			}
			if (name != null)
			{
				using (List<WeightVector>.Enumerator enumerator = this._weightVectors.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						WeightVector weightVector2 = enumerator.Current;
						if (weightVector2.Text.Equals(name))
						{
							weightVector2.Value = val;
							return;
						}
					}
				}
				return;
			}
		}

		public AhpMatrixResult[] Matrices
		{
			get
			{
				return this._matrices.ToArray();
			}
			set
			{
				this._matrices = new List<AhpMatrixResult>(value);
			}
		}

		public MiddleWeight[] MiddleWeights
		{
			get
			{
				return this._middleWeights.ToArray();
			}
			set
			{
				this._middleWeights = new List<MiddleWeight>(value);
			}
		}

		public LevelValue[] LevelValues
		{
			get
			{
				return this._levelValue.ToArray();
			}
			set
			{
				this._levelValue = new List<LevelValue>(value);
			}
		}

		public Testee[] Testees
		{
			get
			{
				return this._testees.ToArray();
			}
			set
			{
				this._testees = new List<Testee>(value);
			}
		}

		public void AddWeightVector(string id, string text, double val)
		{
			WeightVector item = new WeightVector(id, text, val);
			this._weightVectors.Add(item);
		}

		/// <summary>
		/// List.RemoveAt throws ArgumentOutOfRangeException when the index is outside 0..Count-1.
		/// </summary>
		public void RemoveWeightVectorByIndex(int index)
		{
			this._weightVectors.RemoveAt(index);
		}

		/// <summary>
		/// Compares IDs with string equality and removes only the first matching entry.
		/// </summary>
		public void RemoveWeightVectorByID(string id)
		{
			for (int i = 0; i < this._weightVectors.Count; i++)
			{
				if (this._weightVectors[i].ID == id)
				{
					this._weightVectors.RemoveAt(i);
					break;
				}
			}
		}

		public void ClearWeightVector()
		{
			this._weightVectors.Clear();
		}

		/// <summary>
		/// The layNo value is handed to MiddleWeight, but the middle-layer methods below address
		/// layers by list position.
		/// </summary>
		public void AddMiddleLay(int layNo)
		{
			MiddleWeight item = new MiddleWeight(layNo);
			this._middleWeights.Add(item);
		}

		public void RemoveMiddleLayByIndex(int index)
		{
			this._middleWeights.RemoveAt(index);
		}

		public void ClearMiddleLay()
		{
			this._middleWeights.Clear();
		}

		/// <summary>
		/// Here layNo is the index into _middleWeights, not the number passed to AddMiddleLay. The
		/// two agree only when layers were added in order starting from 0.
		/// </summary>
		public void AddWeightVectorToMiddleLay(int layNo, string id, string text, double val)
		{
			this._middleWeights[layNo].AddWeightVector(id, text, val);
		}

		public void RemoveWeightVectorByIndexToMiddleLay(int layNo, int index)
		{
			this._middleWeights[layNo].RemoveWeightVectorByIndex(index);
		}

		public void RemoveWeightVectorByIDToMiddleLay(int layNo, string id)
		{
			this._middleWeights[layNo].RemoveWeightVectorByID(id);
		}

		public void ClearWeightVectorToMiddleLay(int layNo)
		{
			this._middleWeights[layNo].ClearWeightVector();
		}

		public void AddMatrix(AhpMatrixResult matrix)
		{
			this._matrices.Add(matrix);
		}

		public void RemoveMatrixByIndex(int index)
		{
			this._matrices.RemoveAt(index);
		}

		public void ClearMatrix()
		{
			this._matrices.Clear();
		}

		/// <summary>
		/// Unlike the other collection properties, this returns the live list, and the setter keeps
		/// the reference it is given, which may be null. Clone checks for null.
		/// </summary>
		public List<EvalLevelTypes> LevelTypes
		{
			get
			{
				return this._levelTypes;
			}
			set
			{
                this._levelTypes = value;
			}
		}

		public void AddLevelValue(int id, string text, double val)
		{
			LevelValue item = new LevelValue(id, text, val);
			this._levelValue.Add(item);
		}

		public void RemoveLevelValueByIndex(int index)
		{
			this._levelValue.RemoveAt(index);
		}

		/// <summary>
		/// Compares the string form of the integer ID with id, so ID 3 matches "3" but not "03".
		/// Only the first match is removed.
		/// </summary>
		public void RemoveLevelValueByID(string id)
		{
			for (int i = 0; i < this._levelValue.Count; i++)
			{
				int num = this._levelValue[i].ID;
				if (num.ToString().Equals(id))
				{
					this._levelValue.RemoveAt(i);
					break;
				}
			}
		}

		public void AddTestee(Testee testee)
		{
			this._testees.Add(testee);
		}

		public void RemoveTesteeByIndex(int index)
		{
			this._testees.RemoveAt(index);
		}

		public void RemoveTesteeByID(string id)
		{
			for (int i = 0; i < this._testees.Count; i++)
			{
				if (this._testees[i].ID.Equals(id))
				{
					this._testees.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// A null, empty or whitespace testeeID gives every testee its own new ExaminerScore.
		/// Otherwise only the first testee with that ID gets one, and an unknown ID changes
		/// nothing. Each score gets one placeholder entry per top-level weight vector, in list
		/// order. CalcScoreForTestee relies on that positional order to line scores up with
		/// weights.
		/// </summary>
		public void AddExaminerScore(string id, string name, string testeeID)
		{
			if (testeeID == null || testeeID.Trim().Length == 0)
			{
				using (List<Testee>.Enumerator enumerator = this._testees.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Testee testee = enumerator.Current;
						ExaminerScore value = new ExaminerScore(id, name, this._levelValue.Count, this._weightVectors.Count);
						foreach (WeightVector weightVector in this._weightVectors)
						{
							value.AddScore(weightVector.ID, -1, null, false, 0.0);
						}
						testee.AddExaminerScore(value);
					}
					return;
				}
			}
			foreach (Testee testee2 in this._testees)
			{
				if (testeeID.Equals(testee2.ID))
				{
					ExaminerScore value2 = new ExaminerScore(id, name, this._levelValue.Count, this._weightVectors.Count);
					foreach (WeightVector weightVector2 in this._weightVectors)
					{
						value2.AddScore(weightVector2.ID, -1, null, false, 0.0);
					}
					testee2.AddExaminerScore(value2);
					return;
				}
			}
		}

		/// <summary>
		/// Uses the same blank-testeeID rule as AddExaminerScore. A blank ID removes the examiner
		/// from every testee; otherwise it is removed from each testee whose ID matches, since the
		/// loop does not stop at the first match.
		/// </summary>
		public void RemoveExaminerScore(string id, string testeeID)
		{
			foreach (Testee testee in this._testees)
			{
				if (testeeID == null || testeeID.Trim().Length == 0)
				{
					testee.RemoveExaminerScoreByID(id);
				}
				else if (testeeID.Equals(testee.ID))
				{
					testee.RemoveExaminerScoreByID(id);
				}
			}
		}

		/// <summary>
		/// Renames every matching examiner entry across all testees.
		/// </summary>
		public void ModifyExaminerName(string id, string name)
		{
			foreach (Testee testee in this._testees)
			{
				foreach (ExaminerScore examinerScore in testee.ExaminerScores)
				{
					if (examinerScore.ID == id)
					{
						examinerScore.Name = name;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first testee whose ID equals id, or null when there is none.
		/// </summary>
		public Testee GetTesteeById(string id)
		{
			if (this._testees != null)
			{
				using (List<Testee>.Enumerator enumerator = this._testees.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Testee t = enumerator.Current;
						if (t.ID.Equals(id))
						{
							return t;
						}
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when there are no testees. The top-level weights are divided by their sum
		/// in place, so the stored weights change permanently: for example, 2, 3 and 5 (sum 10)
		/// become 0.2, 0.3 and 0.5. With a zero sum the division yields NaN or infinity.
		/// Middle-layer weights are not touched. Results follow testee order. A testee whose data
		/// fails the checks still appears, with score -1 and null vector and matrix.
		/// </summary>
		public List<FCEResult> CalcFCE(FceFuzzyIntegrationAlgoruthm alghrithmFuzzy)
		{
			if (this._testees.Count > 0)
			{
				double num = 0.0;
				foreach (WeightVector weightVector in this._weightVectors)
				{
					num += weightVector.Value;
				}
				foreach (WeightVector weightVector2 in this._weightVectors)
				{
					weightVector2.Value /= num;
				}
				List<FCEResult> list = new List<FCEResult>(this._testees.Count);
				FCEResult fceresult = null;
				for (int i = 0; i < this._testees.Count; i++)
				{
					double[] array;
					double[][] array2;
					double num2 = this.CalcScoreForTestee(this._testees[i], alghrithmFuzzy, out array, out array2);
					fceresult = new FCEResult(this._testees[i].ID, this._testees[i].Name, num2, array, array2);
					list.Add(fceresult);
				}
				return list;
			}
			return null;
		}

		/// <summary>
		/// Returns -1 with null outputs in these cases: there are no examiners, the first examiner
		/// has no scores, the score count differs from the number of top-level weight vectors, or
		/// any examiner's score count differs from the first. For example, 4 weight vectors with an
		/// examiner holding 3 scores gives -1.
		/// </summary>
		private double CalcScoreForTestee(Testee testee, FceFuzzyIntegrationAlgoruthm alghrithmFuzzy, out double[] evaluateVector, out double[][] evaluateMatrix)
		{
			if (testee.ExaminerScores != null && testee.ExaminerScores.Length != 0 && testee.ExaminerScores[0].Scores != null && testee.ExaminerScores[0].Scores.Length != 0)
			{
				int num = testee.ExaminerScores[0].Scores.Length;
				if (num != this._weightVectors.Count)
				{
					evaluateVector = null;
					evaluateMatrix = null;
					return -1.0;
				}
				ExaminerScore[] examinerScores = testee.ExaminerScores;
				int j = 0;
				while (j < examinerScores.Length)
				{
					if (examinerScores[j].Scores.Length != num)
					{
						evaluateVector = null;
						evaluateMatrix = null;
						return -1.0;
					}
					j++;
				}
				EvaMatrix evaMatrix = new EvaMatrix();
				Evaluation item = null;
				// For each criterion position, counts how many examiners marked at least one term.
				// These counts go to CalcEvaMatrix together with the collected evaluations.
				int[] evaluationCount = new int[testee.ExaminerScores[0].Scores.Length];
				for (int k = 0; k < evaluationCount.Length; k++)
				{
					evaluationCount[k] = 0;
				}
				// Each examiner becomes one Evaluation sized to the number of levels. Every
				// score's term array is appended in criterion order, including unmarked ones, so
				// positions stay aligned with the weight list.
				foreach (ExaminerScore examinerScore in testee.ExaminerScores)
				{
					item = new Evaluation(this._levelValue.Count);
					int num2 = 0;
					foreach (Score score in examinerScore.Scores)
					{
						if (!this.IsScoreEmpty(score))
						{
							evaluationCount[num2]++;
						}
						item.AddTerm(score.Term);
						num2++;
					}
					evaMatrix.AddEva(item);
				}
				double[][] array = evaMatrix.CalcEvaMatrix(evaluationCount);
				// Copies the normalized weights in list order, so index l matches criterion l of
				// the evaluation matrix.
				double[] array2 = new double[this._weightVectors.Count];
				for (int l = 0; l < this._weightVectors.Count; l++)
				{
					array2[l] = this._weightVectors[l].Value;
				}
				double[] array3 = null;
				// The enum value picks the fuzzy composition operator. Any value not listed falls
				// through to the weighted-mean operator.
				switch (alghrithmFuzzy)
				{
				case FceFuzzyIntegrationAlgoruthm.MaxMin:
					array3 = evaMatrix.CalcComprehensiveEvaVectorMaxMin(array, array2);
					break;
				case FceFuzzyIntegrationAlgoruthm.MaxWeightedMean:
					array3 = evaMatrix.CalcComprehensiveEvaVectorMaxWeightedMean(array, array2);
					break;
				case FceFuzzyIntegrationAlgoruthm.MinSum:
					array3 = evaMatrix.CalcComprehensiveEvaVectorMinSum(array, array2);
					break;
				case FceFuzzyIntegrationAlgoruthm.WeightedMean:
				default:
					array3 = evaMatrix.CalcComprehensiveEvaVectorWeightedMean(array, array2);
					break;
				}
				// The caller's evaluateVector is a separate copy of the composite vector, not the
				// array passed to CalcComprehensiveEva below.
				double[] array4 = new double[array3.Length];
				for (int num3 = 0; num3 < array4.Length; num3++)
				{
					array4[num3] = array3[num3];
				}
				// Level values, in list order, form the vector that CalcComprehensiveEva combines
				// with the composite vector into the final score.
				double[] array5 = new double[this._levelValue.Count];
				for (int num4 = 0; num4 < this._levelValue.Count; num4++)
				{
					array5[num4] = this._levelValue[num4].Value;
				}
				double result = evaMatrix.CalcComprehensiveEva(array5, array3);
				evaluateVector = array4;
				evaluateMatrix = array;
				return result;
			}
			evaluateVector = null;
			evaluateMatrix = null;
			return -1.0;
		}

		/// <summary>
		/// Returns true when no term flag is set, and also for a zero-length term array.
		/// </summary>
		private bool IsScoreEmpty(Score score)
		{
			bool[] term = score.Term;
			int i = 0;
			while (i < term.Length)
			{
				if (term[i])
				{
					return false;
				}
				i++;
			}
			return true;
		}

		/// <summary>
		/// Validates and builds the evaluation matrix the same way as CalcScoreForTestee, but uses
		/// no weights and returns null where that method returns -1. It multiplies the matrix by
		/// the level-value vector, one product per row. Row i is labeled with the ID and Text of
		/// the i-th top-level weight vector.
		/// </summary>
		public List<FCEResult> CalcAlternativeScoreForTestee(Testee testee)
		{
			if (testee.ExaminerScores != null && testee.ExaminerScores.Length != 0 && testee.ExaminerScores[0].Scores != null && testee.ExaminerScores[0].Scores.Length != 0)
			{
				int num = testee.ExaminerScores[0].Scores.Length;
				if (num != this._weightVectors.Count)
				{
					return null;
				}
				ExaminerScore[] examinerScores = testee.ExaminerScores;
				int j = 0;
				while (j < examinerScores.Length)
				{
					if (examinerScores[j].Scores.Length != num)
					{
						return null;
					}
					j++;
				}
				EvaMatrix evaMatrix = new EvaMatrix();
				Evaluation item = null;
				int[] array = new int[testee.ExaminerScores[0].Scores.Length];
				for (int k = 0; k < array.Length; k++)
				{
					array[k] = 0;
				}
				foreach (ExaminerScore examinerScore in testee.ExaminerScores)
				{
					item = new Evaluation(this._levelValue.Count);
					int num2 = 0;
					foreach (Score score in examinerScore.Scores)
					{
						if (!this.IsScoreEmpty(score))
						{
							array[num2]++;
						}
						item.AddTerm(score.Term);
						num2++;
					}
					evaMatrix.AddEva(item);
				}
				double[][] matrix = evaMatrix.CalcEvaMatrix(array);
				double[] vector = new double[this._levelValue.Count];
				for (int l = 0; l < this._levelValue.Count; l++)
				{
					vector[l] = this._levelValue[l].Value;
				}
				double[] array2 = this.MatrixMultiVector(matrix, vector);
				if (array2 == null)
				{
					return null;
				}
				List<FCEResult> list = new List<FCEResult>(array2.Length);
				for (int num3 = 0; num3 < array2.Length; num3++)
				{
					FCEResult item2 = new FCEResult(this._weightVectors[num3].ID, this._weightVectors[num3].Text, array2[num3], null, null);
					list.Add(item2);
				}
				return list;
			}
			return null;
		}

		/// <summary>
		/// Computes a plain matrix-vector product, row by row. It returns null if either input is
		/// null, the matrix has no rows, or the first row's width differs from the vector length;
		/// only the first row is checked. Example: [[0.2,0.8],[0.5,0.5]] times [90,60] gives
		/// [18+48, 45+30] = [66, 75].
		/// </summary>
		private double[] MatrixMultiVector(double[][] matrix, double[] vector)
		{
			if (matrix == null)
			{
				return null;
			}
			if (vector != null)
			{
				int num = matrix.Length;
				if (num > 0)
				{
					int num2 = matrix[0].Length;
					if (num2 != vector.Length)
					{
						return null;
					}
					double[] array = new double[num];
					for (int i = 0; i < num; i++)
					{
						double num3 = 0.0;
						for (int j = 0; j < num2; j++)
						{
							num3 += matrix[i][j] * vector[j];
						}
						array[i] = num3;
					}
					return array;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Finds the first matrix whose UpperId equals shapeID and returns a copy of its LowerIds.
		/// Returns null when no matrix matches; a null shapeID throws on the Equals call.
		/// </summary>
		public string[] GetLowerShapesByID(string shapeID)
		{
			foreach (AhpMatrixResult ahpMatrixResult in this._matrices)
			{
				if (shapeID.Equals(ahpMatrixResult.UpperId))
				{
					string[] array = new string[ahpMatrixResult.LowerIds.Length];
					for (int i = 0; i < ahpMatrixResult.LowerIds.Length; i++)
					{
						array[i] = ahpMatrixResult.LowerIds[i];
					}
					return array;
				}
			}
			return null;
		}

		/// <summary>
		/// Searches the top-level weight vectors first, then each middle layer in list order, and
		/// returns the first match. Returns -1 when the ID is found nowhere.
		/// </summary>
		public double GetItemWeightByID(string shapeID)
		{
			using (List<WeightVector>.Enumerator enumerator = this._weightVectors.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					WeightVector weightVector = enumerator.Current;
					if (weightVector.ID.Equals(shapeID))
					{
						return weightVector.Value;
					}
				}
			}
			using (List<MiddleWeight>.Enumerator enumerator2 = this._middleWeights.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					WeightVector[] weightVectors = enumerator2.Current.WeightVectors;
					for (int i = 0; i < weightVectors.Length; i++)
					{
						WeightVector weightVector2 = weightVectors[i];
						if (weightVector2.ID.Equals(shapeID))
						{
							return weightVector2.Value;
						}
					}
				}
			}
			return -1.0;
		}

		/// <summary>
		/// Uses the same search order as GetItemWeightByID and returns null when the ID is not
		/// found.
		/// </summary>
		public string GetItemTextByID(string shapeID)
		{
			using (List<WeightVector>.Enumerator enumerator = this._weightVectors.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					WeightVector weightVector = enumerator.Current;
					if (weightVector.ID.Equals(shapeID))
					{
						return weightVector.Text;
					}
				}
			}
			using (List<MiddleWeight>.Enumerator enumerator2 = this._middleWeights.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					WeightVector[] weightVectors = enumerator2.Current.WeightVectors;
					for (int i = 0; i < weightVectors.Length; i++)
					{
						WeightVector weightVector2 = weightVectors[i];
						if (weightVector2.ID.Equals(shapeID))
						{
							return weightVector2.Text;
						}
					}
				}
			}
            return null;
		}

		/// <summary>
		/// Returns the 1-based position of the level whose Text equals levelName within the first
		/// level type named levelTypeName. For example, the third level gives 3. A missing type and
		/// a missing level throw the same exception, whose message contains both names.
		/// </summary>
		public int GetLevelValByLevelNameFromLevelType(string levelName, string levelTypeName)
		{
			EvalLevelTypes evalLevelTypes = null;
			foreach (EvalLevelTypes evalLevelTypes2 in this._levelTypes)
			{
				if (evalLevelTypes2.Name.Equals(levelTypeName))
				{
					evalLevelTypes = evalLevelTypes2;
					break;
				}
			}
			if (evalLevelTypes != null)
			{
				for (int i = 0; i < evalLevelTypes.Levles.Count; i++)
				{
					if (evalLevelTypes.Levles[i].Text.Equals(levelName))
					{
						return i + 1;
					}
				}
				throw new Exception("不存在[" + levelTypeName + "]类型级别：[" + levelName + "]。");
			}
			throw new Exception("不存在[" + levelTypeName + "]类型级别：[" + levelName + "]。");
		}

		/// <summary>
		/// Serializes the model with default Newtonsoft settings. Collection properties are read
		/// through their getters, which return arrays built from the lists.
		/// </summary>
		public string GetJsonString()
		{
			return JsonConvert.SerializeObject(this);
		}

		/// <summary>
		/// Writes the same JSON as GetJsonString. File.CreateText replaces any existing file at
		/// that path.
		/// </summary>
		public void Write(string filepathname)
		{
			string value = JsonConvert.SerializeObject(this);
			StreamWriter streamWriter = File.CreateText(filepathname);
			streamWriter.Write(value);
			streamWriter.Close();
		}

		/// <summary>
		/// Reads the whole file and deserializes it as an FCEModel. The collection setters copy the
		/// incoming arrays into new lists.
		/// </summary>
		public static FCEModel Read(string filepathname)
		{
			StreamReader streamReader = new StreamReader(filepathname);
			string value = streamReader.ReadToEnd();
			streamReader.Close();
            var obj = JsonConvert.DeserializeObject(value, typeof(FCEModel));
            return  obj as FCEModel;
		}

		/// <summary>
		/// Builds an independent copy. Scalar strings and the two JSON strings are assigned
		/// directly. Each weight vector, middle layer, level value, level type, matrix and testee
		/// is copied through its own Clone. withObjective is passed only to Testee.Clone.
		/// </summary>
		public FCEModel Clone(bool withObjective = false)
		{
			// The current counts are used only as capacities; the collections are filled below.
			FCEModel fcemodel = new FCEModel(this.WeightVectors.Length, this.MiddleWeights.Length, this.LevelValues.Length, this._testees.Count, null, null);
			fcemodel.ModelType = this.ModelType;
			fcemodel.ModelXml = this.ModelXml;
			fcemodel.XlsTitle = this.XlsTitle;
			fcemodel.GoalId = this.GoalId;
			fcemodel.WeightsAndMiddleWeightsJson = this.WeightsAndMiddleWeightsJson;
			fcemodel.MatricesJson = this.MatricesJson;
			WeightVector[] array = new WeightVector[this.WeightVectors.Length];
			for (int i = 0; i < this.WeightVectors.Length; i++)
			{
                array[i] = (WeightVector)this.WeightVectors[i].Clone();
			}
			fcemodel.WeightVectors = array;
			MiddleWeight[] array2 = new MiddleWeight[this.MiddleWeights.Length];
			for (int j = 0; j < this.MiddleWeights.Length; j++)
			{
                array2[j] = (MiddleWeight)this.MiddleWeights[j].Clone();
			}
			fcemodel.MiddleWeights = array2;
			if (this._levelValue != null)
			{
				LevelValue[] array3 = new LevelValue[this.LevelValues.Length];
				for (int k = 0; k < this.LevelValues.Length; k++)
				{
					array3[k] = (LevelValue)this.LevelValues[k].Clone();
				}
				fcemodel.LevelValues = array3;
			}
			if (this._levelTypes != null)
			{
				fcemodel.LevelTypes = new List<EvalLevelTypes>(this._levelTypes.Count);
				foreach (EvalLevelTypes evalLevelTypes in this._levelTypes)
				{
					fcemodel.LevelTypes.Add(evalLevelTypes.Clone());
				}
			}
			if (this.Matrices != null)
			{
				AhpMatrixResult[] array4 = new AhpMatrixResult[this.Matrices.Length];
				for (int l = 0; l < this.Matrices.Length; l++)
				{
					array4[l] = (AhpMatrixResult)this.Matrices[l].Clone();
				}
				fcemodel.Matrices = array4;
			}
			Testee[] array5 = this.Testees;
			for (int m = 0; m < array5.Length; m++)
			{
				Testee item = array5[m];
				fcemodel.AddTestee((Testee)item.Clone(withObjective));
			}
			return fcemodel;
		}

		private string _modelType;

		private string _modelXml;

		private string _xls_title;

		private string _goalId;

		/// <summary>
		/// Top-level criteria. Their order fixes the score order in AddExaminerScore and the weight
		/// order in the FCE calculation.
		/// </summary>
		private List<WeightVector> _weightVectors;

		/// <summary>
		/// Middle layers are addressed by list index in the layer methods and searched after the
		/// top level in the lookups by ID.
		/// </summary>
		private List<MiddleWeight> _middleWeights;

		private List<AhpMatrixResult> _matrices;

		private string _weightsAndMiddleWeightsJson;

		private string _matricesJson;

		/// <summary>
		/// One numeric value per evaluation level. The count sizes each Evaluation and each new
		/// ExaminerScore.
		/// </summary>
		private List<LevelValue> _levelValue;

		private List<EvalLevelTypes> _levelTypes;

		/// <summary>
		/// Each testee carries its examiner scores; CalcFCE returns one result per entry, in this
		/// order.
		/// </summary>
		private List<Testee> _testees;
	}
}
