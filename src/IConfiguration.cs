namespace Vector.CANoe.NodeLayer.Configuration
{
    /// <summary>
    /// Handed in by a layer's own plug-in.
    /// </summary>
    public interface IConfiguration
    {
        void Initialize(Application oApplication, NodeLayer oNodeLayer);
        void Finalize(Application oApplication, NodeLayer oNodeLayer);
    }
}
