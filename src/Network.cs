/*
 * A parameter holder owning Nodes; namespace lookups search them below their network.
 */
using System.Collections.Generic;
using Vector.CANoe.NodeLayer.Configuration.Parameter;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class Network : ParameterHolder
    {
        public Network(string sNamespace) : base(sNamespace)
        {
        }

        public List<Node> Nodes { get; } = new List<Node>();
    }
}
