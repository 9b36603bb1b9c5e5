/*
 * Bundles the results of one network calculation: sub-matrix info, cluster and node judgement
 * matrices, a weight matrix and three supermatrices (unweighted, weighted and final). It is a
 * passive container with no logic beyond get and set; the constructor stores every argument as
 * given, with no validation and no copying.
 */
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using AnpLib.JudgementMatrix.SuperMatrixRelated;
using System.Collections.Generic;

namespace yaanp.DataStructures
{
	public partial class CalcResultDataOfNetwork
	{
		/// <summary>
		/// The identifier this result set is keyed by; nothing here checks that it is unique or
		/// non-null.
		/// </summary>
		private string _networkId = null;

		private List< SubMatrixInfo> _subMatrixInfo = null;

		private List< JudgementMatrix4Calc> _clusterMatricesResult = null;

		private List< JudgementMatrix4Calc> _nodeMatricesResult = null;

		private WeightMatrix _weightMatrix = null;

		private SuperMatrix _unweightedSuperMatrix = null;

		private SuperMatrix _weightedSuperMatrix = null;

		private SuperMatrix _finalSuperMatrix = null;

		public string NetworkId
		{
			get
			{
				return this._networkId;
			}
			set
			{
				this._networkId = value;
			}
		}

		/// <summary>
		/// The property shares its name with the SubMatrixInfo type, which C# allows; the type is
		/// still resolved correctly in member signatures.
		/// </summary>
		public List< SubMatrixInfo> SubMatrixInfo
		{
			get
			{
				return this._subMatrixInfo;
			}
			set
			{
				this._subMatrixInfo = value;
			}
		}

		public List< JudgementMatrix4Calc> ClusterMatricesResult
		{
			get
			{
				return this._clusterMatricesResult;
			}
			set
			{
				this._clusterMatricesResult = value;
			}
		}

		public List< JudgementMatrix4Calc> NodeMatricesResult
		{
			get
			{
				return this._nodeMatricesResult;
			}
			set
			{
				this._nodeMatricesResult = value;
			}
		}

		/// <summary>
		/// The WeightMatrix property also shares its name with its type.
		/// </summary>
		public WeightMatrix WeightMatrix
		{
			get
			{
				return this._weightMatrix;
			}
			set
			{
				this._weightMatrix = value;
			}
		}

		public SuperMatrix UnweightedSuperMatrix
		{
			get
			{
				return this._unweightedSuperMatrix;
			}
			set
			{
				this._unweightedSuperMatrix = value;
			}
		}

		public SuperMatrix WeightedSuperMatrix
		{
			get
			{
				return this._weightedSuperMatrix;
			}
			set
			{
				this._weightedSuperMatrix = value;
			}
		}

		public SuperMatrix FinalSuperMatrix
		{
			get
			{
				return this._finalSuperMatrix;
			}
			set
			{
				this._finalSuperMatrix = value;
			}
		}

		/// <summary>
		/// Each argument is assigned through its property setter, so the caller and this object
		/// share the same list and matrix instances, and any argument may be null.
		/// </summary>
		public CalcResultDataOfNetwork(string networkId, List< SubMatrixInfo> subMatrixInfo, List< JudgementMatrix4Calc> clusterMatricesResult, List< JudgementMatrix4Calc> nodeMatricesResult, WeightMatrix weightMatrix, SuperMatrix unweightedSuperMatrix, SuperMatrix weightedSuperMatrix, SuperMatrix finalSuperMatrix)
		{
			this.NetworkId = networkId;
			this.SubMatrixInfo = subMatrixInfo;
			this.ClusterMatricesResult = clusterMatricesResult;
			this.NodeMatricesResult = nodeMatricesResult;
			this.WeightMatrix = weightMatrix;
			this.UnweightedSuperMatrix = unweightedSuperMatrix;
			this.WeightedSuperMatrix = weightedSuperMatrix;
			this.FinalSuperMatrix = finalSuperMatrix;
		}
	}
}
