// Stand-in for the control-variable project model library.
namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities
{
    public class ControlVariableValue
    {
        public int IntegerValue { get; set; }
        public double DoubleValue { get; set; }
        public string StringValue { get; set; }
    }
}
