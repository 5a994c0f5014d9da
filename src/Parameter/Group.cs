/*
 * A nestable holder, also made by the merge for unknown namespaces.
 */
namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public class Group : ParameterHolder
    {
        public Group(string sNamespace) : base(sNamespace)
        {
        }
    }
}
