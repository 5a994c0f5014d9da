using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Vector.CANoe.NodeLayer.Configuration.Parameter;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class NodeLayer : ParameterHolder
    {
        private readonly Application moApplication;
        private readonly IConfiguration moConfiguration;
        private readonly int miIndex;

        public NodeLayer(Application oApplication, Assembly oAssembly, string sName, IConfiguration oConfiguration, int iIndex)
            : base(Parameter.Namespace.Root + Parameter.Namespace.Separator + sName)
        {
            moApplication = oApplication;
            Assembly = oAssembly;
            Name = sName;
            moConfiguration = oConfiguration;
            miIndex = iIndex;
        }

        public string Name { get; }
        public Assembly Assembly { get; }
        public bool Legacy { get; set; }
        public List<Network> Networks { get; } = new List<Network>();
        public List<ECU> ECUs { get; } = new List<ECU>();

        /// <summary>
        /// In the holder of the given namespace, a non-legacy parameter of the same name and class
        /// takes the read value. Otherwise the read parameter is kept there as legacy; where no
        /// holder has that namespace, in a new group of it added to this layer.
        /// </summary>
        public void AddAsLegacyParameterOrUpdateParameterValue(string sNamespace, Base oParameter)
        {
            ParameterHolder oHolder = FindHolder(this, sNamespace);
            if (oHolder == null)
            {
                Group oGroup = new Group(sNamespace);
                ParameterGroups.Add(oGroup);
                oHolder = oGroup;
            }
            Base oExisting = oHolder.Parameters.Find(o => !o.Legacy && o.Name == oParameter.Name && o.GetType() == oParameter.GetType());
            if (oExisting != null)
            {
                oExisting.TakeValueOf(oParameter);
            }
            else
            {
                oParameter.Legacy = true;
                oHolder.Parameters.Add(oParameter);
            }
        }

        /// <summary>
        /// Finds the holder with exactly the given namespace among the given one, its groups, and
        /// for a layer its networks with their nodes and its ECUs, at any depth.
        /// </summary>
        static ParameterHolder FindHolder(ParameterHolder oHolder, string sNamespace)
        {
            if (oHolder.Namespace == sNamespace)
            {
                return oHolder;
            }
            IEnumerable<ParameterHolder> oChildren = oHolder.ParameterGroups;
            NodeLayer oNodeLayer = oHolder as NodeLayer;
            if (oNodeLayer != null)
            {
                oChildren = oChildren.Concat(oNodeLayer.Networks).Concat(oNodeLayer.ECUs);
            }
            Network oNetwork = oHolder as Network;
            if (oNetwork != null)
            {
                oChildren = oChildren.Concat(oNetwork.Nodes);
            }
            return oChildren.Select(o => FindHolder(o, sNamespace)).FirstOrDefault(o => o != null);
        }
    }
}
