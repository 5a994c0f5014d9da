/*
 * Holds any Enum; exported as Int with the enum's type name in a table.
 */
using System;

namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    public class EnumParameter : ValueParameter<Enum>
    {
        public EnumParameter(string sName, Enum oValue, string sInfo) : base(sName, oValue, sInfo)
        {
        }
    }
}
