/*
 * Checks what Persistor saves, exports and merges, on a tree that Tree builds anew for each test.
 * Save and Load call GetObjectData and the non-public serialization constructor directly, so the
 * stored XML, a single string under the key NodeLayers, can be read or edited between them; one
 * test round-trips through BinaryFormatter instead. Parse reads saved or exported text back into
 * control variables, so the assertions see names, namespaces, types and values in the order they
 * were written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Vector.CANoe.NodeLayer.Configuration.Parameter;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Persistency;
using Xunit;

namespace Vector.CANoe.NodeLayer.Configuration.Persistency
{
    public class PersistorTests
    {
        #region Helpers

        /// <summary>
        /// Engine: Kept; Bus::Gateway: Count; Ecu: Rate; Ecu::Outer::Inner: Label, Mode.
        /// </summary>
        static NodeLayers Tree(Assembly oAssembly)
        {
            // The oAssembly argument becomes the Engine layer's Assembly, which only the enum
            // theory sets.
            NodeLayers oLayers = new NodeLayers(new Application());
            NodeLayer oLayer = new NodeLayer(oLayers.ParentApplication, oAssembly, "Engine", null, 0);
            oLayers.Add(oLayer);
            // Kept sits at its default but is MakePersistent, so every save stores it.
            oLayer.Parameters.Add(new IntegerParameter("Kept", 7, "") { MakePersistent = true });
            oLayer.Networks.Add(new Network(oLayer.Namespace + "::Bus"));
            oLayer.Networks[0].Nodes.Add(new Node(oLayer.Networks[0].Namespace + "::Gateway"));
            oLayer.Networks[0].Nodes[0].Parameters.Add(new IntegerParameter("Count", 1, "") { Min = 0, Max = 9 });
            oLayer.ECUs.Add(new ECU(oLayer.Namespace + "::Ecu"));
            oLayer.ECUs[0].Parameters.Add(new DoubleParameter("Rate", 0.5, "") { ReadOnly = true });
            Group oOuter = new Group(oLayer.ECUs[0].Namespace + "::Outer");
            oLayer.ECUs[0].ParameterGroups.Add(oOuter);
            oOuter.ParameterGroups.Add(new Group(oOuter.Namespace + "::Inner"));
            oOuter.ParameterGroups[0].Parameters.Add(new StringParameter("Label", "a", ""));
            oOuter.ParameterGroups[0].Parameters.Add(new EnumParameter("Mode", DayOfWeek.Sunday, ""));
            return oLayers;
        }

        static IntegerParameter Count(NodeLayers oLayers)
        {
            return (IntegerParameter)oLayers["Engine"].Networks[0].Nodes[0].Parameters[0];
        }

        static List<Base> Inner(NodeLayers oLayers)
        {
            return oLayers["Engine"].ECUs[0].ParameterGroups[0].ParameterGroups[0].Parameters;
        }

        static string Save(NodeLayers oLayers)
        {
            SerializationInfo oInfo = new SerializationInfo(typeof(Persistor), new FormatterConverter());
            new Persistor(new ReadOnlyNodeLayers(oLayers)).GetObjectData(oInfo, new StreamingContext());
            return oInfo.GetString("NodeLayers");
        }

        /// <summary>
        /// Invokes the constructor a formatter calls on deserialization, so edited text can be
        /// loaded.
        /// </summary>
        static Persistor Load(string sText)
        {
            SerializationInfo oInfo = new SerializationInfo(typeof(Persistor), new FormatterConverter());
            oInfo.AddValue("NodeLayers", sText);
            return (Persistor)Activator.CreateInstance(typeof(Persistor), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { oInfo, new StreamingContext() }, null);
        }

        static List<ControlVariable> Parse(string sText)
        {
            ProjectModel oModel = new ProjectModel();
            new ModelReader(oModel).LoadFromString(sText);
            return oModel.ProjectControlVariables.ControlVariables;
        }

        #endregion

        /// <summary>
        /// Stored are Kept (MakePersistent), Count (1 changed to 5) and Old (legacy); Rate, Label
        /// and Mode keep their defaults. Old carries the full namespace of its Inner group.
        /// </summary>
        [Fact]
        public void Save_StoresOnlyChangedLegacyOrMakePersistentParameters()
        {
            NodeLayers oLayers = Tree(null);
            Count(oLayers).Value = 5;
            Inner(oLayers).Add(new IntegerParameter("Old", 3, "") { Legacy = true });

            List<ControlVariable> oSaved = Parse(Save(oLayers));

            Assert.Equal(new[] { "Kept", "Count", "Old" }, oSaved.Select(o => o.Name));
            Assert.Equal(5, oSaved[1].TUStartValue.IntegerValue);
            Assert.Equal("NodeLayers::Engine::Ecu::Outer::Inner", oSaved[2].Namespace);
        }

        /// <summary>
        /// The export takes every non-legacy parameter whatever its value, so Old is left out while
        /// unchanged Rate and Label appear. An enum is typed Int, and only the ReadOnly Rate is not
        /// Modifiable.
        /// </summary>
        [Fact]
        public void Export_WritesEveryNonLegacyParameterWithItsTypeRangeAndEnumTable()
        {
            NodeLayers oLayers = Tree(null);
            Inner(oLayers).Add(new IntegerParameter("Old", 3, "") { Legacy = true });
            ((EnumParameter)Inner(oLayers)[1]).Value = DayOfWeek.Tuesday;

            List<ControlVariable> oExported = Parse(new Persistor(new ReadOnlyNodeLayers(oLayers)).GetSerializedControlVariableProjectModel());

            Assert.Equal(new[] { "Kept Int True", "Count Int True", "Rate Double False", "Label String True", "Mode Int True" },
                oExported.Select(o => o.Name + " " + o.ValueType + " " + o.Modifiable));
            Assert.Equal(new[] { 0, 1, 9 }, new[] { oExported[1].Min.IntegerValue, oExported[1].TUStartValue.IntegerValue, oExported[1].Max.IntegerValue });
            // Mode exports its current value, Tuesday as 2, not its default Sunday, and its value
            // table starts with the enum's assembly-qualified name.
            Assert.Equal(2, oExported[4].TUStartValue.IntegerValue);
            Assert.Equal(typeof(DayOfWeek).AssemblyQualifiedName, oExported[4].ValueTable.Entries[0].Text);
        }

        /// <summary>
        /// The merge returns the tree passed in and writes the stored values into its existing
        /// parameters while their defaults stay, so saving that tree again stores Count, Label and
        /// Mode as changed.
        /// </summary>
        [Fact]
        public void Load_PutsStoredValuesBackAsChanged()
        {
            NodeLayers oSavedLayers = Tree(null);
            Count(oSavedLayers).Value = 5;
            ((StringParameter)Inner(oSavedLayers)[0]).Value = "b";
            ((EnumParameter)Inner(oSavedLayers)[1]).Value = DayOfWeek.Tuesday;
            BinaryFormatter oFormatter = new BinaryFormatter();
            MemoryStream oStream = new MemoryStream();
            oFormatter.Serialize(oStream, new Persistor(new ReadOnlyNodeLayers(oSavedLayers)));
            oStream.Position = 0;
            NodeLayers oLayers = Tree(null);

            Assert.Same(oLayers, ((Persistor)oFormatter.Deserialize(oStream)).MergeWithLoaded(oLayers));

            Assert.Equal(5, Count(oLayers).Value);
            Assert.Equal("b", ((StringParameter)Inner(oLayers)[0]).Value);
            Assert.Equal(DayOfWeek.Tuesday, ((EnumParameter)Inner(oLayers)[1]).Value);
            Assert.Equal(new[] { "Kept", "Count", "Label", "Mode" }, Parse(Save(oLayers)).Select(o => o.Name));
        }

        /// <summary>
        /// The saved tree has a StringParameter also named Count on Gateway, a network Gone and a
        /// layer Removed, none of which the target has.
        /// </summary>
        [Fact]
        public void Load_KeepsUnmatchedParametersAsLegacyUnderTheirNamespace()
        {
            NodeLayers oSavedLayers = Tree(null);
            NodeLayer oEngine = oSavedLayers["Engine"];
            oEngine.Networks[0].Nodes[0].Parameters.Add(new StringParameter("Count", "x", "") { MakePersistent = true });
            oEngine.Networks.Add(new Network(oEngine.Namespace + "::Gone"));
            oEngine.Networks[1].Parameters.Add(new DoubleParameter("Wire", 1, "") { MakePersistent = true });
            oSavedLayers.Add(new NodeLayer(null, null, "Removed", null, 0));
            oSavedLayers["Removed"].Parameters.Add(new IntegerParameter("Lost", 1, "") { MakePersistent = true });
            NodeLayers oLayers = Tree(null);

            Load(Save(oSavedLayers)).MergeWithLoaded(oLayers);

            Assert.True(oLayers["Removed"].Legacy);
            // The string Count differs in class from the integer Count, so it is added beside it
            // as legacy.
            Assert.Equal(new[] { false, true }, oLayers["Engine"].Networks[0].Nodes[0].Parameters.Select(o => o.Legacy));
            // No holder has the namespace of Gone, so Wire goes into a new group of that namespace
            // under Engine.
            Assert.True(oLayers["Engine"].ParameterGroups.Single().Parameters.Single().Legacy);
            // The integer Count is at its default and is not stored. Wire coming before Count
            // shows that a layer's groups are saved before its networks.
            Assert.Equal(new[] { "Kept@NodeLayers::Engine", "Wire@NodeLayers::Engine::Gone", "Count@NodeLayers::Engine::Bus::Gateway", "Lost@NodeLayers::Removed" },
                Parse(Save(oLayers)).Select(o => o.Name + "@" + o.Namespace));
        }

        /// <summary>
        /// Swapping mscorlib for Missing in the stored type name makes the enum's assembly
        /// unresolvable; the swap matches only where DayOfWeek lives in mscorlib. A layer Assembly
        /// holding DayOfWeek still gives the real type, and an intact name gives it from the loaded
        /// assemblies. With neither, a built enum of the same full name holds the value 2.
        /// </summary>
        [Theory]
        [InlineData(true, true, true)]
        [InlineData(false, false, true)]
        [InlineData(true, false, false)]
        public void Load_TakesEnumTypeFromLayerAssemblyOrLoadedAssembliesElseBuildsOne(bool bAssemblyMissing, bool bLayerHasAssembly, bool bRealType)
        {
            NodeLayers oSavedLayers = Tree(null);
            ((EnumParameter)Inner(oSavedLayers)[1]).Value = DayOfWeek.Tuesday;
            string sText = Save(oSavedLayers).Replace(", mscorlib, ", bAssemblyMissing ? ", Missing, " : ", mscorlib, ");
            NodeLayers oLayers = Tree(bLayerHasAssembly ? typeof(DayOfWeek).Assembly : null);

            Load(sText).MergeWithLoaded(oLayers);

            Enum oValue = ((EnumParameter)Inner(oLayers)[1]).Value;
            Assert.Equal(bRealType, oValue.GetType() == typeof(DayOfWeek));
            Assert.Equal(typeof(DayOfWeek).FullName, oValue.GetType().FullName);
            Assert.Equal(2, Convert.ToInt32(oValue));
        }

        [Fact]
        public void Load_ThrowsOnNamespaceOfFewerThanTwoParts()
        {
            // Only Kept's namespace equals the layer's and so ends at the closing bracket; deeper
            // namespaces are untouched. Split then gives one part, and the merge fails indexing a
            // second.
            string sText = Save(Tree(null)).Replace(">NodeLayers::Engine<", ">Engine<");

            Assert.Throws<IndexOutOfRangeException>(() => Load(sText).MergeWithLoaded(Tree(null)));
        }
    }
}
