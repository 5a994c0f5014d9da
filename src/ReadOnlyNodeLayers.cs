/*
 * A read-only view of a NodeLayers, the form a Persistor is built from.
 */
using System.Collections.ObjectModel;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class ReadOnlyNodeLayers : ReadOnlyCollection<NodeLayer>
    {
        public ReadOnlyNodeLayers(NodeLayers oNodeLayers) : base(oNodeLayers)
        {
        }
    }
}
