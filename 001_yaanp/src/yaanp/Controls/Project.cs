using System.IO;
using AnpLib.DataStructure;

namespace yaanp.Controls
{
    /// <summary>
    /// The project as the result chart reads it (ResultChartCtrl.13: the names of a matrix's elements and
    /// of the goal; ResultChartCtrl.17: the file a diagram is drawn to before it goes into the report).
    /// It hands on to the calculated model.
    /// </summary>
    public class Project
    {
        private readonly AnpModel _model;

        public Project(AnpModel model)
        {
            _model = model;
        }

        public static Project Instance { get; } = new Project(null);

        public string ImageFileName => Path.Combine(Path.GetTempPath(), "yaanp_report_diagram.png");

        public ModelElement FindElement(string id) => _model.GetElementById(id);

        /// <summary>
        /// The model's network, whose goal tops the hierarchy.
        /// </summary>
        public Project Network => this;

        public ProjectGoal Goal => new ProjectGoal(_model.GetElementById(_model.GoalId) ?? new ModelElement { Id = _model.GoalId, MainText = _model.GoalText });
    }

    public class ProjectGoal
    {
        public ProjectGoal(ModelElement element)
        {
            Element = element;
        }

        public ModelElement Element { get; }
    }
}
