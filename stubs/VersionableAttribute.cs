// Stand-in for the host's serialization framework, which marks a class's version with this attribute.
using System;

namespace Vector.CANalyzer.Serialization
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VersionableAttribute : Attribute
    {
        public VersionableAttribute(int iMajor, int iMinor, int iBuild)
        {
        }
    }
}
