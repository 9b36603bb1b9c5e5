/*
 * Plain data holders for checking and calculation: error records for model items and for matrix
 * cells, a control setting with per-criterion weights, and an id/text node pair. No member does
 * work beyond storing values, so there is no shared state or call order. Each CheckErrorOfModel
 * constructor fills a different subset of fields, and the rest keep their defaults (null strings,
 * false flags).
 */
using System.Collections.Generic;

namespace AnpLib.DataStructure
{
    public class CheckErrorOfModel
    {
        /// <summary>
        /// Has no setter, so it can only be set through the two constructors that take a
        /// tooManyChildItems flag; otherwise it stays false.
        /// </summary>
        bool tooManyChildItems;
        public bool IsTooManyChildItems { get { return tooManyChildItems; } }

        bool isUnacceptable = false;
        public bool IsUnacceptable
        {
            get { return isUnacceptable; }
            set { isUnacceptable = value; }
        }

        bool isMatrixNotConsistent = false;
        public bool IsMatrixNotConsistent
        {
            get { return isMatrixNotConsistent; }
            set { isMatrixNotConsistent = value; }
        }

        string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        ErrorType eType;
        public ErrorType EType
        {
            get { return eType; }
            set { eType = value; }
        }

        /// <summary>
        /// Only this overload sets ItemText; OwnerClusterId stays null, all flags stay false, and
        /// severity defaults to Error.
        /// </summary>
        public CheckErrorOfModel(string itemId, string shapeText, string msg, ErrorType eType = ErrorType.Error)
        {
            ItemId = itemId;
            ItemText = shapeText;
            Message = msg;
            EType = eType;
        }

        /// <summary>
        /// Unlike the text-taking overload, severity defaults to Warning here; ItemText and
        /// OwnerClusterId stay null.
        /// </summary>
        public CheckErrorOfModel(string itemId, string msg, bool tooManyChildItems, ErrorType eType = ErrorType.Warning)
        {
            ItemId = itemId;
            this.tooManyChildItems = tooManyChildItems;
            Message = msg;
            EType = eType;
        }

        /// <summary>
        /// The only overload that sets IsUnacceptable and IsMatrixNotConsistent; tooManyChildItems
        /// stays false and ItemText stays null.
        /// </summary>
        public CheckErrorOfModel(string itemId, string ownerClusterId,
                                 string msg, bool unacceptable, bool notConsistent, ErrorType eType = ErrorType.Error)
        {
            ItemId = itemId;
            OwnerClusterId = ownerClusterId;
            Message = msg;
            IsUnacceptable = unacceptable;
            IsMatrixNotConsistent = notConsistent;
            EType = eType;
        }

        /// <summary>
        /// A call such as (id, owner, msg, true) binds here, not to the previous overload, because
        /// that one needs a second bool with no default; severity then defaults to Warning.
        /// </summary>
        public CheckErrorOfModel(string itemId, string ownerClusterId,
                                 string msg, bool tooManyChildItems, ErrorType eType = ErrorType.Warning)
        {
            ItemId = itemId;
            OwnerClusterId = ownerClusterId;
            Message = msg;
            this.tooManyChildItems = tooManyChildItems;
            EType = eType;
        }

        public string ItemId { get; set; }

        public string OwnerClusterId { get; set; }

        public string ItemText { get; set; }
    }

    public class CheckErrorOfMatrix
    {
        string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        ErrorType eType;
        public ErrorType EType
        {
            get { return eType; }
            set { eType = value; }
        }

        /// <summary>
        /// All five ids are stored exactly as given, with no null or empty check; severity defaults
        /// to Error.
        /// </summary>
        public CheckErrorOfMatrix(string expertId, string matrixId, string ownerId, string element1Id, string element2Id,
                                  string msg, ErrorType eType = ErrorType.Error)
        {
            ExpertId = expertId;
            MatrixId = matrixId;
            OwnerId = ownerId;
            Element1Id = element1Id;
            Element2Id = element2Id;
            Message = msg;
            EType = eType;
        }

        public string ExpertId { get; set; }
        public string MatrixId { get; set; }
        public string OwnerId { get; set; }
        public string Element1Id { get; set; }
        public string Element2Id { get; set; }
    }

    public class ControlSetting
    {
        public ControlSetting()
        {
            ControlStructure = ControlStructureType.AhpWithFormula;
            CalcExpression = null;
            // Both lists start empty rather than null, so callers can add to them directly, while
            // CalcExpression stays null until assigned.
            CalcArgs = new List<double>();
            WeightOfCriteria = new List<CriterionWeightSetting>();
        }

        public ControlStructureType ControlStructure { get; set; }
        public string CalcExpression { get; set; }
        public List<double> CalcArgs { get; set; }
        public List<CriterionWeightSetting> WeightOfCriteria { get; set; }
    }

    public class CriterionWeightSetting
    {
        public CriterionWeightSetting()
        {
        }

        public string Id { get; set; }
        public double Weight { get; set; }
    }

    public partial class CtrlNodeInfo
    {
        /// <summary>
        /// Both values are stored unchanged, and either may be null.
        /// </summary>
        public CtrlNodeInfo(string id, string text)
        {
            Id = id;
            Text = text;
        }

        public string Id { get; set; }
        public string Text { get; set; }
    }
}
