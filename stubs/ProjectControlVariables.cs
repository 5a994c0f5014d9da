// Stand-in for the control-variable project model library.
using Vector.Reusable.ModelFramework;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities
{
    public class ProjectControlVariables
    {
        public ModelCollection<ControlVariable> ControlVariables { get; } = new ModelCollection<ControlVariable>();
    }
}
