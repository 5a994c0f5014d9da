// Stand-in for the control-variable project model library.
using Vector.Reusable.ModelFramework;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities
{
    public class ValueTable
    {
        public ModelCollection<ValueTableEntry> Entries { get; } = new ModelCollection<ValueTableEntry>();
    }
}
