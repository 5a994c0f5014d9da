// Stand-in for the host program that owns the node layers.
namespace Vector.CANoe.NodeLayer.Configuration
{
    public class Application
    {
    }
}
