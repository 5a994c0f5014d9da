/*
 * Base of every holder: a fixed namespace string, which the merge matches exactly, plus the
 * holder's own parameters and nested groups.
 */
using System.Collections.Generic;

namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public abstract class ParameterHolder
    {
        protected ParameterHolder(string sNamespace)
        {
            Namespace = sNamespace;
        }

        public string Namespace { get; }
        public List<Base> Parameters { get; } = new List<Base>();
        public List<Group> ParameterGroups { get; } = new List<Group>();
    }
}
