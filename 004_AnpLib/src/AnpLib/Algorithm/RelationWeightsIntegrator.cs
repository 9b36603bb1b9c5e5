/*
 * Turns per-element AHP results and network supermatrix weights into one weight per relation by
 * evaluating a shared formula, then expresses each weight as a share of its cluster's total. For
 * every relation, each formula variable is bound twice: its own name to the element's AHP value,
 * and a 'v'-renamed copy to the weight of the matching network item. That weight is zero when the
 * relation has no item in that network. FormulaHelper evaluates the formula with both bindings. A
 * missing AHP value, or a network item with no supermatrices, raises WeigthsIntegrateException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.Exceptions;
using AnpLib.FormulaRelated;

namespace AnpLib.Algorithm
{
    public class RelationWeightsIntegrator
    {

        [MethodImpl(MethodImplOptions.NoInlining)]

        public static List<RelationWeight> WeightsIntegrate(List<AhpResultItem> ahpResult, List<SuperMatricesOfNetwork> superMatricesOfNetworks,

                                           List<ElementRelation> relations, CtrlCriteriaIntegerFormula formula)

        {

            // Distinct cluster texts of all network relation items, in first-seen order; a
            // cluster's position here becomes its ClusterIndex and its slot in sumCluster.
            List<string> clusterNames = new List<string>();

            foreach (ElementRelation relation in relations)

            {

                foreach (RelationItemOfNetwork rt in relation.RelationItemsOfNetwork)

                {

                    if (clusterNames.IndexOf(rt.ClusterText) < 0)

                    {

                        clusterNames.Add(rt.ClusterText);

                    }

                }

            }


            List<RelationWeight> retListWeights = new List<RelationWeight>();
            foreach (ElementRelation relation in relations)

            {

                string _ = formula.FullFormula;

                List<NameValuePair> valuePairs = new List<NameValuePair>();

                List<NameValuePair> v_valuePairs = new List<NameValuePair>();

                foreach (VariableOfFormula var in formula.VariableNames)

                {

                    bool isFind = false;

                    double ahpValue = 0;

                    NameValuePair ahp_pair = null;

                    // The first AHP item with the variable's ElementId supplies the value; later
                    // duplicates are ignored.
                    foreach (AhpResultItem ai in ahpResult)
                    {

                        if (ai.ElementId.Equals(var.ElementId))

                        {

                            ahpValue = ai.Value;

                            isFind = true;

                            break;

                        }

                    }  

                    if (!isFind)

                    {

                        throw (new WeigthsIntegrateException("Not find match ElementId in ahpResult."));

                    }

                    ahp_pair = new NameValuePair(var.NameInFormula, ahpValue);

                    valuePairs.Add(ahp_pair);

                    RelationItemOfNetwork retRelation = null;

                    // The relation item is chosen by matching its NetworkId to the variable's
                    // ElementId, so the variable's element identifies a network.
                    foreach (RelationItemOfNetwork rt in relation.RelationItemsOfNetwork)

                    {

                        if (var.ElementId.Equals(rt.NetworkId))

                        {

                            retRelation = rt;

                            break;

                        }

                    }

                    double weight;
                    if (retRelation == null)        // Not found, Not Involved in network relation
                    {
                        weight = (double) 0;
                    }
                    else                    // Involved in network relation,  check supermatrix
                    {
                        SuperMatricesOfNetwork retSuper = null;
                        foreach (SuperMatricesOfNetwork ss in superMatricesOfNetworks)
                        {
                            if (ss.NetworkId.Equals(var.ElementId))
                            {
                                retSuper = ss;
                                break;
                            }
                        }
                        // An element that has a relation item but no entry in
                        // superMatricesOfNetworks cannot be weighted, so this case is an error
                        // rather than a zero weight.
                        if (retSuper == null)
                        {
                            throw (new WeigthsIntegrateException("Not find match ElementId in superMatricesOfNetworks, But Element" +
                                                     "related to network."));
                        }
                        else
                        {
                            weight = retSuper.GetWeightByElementId(retRelation.ItemId);
                        }
                    }

                    // Every 'W' in the variable name becomes 'v', so W1 becomes v1 and the formula
                    // can refer to the AHP value and the network weight of the same element under
                    // paired names.
                    NameValuePair super_pair = new NameValuePair(var.NameInFormula.Replace('W', 'v'), weight);
                    v_valuePairs.Add(super_pair);
                }

                double retValueOfRelation = FormulaHelper.FormulaCalc(formula.FullFormula, valuePairs, v_valuePairs);
                RelationWeight retItemInsert = new RelationWeight(relation.Text, relation.NodeText, relation.ClusterText, retValueOfRelation);
                retListWeights.Add(retItemInsert);
            }


            // Each relation's ClusterText must be one of the collected names; otherwise IndexOf
            // returns -1 and the array accesses below throw.
            double[] sumCluster = new double[clusterNames.Count];

            for (int i = 0; i < clusterNames.Count; i++)
            {
                sumCluster[i] = 0.0;
            }

            foreach (RelationWeight rw in retListWeights)
            {
                int pos = clusterNames.IndexOf(rw.ClusterText);

                sumCluster[pos] += rw.Weight;

            }

            foreach (RelationWeight rw in retListWeights)

            {

                int pos = clusterNames.IndexOf(rw.ClusterText);

                rw.ClusterIndex = pos;

                // Within-cluster share: weights 1 and 3 in one cluster give 0.25 and 0.75, and a
                // cluster summing to about zero gives every member 0.
                if (Math.Abs(sumCluster[pos]) < 1e-100)
                {
                    rw.WeightOfCluster = (double) 0;
                }
                else
                {
                    rw.WeightOfCluster = rw.Weight / sumCluster[pos];
                }



            }


            return retListWeights;

        }

    }

}
