/*
 * Sets up and resets the project model and reads data it keeps or finds in files. The constructor
 * fills in default limits, scale and theme, and registers the new object as the shared instance.
 * New clears a model back to an empty project with the chosen pairwise scale. Diagram data can be
 * looked up by criterion id, and a file's preview image is read from its XML and checked against
 * its stored size.
 */
using System.Collections.Generic;
using AnpLib.DataStructure;
using AnpLib.DataStructures;
using AnpLib.JudgementMatrix;
using Common.Anp;
using AnpLib.Common;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System;
using System.Linq;
using yaanp.DataStructures;


namespace yaanp.Models
{
  public partial class MainModel
  {
    public MainModel()
    {
      #region Constructor
      // The model made last (MainViewModel.SetOtherRunEnv makes the view model's model) is MainModel.Instance.
      _instance = this;
      MaxElementNumberOfCtrlLayer = 18;
      MaxNetworkNumber = 2;
      MaxElementNumberOfNetwork = 18;
      MaxExpertNumber = 2;
      ModelType = ProjectType.Official;
      GoalId = Const.Goal;
      Experts = new List<Expert>();
      CopyImageDpi = 96;
      // Same connector value that New restores, so a fresh model and a reset one start alike.
      CurrentConnTool = 901;
      _networkDiagrams = new List<AnpNetworkDiagram>();
      CurrentUiTheme = UiTheme.Office2016Blue;
      ObjectiveCriterionSettings = new List<ObjectiveCriterionSetting>();
      // The survey limit comes from the free-license constant, not from a loaded license.
      MaxSurveyNumber = LicenseHelper.LicenseConsts.MaxSurveyNumberOfFree;
      PairwiseScaleType = new PairwiseScale(ScaleType.Number1to9);

      // The model's own network keeps the main diagram's data; the diagrams are handed in after construction, so
      // it may not exist yet (New adds it then).
      AddNetWorkDiagram(Const.MainADiagramName, DiagramMain?.Save());
      #endregion Constructor
    }

    public void New(ScaleType scaleType)
    {
      #region New
      // The goal id is reset to the constant here as well, since an opened project may have
      // changed it.
      GoalId = Const.Goal;
      VersionId = Utility.GetProductVersion().ToString();
      // The diagram list is replaced by the model's own network, the cleared main diagram, so after
      // New exactly one diagram exists.
      CleanDiagram();
      _networkDiagrams = new List<AnpNetworkDiagram>();
      AddNetWorkDiagram(Const.MainADiagramName, DiagramMain.Save());

      // The main diagram shows that network: its tag is the network's key, so SaveNetwork keeps
      // what is drawn in it.
      if (DiagramMain != null)
      {
        DiagramMain.Tag = Const.MainADiagramName;
      }

      // A new project did not come from opening, loading or importing a file.
      IsOpenOrLoadOrImportFile = false;
      CurrentConnTool = 901;

      // Each known scale type maps to its own scale; any other value falls back to 1 to 9, the
      // constructor's default.
      switch (scaleType)
      {
        case ScaleType.Number1to9:
          PairwiseScaleType = new PairwiseScale(ScaleType.Number1to9);
          break;
        case ScaleType.Ratio10to1to10:
          PairwiseScaleType = new PairwiseScale(ScaleType.Ratio10to1to10);
          break;
        case ScaleType.Ratio1to10to1to10:
          PairwiseScaleType = new PairwiseScale(ScaleType.Ratio1to10to1to10);
          break;
        case ScaleType.Ratio1to10:
          PairwiseScaleType = new PairwiseScale(ScaleType.Ratio1to10);
          break;
        default:
          PairwiseScaleType = new PairwiseScale(ScaleType.Number1to9);
          break;
      }

      // All computed and entered project data is dropped, so it has to be rebuilt from the new
      // diagram before use.
      ControlLayers = null;
      ControlTree = null;
      Networks = null;
      AnpModelData = null;
      JudgementMatricesData = null;
      JudgementMatricesWithoutData = null;
      Experts = new List<Expert>();
      CtrlCriteriaFormulaInfo = null;

      AlternativeClusters = null;

      // A fresh project starts unmodified.
      Dirty = false;

      _currentDocument = null;
      #endregion New
    }

    /// <summary>
    /// Returns the data of the first diagram whose criterion id matches; a null id, or no match,
    /// gives null.
    /// </summary>
    public string GetNetWorkDiagramDataByCriterionId(string criterionId)
    {
      #region GetNetWorkDiagramDataByCriterionId
      string dDiagram = null;
      if (criterionId != null)
      {
        foreach (var p in _networkDiagrams)
        {
          if (p.CriterionId == criterionId)
          {
            dDiagram = p.DiagramData;
            break;
          }
        }
      }
      return dDiagram;
      #endregion
    }

    #region Reads preview from a Rad file
    public MemoryStream GetFiledataPreviewImage(string filename)
    {
      #region GetFiledataPreviewImage
      try
      {
        // The whole file is loaded as XML, then the size and image data are read from the form
        // element under the root.
        XmlDocument docX = new XmlDocument();
        docX.Load(filename);

        XmlNode sizeNode =
          docX.
          SelectSingleNode(Const.XmlRootElementName).
          SelectSingleNode(Const.XmlElementNameForm)
          .SelectSingleNode(
              Const.XmlElementNameImageSize);

        long imageSize = Convert.ToInt64(sizeNode.InnerText.Trim());

        XmlNode imageNode =
          docX.
          SelectSingleNode(Const.XmlRootElementName).
          SelectSingleNode(Const.XmlElementNameForm)
          .SelectSingleNode(
              Const.XmlElementNameImageData);

        MemoryStream imageStream = new MemoryStream(Convert.FromBase64String(imageNode.InnerText.Trim()));

        // A size of 1024 passes only if the decoded data is exactly 1024 bytes long.
        if (imageStream.Length != imageSize)
        {
          throw new Exception(Const.Exception_InvalidRadFile);
        }

        return imageStream;
      }
      catch (Exception)
      {
        // Any failure, such as a missing node, a size that is not a number or bad base64, is
        // reported as the same invalid-file error.
        throw new Exception(Const.Exception_InvalidRadFile);
      }
      #endregion
    }
    #endregion
  }
}
