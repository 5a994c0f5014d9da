/*
 * A parameter holding a double; the export marks it Double.
 */
namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public class DoubleParameter : ValueParameter<double>
    {
        public DoubleParameter(string sName, double dValue, string sInfo) : base(sName, dValue, sInfo)
        {
        }
    }
}
