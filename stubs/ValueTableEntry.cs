// Stand-in for the control-variable project model library.
namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities
{
    public class ValueTableEntry
    {
        public string Text { get; set; }
    }
}
