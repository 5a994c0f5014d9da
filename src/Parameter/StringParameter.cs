/*
 * A parameter holding a string; the export marks it String.
 */
namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public class StringParameter : ValueParameter<string>
    {
        public StringParameter(string sName, string sValue, string sInfo) : base(sName, sValue, sInfo)
        {
        }
    }
}
