using System;

namespace Vector.CANoe.NodeLayer.Configuration.Parameter
{
    /// <summary>
    /// A namespace is Root::layer name::..., one part for each holder below the layer.
    /// </summary>
    public static class Namespace
    {
        public const string Root = "NodeLayers";
        public const string Separator = "::";

        public static string[] Split(string sNamespace)
        {
            return sNamespace.Split(new[] { Separator }, StringSplitOptions.None);
        }
    }
}
