/*
 * Node layers keyed by NodeLayer.Name: adding a second layer of the same name throws
 * ArgumentException, and the string indexer throws KeyNotFoundException for an unknown name.
 */
using System.Collections.ObjectModel;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class NodeLayers : KeyedCollection<string, NodeLayer>
    {
        public NodeLayers(Application oParentApplication)
        {
            ParentApplication = oParentApplication;
        }

        public Application ParentApplication { get; }

        protected override string GetKeyForItem(NodeLayer oNodeLayer)
        {
            return oNodeLayer.Name;
        }
    }
}
