/*
 * A parameter holder under a Network; the caller passes its full namespace.
 */
using Vector.CANoe.NodeLayer.Configuration.Parameter;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class Node : ParameterHolder
    {
        public Node(string sNamespace) : base(sNamespace)
        {
        }
    }
}
