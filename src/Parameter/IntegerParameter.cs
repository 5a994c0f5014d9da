/*
 * A parameter holding a long; the export marks it Int.
 */
namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public class IntegerParameter : ValueParameter<long>
    {
        public IntegerParameter(string sName, long iValue, string sInfo) : base(sName, iValue, sInfo)
        {
        }
    }
}
