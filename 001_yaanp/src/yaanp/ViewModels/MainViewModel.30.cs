/*
 * Turns the model's judgement matrices into one survey question per pairwise comparison and
 * exposes a bindable survey text property. GetPairwiseInfomations collects control matrices, then
 * the network cluster and node matrices for non-PP models, and sorts each group with
 * MatrixInfo4Survey's own ordering. It then expands every stored relative value into a labelled
 * PairwiseInformation. Labels are read through AnpModelData.GetElementById, and a lookup that
 * throws is caught and its id reported instead. GetNetworkNumber supplies the count that decides
 * whether labels carry a network prefix.
 */
using System;
using System.Collections.Generic;
using AnpLib.Common;
using AnpLib.DataStructure;
using AnpLib.JudgementMatrix;
using Caliburn.Micro;
using Common;
using Common.WjxSurvey;
using Microsoft.Win32;
using Newtonsoft.Json;
using Telerik.Windows.Controls;
using yaanp.Helper;
using yaanp.Models;
using yaanp.Views;

#nullable disable
namespace yaanp.ViewModels
{
  public partial class MainViewModel : Screen
  {
    public string WjxSurveyText
    {
      get => this._wjxSurveyText;
      set
      {
        this._wjxSurveyText = value;
        // The notification runs after the field is stored, so bound views read the new value. It
        // is raised on every set, even when the value is unchanged.
        this.NotifyOfPropertyChange(() => this.WjxSurveyText);
      }
    }

    /// <summary>
    /// Counts only networks that are non-null and have at least one cluster. For example, three
    /// networks where one has null Clusters and one has an empty list give 1.
    /// </summary>
    private int GetNetworkNumber()
    {
      int num = 0;
      foreach (AnpNetwork network in this._model.AnpModelData.Networks)
      {
        if (network != null && network.Clusters != null && network.Clusters.Count > 0)
          ++num;
      }
      return num;
    }

    /// <summary>
    /// Questions come out in group order: control, then cluster, then node. Inside each group they
    /// follow the sorted matrix order. The out list gets an id once per failed lookup, so the same
    /// id can appear many times.
    /// </summary>
    private List<PairwiseInformation> GetPairwiseInfomations(
      int networkNumber,
      out List<string> elementIdsOfFetchNameFailed)
    {
      List<string> failedElementIds = new List<string>();
      List<PairwiseInformation> pairwiseInformations = new List<PairwiseInformation>();
      List<MatrixInfo4Survey> controlInfos = new List<MatrixInfo4Survey>();
      foreach (JudgementMatrix controlMatrice in this._model.JudgementMatricesData.ControlMatrices)
      {
        try
        {
          // A matrix with fewer than two lower elements has no pair to ask about and is skipped.
          // Any exception in this block, such as a failed sort-index lookup, drops the matrix
          // silently.
          if (controlMatrice.LowerElementsId.Count > 1)
          {
            int sortIndex;
            // The "0000-objective" upper id gets sort index 0 directly instead of being looked up
            // as an element.
            if (controlMatrice.UpperElementId.Equals("0000-objective"))
              sortIndex = 0;
            else
              sortIndex = this._model.AnpModelData.GetElementById(controlMatrice.UpperElementId).SortIndex;
            // Control entries carry null for both the cluster id and the network id.
            MatrixInfo4Survey info = new MatrixInfo4Survey(controlMatrice.UpperElementId, sortIndex, (string) null, controlMatrice.OwnerClusterId, controlMatrice.LowerElementsId, controlMatrice.Uuid, controlMatrice.RelativeValues, (string) null);
            controlInfos.Add(info);
          }
        }
        catch (Exception ex)
        {
        }
      }
      // Sorting here fixes the question order independently of how the matrices are stored.
      controlInfos.Sort();
      List<MatrixInfo4Survey> clusterInfos = new List<MatrixInfo4Survey>();
      List<MatrixInfo4Survey> nodeInfos = new List<MatrixInfo4Survey>();
      // For PP models both lists stay empty, so only control-matrix questions are produced.
      if (this._model.ModelType != ProjectType.PP)
      {
        foreach (JudgementMatricesOfANetwork networkClusterMatrice in this._model.JudgementMatricesData.NetworkClusterMatrices)
        {
          foreach (JudgementMatrix matrice in networkClusterMatrice.Matrices)
          {
            try
            {
              if (matrice.LowerElementsId.Count > 1)
              {
                int sortIndex = this._model.AnpModelData.GetElementById(matrice.UpperElementId).SortIndex;
                MatrixInfo4Survey info = new MatrixInfo4Survey(matrice.UpperElementId, sortIndex, (string) null, matrice.OwnerClusterId, matrice.LowerElementsId, matrice.Uuid, matrice.RelativeValues, matrice.NetworkId);
                clusterInfos.Add(info);
              }
            }
            catch (Exception ex)
            {
            }
          }
        }
        clusterInfos.Sort();
        foreach (JudgementMatricesOfANetwork networkNodeMatrice in this._model.JudgementMatricesData.NetworkNodeMatrices)
        {
          foreach (JudgementMatrix matrice in networkNodeMatrice.Matrices)
          {
            try
            {
              if (matrice.LowerElementsId.Count > 1)
              {
                int sortIndex = this._model.AnpModelData.GetElementById(matrice.UpperElementId).SortIndex;
                // Only node entries record the upper element's cluster, which is later used in the
                // label.
                string clusterIdOfElement = this.GetClusterIdOfElement(matrice.UpperElementId);
                MatrixInfo4Survey info = new MatrixInfo4Survey(matrice.UpperElementId, sortIndex, clusterIdOfElement, matrice.OwnerClusterId, matrice.LowerElementsId, matrice.Uuid, matrice.RelativeValues, matrice.NetworkId);
                nodeInfos.Add(info);
              }
            }
            catch (Exception ex)
            {
            }
          }
        }
        nodeInfos.Sort();
      }
      foreach (MatrixInfo4Survey controlInfo in controlInfos)
      {
        if (controlInfo != null)
        {
          // A failed name lookup becomes an empty label rather than an exception, so the question
          // is still emitted.
          string upperText = (string) null;
          try
          {
            upperText = this._model.AnpModelData.GetElementById(controlInfo.UpperId).MainText;
          }
          catch (Exception ex)
          {
            upperText = "";
            failedElementIds.Add(controlInfo.UpperId);
          }
          foreach (RelativeValue relativeValue in controlInfo.RelativeValues)
          {
            string element1Text = (string) null;
            string element2Text = (string) null;
            try
            {
              element1Text = this._model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
            }
            catch (Exception ex)
            {
              element1Text = "";
              failedElementIds.Add(relativeValue.Element1Id);
            }
            try
            {
              element2Text = this._model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;
            }
            catch (Exception ex)
            {
              element2Text = "";
              failedElementIds.Add(relativeValue.Element2Id);
            }
            // CRLF line breaks are replaced by Consts.EnterNewLineChars. After the first pair
            // upperText no longer contains CRLF, so later iterations skip the replace.
            if (upperText.Contains("\r\n"))
              upperText = upperText.Replace("\r\n", Consts.EnterNewLineChars);
            if (element1Text.Contains("\r\n"))
              element1Text = element1Text.Replace("\r\n", Consts.EnterNewLineChars);
            if (element2Text.Contains("\r\n"))
              element2Text = element2Text.Replace("\r\n", Consts.EnterNewLineChars);
            // Each relative value becomes one percentage_number question keyed by the matrix Uuid.
            // A matrix with three pairs therefore yields three questions sharing one Uuid.
            PairwiseInformation pairwiseInformation = new PairwiseInformation(QuestionType.percentage_number, controlInfo.Uuid, upperText, element1Text, element2Text);
            pairwiseInformations.Add(pairwiseInformation);
          }
        }
      }
      foreach (MatrixInfo4Survey clusterInfo in clusterInfos)
      {
        if (clusterInfo != null)
        {
          string networkText = (string) null;
          try
          {
            networkText = this._model.AnpModelData.GetElementById(clusterInfo.NetworkId).MainText;
          }
          catch (Exception ex)
          {
            networkText = "";
            // A missing network name is reported only when there are several networks, because the
            // name appears in labels only then.
            if (networkNumber > 1)
              failedElementIds.Add(clusterInfo.NetworkId);
          }
          string upperText = (string) null;
          try
          {
            upperText = this._model.AnpModelData.GetElementById(clusterInfo.UpperId).MainText;
          }
          catch (Exception ex)
          {
            upperText = "";
            failedElementIds.Add(clusterInfo.UpperId);
          }
          // With more than one network, the network name prefixes the label: network "N1" and
          // upper "Price" give "N1--Price".
          if (networkNumber > 1)
            upperText = networkText + "--" + upperText;
          foreach (RelativeValue relativeValue in clusterInfo.RelativeValues)
          {
            string element1Text = (string) null;
            string element2Text = (string) null;
            try
            {
              element1Text = this._model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
            }
            catch (Exception ex)
            {
              element1Text = "";
              failedElementIds.Add(relativeValue.Element1Id);
            }
            try
            {
              element2Text = this._model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;
            }
            catch (Exception ex)
            {
              element2Text = "";
              failedElementIds.Add(relativeValue.Element2Id);
            }
            if (networkNumber > 1)
            {
              // Compared elements get the same network prefix. This applies even after a failed
              // lookup, so "" becomes "N1--".
              element1Text = networkText + "--" + element1Text;
              element2Text = networkText + "--" + element2Text;
            }
            if (upperText.Contains("\r\n"))
              upperText = upperText.Replace("\r\n", Consts.EnterNewLineChars);
            if (element1Text.Contains("\r\n"))
              element1Text = element1Text.Replace("\r\n", Consts.EnterNewLineChars);
            if (element2Text.Contains("\r\n"))
              element2Text = element2Text.Replace("\r\n", Consts.EnterNewLineChars);
            PairwiseInformation pairwiseInformation = new PairwiseInformation(QuestionType.percentage_number, clusterInfo.Uuid, upperText, element1Text, element2Text);
            pairwiseInformations.Add(pairwiseInformation);
          }
        }
      }
      foreach (MatrixInfo4Survey nodeInfo in nodeInfos)
      {
        if (nodeInfo != null)
        {
          string networkText = (string) null;
          try
          {
            networkText = this._model.AnpModelData.GetElementById(nodeInfo.NetworkId).MainText;
          }
          catch (Exception ex)
          {
            networkText = "";
            if (networkNumber > 1)
              failedElementIds.Add(nodeInfo.NetworkId);
          }
          // The cluster id comes from the upper element, the same value stored in the entry at
          // construction.
          string clusterIdOfElement = this.GetClusterIdOfElement(nodeInfo.UpperId);
          string clusterText = (string) null;
          try
          {
            clusterText = this._model.AnpModelData.GetElementById(clusterIdOfElement).MainText;
          }
          catch (Exception ex)
          {
            // Unlike the other lookups, a failure here leaves null instead of an empty string. The
            // label then omits the cluster part rather than showing an empty segment.
            clusterText = (string) null;
            failedElementIds.Add(clusterIdOfElement);
          }
          string upperText = (string) null;
          string upperElementText;
          try
          {
            upperElementText = this._model.AnpModelData.GetElementById(nodeInfo.UpperId).MainText;
          }
          catch (Exception ex)
          {
            upperElementText = "";
            failedElementIds.Add(nodeInfo.UpperId);
          }
          // Label parts are joined with "--". With two networks, network "N1", cluster "C" and
          // element "E" give "N1--C--E". With one network and no cluster name the label is just
          // "E".
          if (networkNumber > 1)
          {
            if (clusterText != null)
              upperText = networkText + "--" + clusterText + "--" + upperElementText;
            else
              upperText = networkText + "--" + upperElementText;
          }
          else if (clusterText != null)
            upperText = clusterText + "--" + upperElementText;
          else
            upperText = upperElementText;
          string ownerText = (string) null;
          try
          {
            ownerText = this._model.AnpModelData.GetElementById(nodeInfo.OwnerId).MainText;
          }
          catch (Exception ex)
          {
            // A null owner means element labels are written without an owner prefix below.
            ownerText = (string) null;
            failedElementIds.Add(nodeInfo.OwnerId);
          }
          foreach (RelativeValue relativeValue in nodeInfo.RelativeValues)
          {
            string element1Text = (string) null;
            string element2Text = (string) null;
            try
            {
              // The owner prefix is added only when the element lookup succeeds. A failed lookup
              // yields "" with no owner part, though the network prefix may still follow.
              if (ownerText != null)
                element1Text = ownerText + "--" + this._model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
              else
                element1Text = this._model.AnpModelData.GetElementById(relativeValue.Element1Id).MainText;
            }
            catch (Exception ex)
            {
              element1Text = "";
              failedElementIds.Add(relativeValue.Element1Id);
            }
            try
            {
              if (ownerText != null)
                element2Text = ownerText + "--" + this._model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;
              else
                element2Text = this._model.AnpModelData.GetElementById(relativeValue.Element2Id).MainText;
            }
            catch (Exception ex)
            {
              element2Text = "";
              failedElementIds.Add(relativeValue.Element2Id);
            }
            if (networkNumber > 1)
            {
              element1Text = networkText + "--" + element1Text;
              element2Text = networkText + "--" + element2Text;
            }
            if (upperText.Contains("\r\n"))
              upperText = upperText.Replace("\r\n", Consts.EnterNewLineChars);
            if (element1Text.Contains("\r\n"))
              element1Text = element1Text.Replace("\r\n", Consts.EnterNewLineChars);
            if (element2Text.Contains("\r\n"))
              element2Text = element2Text.Replace("\r\n", Consts.EnterNewLineChars);
            PairwiseInformation pairwiseInformation = new PairwiseInformation(QuestionType.percentage_number, nodeInfo.Uuid, upperText, element1Text, element2Text);
            pairwiseInformations.Add(pairwiseInformation);
          }
        }
      }
      // The out list is assigned only on normal completion. It is an empty list when every lookup
      // succeeded.
      elementIdsOfFetchNameFailed = failedElementIds;
      return pairwiseInformations;
    }
  }
}
