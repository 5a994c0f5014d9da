/*
 * A parameter holder for an ECU; the caller passes its full namespace.
 */
using Vector.CANoe.NodeLayer.Configuration.Parameter;

namespace Vector.CANoe.NodeLayer.Configuration
{
    public class ECU : ParameterHolder
    {
        public ECU(string sNamespace) : base(sNamespace)
        {
        }
    }
}
