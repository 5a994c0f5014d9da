/*
 * Round-trips parameters the way a host would: Build makes a tree, and Main changes three values
 * and writes a Persistor over that tree to the file named by args[0] with BinaryFormatter. It then
 * builds the tree again without the Logger layer, reads the file and merges the stored values into
 * the new tree. The two trees meet only through namespace strings and parameter names. Print walks
 * every holder and its groups, marking legacy parameters, and the last line prints the export of
 * the merged tree.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Vector.CANoe.NodeLayer.Configuration;
using Vector.CANoe.NodeLayer.Configuration.Parameter;
using Vector.CANoe.NodeLayer.Configuration.Persistency;

namespace Example
{
    /// <summary>
    /// Plays the host: saves changed parameters to the file named on the command line, loads them
    /// into node layers built afresh without the layer Logger, and prints them and the export.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            // Count, Rate and Level now differ from their defaults and so are stored; Day is
            // stored as MakePersistent, and Label not at all.
            NodeLayers oLayers = Build(true);
            ((IntegerParameter)oLayers["Engine"].Networks[0].Nodes[0].Parameters[0]).Value = 5;
            ((DoubleParameter)oLayers["Engine"].ECUs[0].Parameters[0]).Value = 2.5;
            ((IntegerParameter)oLayers["Logger"].Parameters[0]).Value = 4;
            BinaryFormatter oFormatter = new BinaryFormatter();
            // With no command-line argument, args[0] throws IndexOutOfRangeException before
            // anything is written.
            using (Stream oFile = File.Create(args[0]))
            {
                oFormatter.Serialize(oFile, new Persistor(new ReadOnlyNodeLayers(oLayers)));
            }

            // Build(false) must repeat the saved namespaces exactly for the merge to find each
            // holder; the stored Logger layer finds none and comes back as a legacy layer, which
            // the loop below prints too.
            NodeLayers oLoaded = Build(false);
            using (Stream oFile = File.OpenRead(args[0]))
            {
                ((Persistor)oFormatter.Deserialize(oFile)).MergeWithLoaded(oLoaded);
            }
            foreach (NodeLayer oLayer in oLoaded)
            {
                Print(oLayer);
                oLayer.Networks.ForEach(o => { Print(o); o.Nodes.ForEach(Print); });
                oLayer.ECUs.ForEach(Print);
            }
            Console.WriteLine(new Persistor(new ReadOnlyNodeLayers(oLoaded)).GetSerializedControlVariableProjectModel());
        }

        static NodeLayers Build(bool bWithLogger)
        {
            NodeLayers oLayers = new NodeLayers(new Application());
            NodeLayer oLayer = new NodeLayer(oLayers.ParentApplication, typeof(Program).Assembly, "Engine", null, 0);
            oLayers.Add(oLayer);
            oLayer.Networks.Add(new Network(oLayer.Namespace + "::Bus"));
            oLayer.Networks[0].Nodes.Add(new Node(oLayer.Networks[0].Namespace + "::Gateway"));
            oLayer.Networks[0].Nodes[0].Parameters.Add(new IntegerParameter("Count", 1, "Messages a cycle") { Min = 0, Max = 100 });
            oLayer.ECUs.Add(new ECU(oLayer.Namespace + "::Controller"));
            oLayer.ECUs[0].Parameters.Add(new DoubleParameter("Rate", 0.5, "Cycle in s") { Min = 0.1, Max = 10 });
            Group oOuter = new Group(oLayer.ECUs[0].Namespace + "::Outer");
            oLayer.ECUs[0].ParameterGroups.Add(oOuter);
            oOuter.ParameterGroups.Add(new Group(oOuter.Namespace + "::Inner"));
            oOuter.ParameterGroups[0].Parameters.Add(new StringParameter("Label", "main", "Name") { ReadOnly = true });
            oOuter.ParameterGroups[0].Parameters.Add(new EnumParameter("Day", DayOfWeek.Monday, "Start day") { MakePersistent = true });
            if (bWithLogger)
            {
                oLayers.Add(new NodeLayer(oLayers.ParentApplication, null, "Logger", null, 1));
                oLayers["Logger"].Parameters.Add(new IntegerParameter("Level", 2, "Log level"));
            }
            return oLayers;
        }

        static void Print(ParameterHolder oHolder)
        {
            foreach (Base oParameter in oHolder.Parameters)
            {
                // Each parameter here is a ValueParameter<T>, so reflection finds a public Value
                // property whatever T is.
                object oValue = oParameter.GetType().GetProperty("Value").GetValue(oParameter);
                Console.WriteLine("{0} {1} = {2}{3}", oHolder.Namespace, oParameter.Name, oValue, oParameter.Legacy ? " (legacy)" : "");
            }
            oHolder.ParameterGroups.ForEach(Print);
        }
    }
}
