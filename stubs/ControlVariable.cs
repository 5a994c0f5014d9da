// Stand-in for the control-variable project model library.
using Vector.Reusable.ModelFramework;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities
{
    public class ControlVariable
    {
        public string Name { get; set; }
        public string Info { get; set; }
        public string Namespace { get; set; }
        public bool Modifiable { get; set; }
        public EnumControlVariableValueType ValueType { get; set; }
        public ControlVariableValue Min { get; set; }
        public ControlVariableValue Max { get; set; }
        public ControlVariableValue TUStartValue { get; set; }
        public ModelCollection<ControlVariableValue> PreDefinedValues { get; } = new ModelCollection<ControlVariableValue>();
        public ValueTable ValueTable { get; set; }

        public void CreateMin()
        {
            Min = new ControlVariableValue();
        }

        public void CreateMax()
        {
            Max = new ControlVariableValue();
        }

        public void CreateValueTable()
        {
            ValueTable = new ValueTable();
        }
    }
}
