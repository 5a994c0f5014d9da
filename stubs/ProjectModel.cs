// Stand-in for the control-variable project model library.
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel
{
    public class ProjectModel
    {
        public ProjectControlVariables ProjectControlVariables { get; internal set; }

        public ProjectControlVariables CreateProjectControlVariables()
        {
            ProjectControlVariables = new ProjectControlVariables();
            return ProjectControlVariables;
        }
    }
}
