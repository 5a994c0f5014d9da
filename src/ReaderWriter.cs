/*
 * Converts node-layer parameters to and from a string-serialized control-variable project model.
 * Write starts a fresh model, walks each layer, its networks and their nodes, then its ECUs,
 * turning the selected parameters of each holder and its nested groups into control variables, and
 * then serializes the model. Read starts a fresh model, loads the string, and routes each control
 * variable to the layer named in its namespace, creating a legacy layer when none matches. The two
 * model fields are shared state that every Write and Read replaces, so interleaved calls on one
 * instance interfere.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using Vector.CANoe.NodeLayer.Configuration.Parameter;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Persistency;

namespace Vector.CANoe.NodeLayer.Configuration.Persistency
{
    class ReaderWriter
    {
        /// <summary>
        /// Model built by the last Write or loaded by the last Read.
        /// </summary>
        ProjectModel moProjectModel;
        /// <summary>
        /// Collection of the current model that Write adds control variables to; always replaced
        /// together with moProjectModel.
        /// </summary>
        ProjectControlVariables moProjectControlVariables;
        /// <summary>
        /// Chooses which parameters Write emits. The second mode keeps legacy values so they
        /// survive a load and save round trip.
        /// </summary>
        public enum WriteMode
        {
            AllNonLeagacyParameters,
            AllChangedOrLeagacyOrMakePersistentParameters,
        }

        #region Write

        /// <summary>
        /// All holders end up as control variables in one flat list, told apart only by the
        /// namespace each one carries.
        /// </summary>
        public string Write(ReadOnlyNodeLayers oNodeLayers, WriteMode oWriteMode)
        {
            CreateNewProjectModelWithNewControlVariables();

            foreach (NodeLayer oNodeLayer in oNodeLayers)
            {
                Write(oNodeLayer, oWriteMode);
                foreach (Network oNetwork in oNodeLayer.Networks)
                {
                    Write(oNetwork, oWriteMode);
                    foreach (Node oNode in oNetwork.Nodes)
                    {
                        Write(oNode, oWriteMode);
                    }
                }
                foreach (ECU oECU in oNodeLayer.ECUs)
                {
                    Write(oECU, oWriteMode);
                }
            }
            ModelWriter oModelWriter = new ModelWriter(moProjectModel);
            return oModelWriter.WriteControlVariableProjectModelToString();
        }

        /// <summary>
        /// Recurses through groups as holders in the same mode, so nested groups at any depth are
        /// visited. Example: a legacy parameter at its default value and with MakePersistent false
        /// is written in the changed mode but skipped in AllNonLeagacyParameters.
        /// </summary>
        void Write(ParameterHolder holder, WriteMode oWriteMode)
        {           
            foreach (Base oParameter in holder.Parameters)
            {
                switch (oWriteMode)
                {
                    case WriteMode.AllNonLeagacyParameters:
                        if (!oParameter.Legacy)
                            Write(holder, oParameter);
                        break;
                    case WriteMode.AllChangedOrLeagacyOrMakePersistentParameters:
                        if (!oParameter.IsValueEqualDefault || oParameter.Legacy || oParameter.MakePersistent)
                            Write(holder, oParameter);
                        break;
                }
            }
            foreach (Group oGroup in holder.ParameterGroups)
            {
                Write(oGroup, oWriteMode);
            }
        }

        /// <summary>
        /// Maps one parameter to a new control variable. Modifiable is the inverse of ReadOnly.
        /// Min, max and start value are created before any typed value is assigned. The holder's
        /// namespace is what Read later uses to find the layer. A parameter matching none of the
        /// four casts still gets a control variable, but no value type is set here.
        /// </summary>
        void Write(ParameterHolder holder, Base oParameter)
        {
            ControlVariable oControlVariable = moProjectControlVariables.ControlVariables.CreateAndAdd();
            oControlVariable.Name = oParameter.Name;
            oControlVariable.Info = oParameter.Info;
            oControlVariable.Modifiable = !oParameter.ReadOnly;
            oControlVariable.CreateMin();
            oControlVariable.CreateMax();

            oControlVariable.TUStartValue = oControlVariable.PreDefinedValues.CreateAndAdd();
            oControlVariable.Namespace = holder.Namespace;

            IntegerParameter oIntParameter = oParameter as IntegerParameter;
            DoubleParameter oDoubleParameter = oParameter as DoubleParameter;
            StringParameter oStringParameter = oParameter as StringParameter;
            Vector.CANoe.NodeLayer.Configuration.Parameter.EnumParameter oEnumParameter = oParameter as Vector.CANoe.NodeLayer.Configuration.Parameter.EnumParameter;

            if (oIntParameter != null)
            {
                oControlVariable.ValueType = EnumControlVariableValueType.Int;
                oControlVariable.Min.IntegerValue = (int)oIntParameter.Min;
                oControlVariable.TUStartValue.IntegerValue = (int)oIntParameter.Value;
                oControlVariable.Max.IntegerValue = (int)oIntParameter.Max;
            }
            if (oDoubleParameter != null)
            {
                oControlVariable.ValueType = EnumControlVariableValueType.Double;
                oControlVariable.Min.DoubleValue = oDoubleParameter.Min;
                oControlVariable.TUStartValue.DoubleValue = oDoubleParameter.Value;
                oControlVariable.Max.DoubleValue = oDoubleParameter.Max;
            }
            if (oStringParameter != null)
            {
                oControlVariable.ValueType = EnumControlVariableValueType.String;
                oControlVariable.Min.StringValue = oStringParameter.Min;
                oControlVariable.TUStartValue.StringValue = oStringParameter.Value;
                oControlVariable.Max.StringValue = oStringParameter.Max;
            }
            if (oEnumParameter != null)
            {
                // Enums are stored as Int with numeric values. The value table's single entry
                // holds the enum type's assembly-qualified name, and its presence is what makes
                // Read rebuild an EnumParameter instead of an IntegerParameter.
                oControlVariable.ValueType = EnumControlVariableValueType.Int;
                oControlVariable.Min.IntegerValue = Convert.ToInt32(oEnumParameter.Min);
                oControlVariable.TUStartValue.IntegerValue = Convert.ToInt32(oEnumParameter.Value);
                oControlVariable.Max.IntegerValue = Convert.ToInt32(oEnumParameter.Max);
                oControlVariable.CreateValueTable();
                ValueTableEntry oValueTableEntry = oControlVariable.ValueTable.Entries.CreateAndAdd();
                oValueTableEntry.Text = oEnumParameter.Value.GetType().AssemblyQualifiedName;
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// Mutates and returns the passed collection; any layer created for an unknown name stays
        /// appended to it.
        /// </summary>
        public NodeLayers Read(string oString, NodeLayers oNodeLayers)
        {
            CreateNewProjectModelWithNewControlVariables();
            ModelReader oModelReader = new ModelReader(moProjectModel);
            oModelReader.LoadFromString(oString);
            foreach (ControlVariable oControlVariable in moProjectModel.ProjectControlVariables.ControlVariables)
            {
                // Element 1 of the split result is used as the layer name, so a namespace that
                // yields fewer than two elements throws IndexOutOfRangeException.
                string sNodeLayerName = Parameter.Namespace.Split(oControlVariable.Namespace)[1];
                NodeLayer oNodeLayer;
                if (!oNodeLayers.Contains(sNodeLayerName))
                {
                    // An unknown layer name yields a legacy layer, added to oNodeLayers so its
                    // values are kept. It gets a configuration that throws if used.
                    oNodeLayer = new NodeLayer(oNodeLayers.ParentApplication, null, sNodeLayerName, 
                        new NotImplementedConfigurationInterfaceForLeagacyNodeLayer(), 0);
                    oNodeLayer.Legacy = true;
                    oNodeLayers.Add(oNodeLayer);
                }
                else{
                    oNodeLayer = oNodeLayers[sNodeLayerName];
                }
                Read(oControlVariable, oNodeLayer);
            }
            return oNodeLayers;
        }

        /// <summary>
        /// Placeholder configuration for layers created only to hold values read for names that no
        /// longer exist.
        /// </summary>
        private class NotImplementedConfigurationInterfaceForLeagacyNodeLayer : IConfiguration
        {
            #region IConfiguration Members

            public void Initialize(Application oApplication, NodeLayer oNodeLayer)
            {
                throw new NotImplementedException("You must not call IConfiguration interface on legacy node layers");
            }

            public void Finalize(Application oApplication, NodeLayer oNodeLayer)
            {
                throw new NotImplementedException("You must not call IConfiguration interface on legacy node layers");
            }

            #endregion
        }

        /// <summary>
        /// Rebuilds a parameter from name, start value and info only; min and max are not read
        /// back. Any value type other than Double, String or Int falls back to an integer
        /// parameter. The layer then decides whether to add it as legacy or to update an existing
        /// value.
        /// </summary>
        static void Read(ControlVariable oControlVariable, NodeLayer oNodeLayer)
        {
            Base oParameter;
            switch (oControlVariable.ValueType)
            {
                case EnumControlVariableValueType.Double:
                    oParameter = new DoubleParameter(oControlVariable.Name, oControlVariable.TUStartValue.DoubleValue, oControlVariable.Info);
                    break;
                case EnumControlVariableValueType.String:
                    oParameter = new StringParameter(oControlVariable.Name, oControlVariable.TUStartValue.StringValue, oControlVariable.Info);
                    break;
                case EnumControlVariableValueType.Int:
                    if (oControlVariable.ValueTable != null)
                    {
                        Type oEnumType = null;
                    
                        // The layer's own assembly is searched first, using only the type name
                        // before the first comma of the stored assembly-qualified name. After that
                        // comes Type.GetType with the full name, and last a generated enum.
                        if (oNodeLayer.Assembly != null)
                        {
                            oEnumType = oNodeLayer.Assembly.GetType(oControlVariable.ValueTable.Entries[0].Text.Split(',')[0]);
                        }
                        if (oEnumType == null)
                        {
                            oEnumType = Type.GetType(oControlVariable.ValueTable.Entries[0].Text);
                        }
                        if (oEnumType == null)
                        {
                            string[] sEnumTypeParameters = oControlVariable.ValueTable.Entries[0].Text.Split(new string[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                            AssemblyName oAssemblyName = new AssemblyName(sEnumTypeParameters[1]);
                            oAssemblyName.Version = new Version(sEnumTypeParameters[2].Split('=')[1]);
                            AssemblyBuilder oAssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(oAssemblyName, AssemblyBuilderAccess.Run);
                            ModuleBuilder oModuleBuilder = oAssemblyBuilder.DefineDynamicModule(oAssemblyName.Name);
                            EnumBuilder enumBuilder = oModuleBuilder.DefineEnum(sEnumTypeParameters[0], TypeAttributes.Public, typeof(int));
                            oEnumType = enumBuilder.CreateType();
                        }

                        // Enum.ToObject accepts integers that match no defined member, so this
                        // also works with the empty generated enum.
                        oParameter = new Vector.CANoe.NodeLayer.Configuration.Parameter.EnumParameter(oControlVariable.Name, (Enum)Enum.ToObject(oEnumType, oControlVariable.TUStartValue.IntegerValue), oControlVariable.Info);
                    }
                    else
                    {
                        oParameter = new IntegerParameter(oControlVariable.Name, oControlVariable.TUStartValue.IntegerValue, oControlVariable.Info);
                    }
                    break;
                default:
                    oParameter = new IntegerParameter(oControlVariable.Name, oControlVariable.TUStartValue.IntegerValue, oControlVariable.Info);
                    break;
            }
            oNodeLayer.AddAsLegacyParameterOrUpdateParameterValue(oControlVariable.Namespace, oParameter);
        }

        #endregion

        /// <summary>
        /// Called at the start of Write and Read so nothing from an earlier call carries over into
        /// the new model.
        /// </summary>
        private void CreateNewProjectModelWithNewControlVariables()
        {
            moProjectModel = new ProjectModel();
            moProjectControlVariables = moProjectModel.CreateProjectControlVariables();
        }
    }
}
