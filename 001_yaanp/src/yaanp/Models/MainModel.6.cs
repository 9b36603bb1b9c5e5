/*
 * Creates experts and looks up one expert's judgement matrix by its upper element, owner cluster
 * and, for node matrices, lower elements. AddExpert gives each new expert matrices from a Clone of
 * JudgementMatricesWithoutData, and returns null without adding anyone when that template is null.
 * GetMatrixByExpertAndMatrixId searches a single expert's matrices in a fixed order: control
 * matrices, then network cluster matrices, then network node matrices. The first match found in
 * that order is returned.
 */
using Telerik.Windows.Controls;
using AnpLib;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common.Anp;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using yaanp.Helper;
using yaanp.Views;
using AnpLib.Utilities;
using yaanp.Properties;
using Telerik.Windows.Controls.Diagrams;
using Telerik.Windows.Diagrams.Core;
using System.Resources;

namespace yaanp.Models {
	public partial class MainModel {

        /// <summary>
        /// The weight defaults to 0 and enabled to true, and both pass straight to the Expert
        /// constructor.
        /// </summary>
        public Expert AddExpert(string name, bool enabled = true, double weight = 0) {
            Expert expert;
            if (JudgementMatricesWithoutData != null) {
                expert = new Expert(name, enabled, weight);
                // The expert's Matrices come from Clone of the template, so all experts start with
                // the same matrix layout, and the template itself is not assigned.
                expert.Matrices = JudgementMatricesWithoutData.Clone();
                Experts.Add(expert);
               
            } else {
                // When no template exists, no expert is created or added to Experts, so callers
                // must check for null.
                return null;
            }            
            return expert;            
        }

        /// <summary>
        /// 通过专家Id和判断矩阵导出节点Id找到相应的判断矩阵
        /// </summary>
        /// <param name="expertId">专家Id</param>
        /// <param name="matrixId">判断矩阵的导出节点Id</param>
        public JudgementMatrix GetMatrixByExpertAndMatrixId(string expertId, string matrixId,String ownerId,List<String> lowerIds) {
			// Only the first expert whose Id equals expertId is searched. The break after the
			// three loops ends the search even when none of that expert's matrices matched.
			foreach (Expert expert in Experts) {
				if (expert.Id.Equals(expertId)) {
					foreach (JudgementMatrix matrix in expert.Matrices.ControlMatrices) {
						if (matrix.UpperElementId.Equals(matrixId)) {
                            //当对应的判断矩阵找到后，通过比较Owner查找是否匹配
                            Boolean ownerIsMatched=false;
                            // A null ownerId accepts any OwnerClusterId, so the first matrix with
                            // a matching UpperElementId wins. The same rule applies to cluster and
                            // node matrices.
                            if(ownerId == null) {
                                ownerIsMatched = true;
                            }else if (ownerId.Equals(matrix.OwnerClusterId)) {
                                ownerIsMatched = true;
                            }else {
                                ownerIsMatched = false;
                            }
                            if (ownerIsMatched) {
                                return matrix;
                            }							
						}
					}
					// Cluster matrices are matched only by UpperElementId and owner, exactly as
					// control matrices are; lowerIds is not consulted here.
					foreach(JudgementMatricesOfANetwork matricesOfANetwork in expert.Matrices.NetworkClusterMatrices) {
						foreach (JudgementMatrix matrix in matricesOfANetwork.Matrices) {
							if (matrix.UpperElementId.Equals(matrixId)) {
                                //当对应的判断矩阵找到后，通过比较Owner查找是否匹配
                                Boolean ownerIsMatched = false;
                                if (ownerId == null) {
                                    ownerIsMatched = true;
                                } else if (ownerId.Equals(matrix.OwnerClusterId)) {
                                    ownerIsMatched = true;
                                } else {
                                    ownerIsMatched = false;
                                }
                                if (ownerIsMatched) {
                                    return matrix;
                                }
                            }
						}
					}
					foreach (JudgementMatricesOfANetwork matricesOfANetwork in expert.Matrices.NetworkNodeMatrices) {
						foreach (JudgementMatrix matrix in matricesOfANetwork.Matrices) {
							if (matrix.UpperElementId.Equals(matrixId)) {
                                //当对应的判断矩阵找到后，通过比较Owner查找是否匹配
                                Boolean ownerIsMatched = false;
                                if (ownerId == null) {
                                    ownerIsMatched = true;
                                } else if (ownerId.Equals(matrix.OwnerClusterId)) {
                                    // Node matrices must also have the same lower elements, but
                                    // order is ignored. The check only compares counts and
                                    // membership. For example, lowerIds [b, a] matches [a, b], and
                                    // [a, a] also matches [a, b].
                                    if (lowerIds.Count == matrix.LowerElementsId.Count) {
                                        Boolean lowerIsMatched = true;
                                        foreach(String lowerId in lowerIds) {
                                            if (matrix.LowerElementsId.IndexOf(lowerId)<0) {
                                                lowerIsMatched = false;
                                                break;
                                            }
                                        }
                                        if (lowerIsMatched) {
                                            ownerIsMatched = true;
                                        } else {
                                            ownerIsMatched = false;
                                        }
                                    } else {
                                        ownerIsMatched = false;
                                    }
                                } else {
                                    ownerIsMatched = false;
                                }
                                if (ownerIsMatched) {
                                    return matrix;
                                }
                            }
						}
					}					
					break;
				}
			}
			// This is reached when no expert has expertId, or when that expert has no matrix
			// passing the checks.
			return null;
		}
	}
}
