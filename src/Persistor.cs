/*
 * Bridges .NET runtime serialization and the node-layer control-variable string format. When the
 * object is serialized, GetObjectData passes the layers given to the public constructor through
 * ReaderWriter and stores the result under "NodeLayers". Only changed, legacy or make-persistent
 * parameters are kept. The deserialization constructor only keeps that string. MergeWithLoaded
 * later reads it into a live NodeLayers collection, so it is meant for an instance that came from
 * deserialization.
 */
using System;
using System.Runtime.Serialization;
using Vector.CANalyzer.Serialization;
using Vector.CANoe.NodeLayer.Configuration.Parameter;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Persistency;
using Vector.Reusable.ModelFramework;

namespace Vector.CANoe.NodeLayer.Configuration.Persistency
{
    [Versionable(1, 0, 0)]
    [Serializable]
    public class Persistor : ISerializable
    {
        readonly ReaderWriter moReaderWriter = new ReaderWriter();
        readonly ReadOnlyNodeLayers moReadOnlyNodeLayersToWrite;
        /// <summary>
        /// Set only by the deserialization constructor; an instance built with the public
        /// constructor holds null here.
        /// </summary>
        private string moPersistencyString;

        public Persistor(ReadOnlyNodeLayers oReadOnlyNodeLayersToWrite)
        {
            moReadOnlyNodeLayersToWrite = oReadOnlyNodeLayersToWrite;
        }

        /// <summary>
        /// Field initializers also run for this constructor, so moReaderWriter exists when
        /// MergeWithLoaded is called later.
        /// </summary>
        protected Persistor(SerializationInfo info, StreamingContext con)
        {
            moPersistencyString = info.GetString("NodeLayers");
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("NodeLayers", moReaderWriter.Write(moReadOnlyNodeLayersToWrite, ReaderWriter.WriteMode.AllChangedOrLeagacyOrMakePersistentParameters));
        }

        #endregion

        /// <summary>
        /// Fills the passed collection in place and returns the same reference.
        /// </summary>
        public NodeLayers MergeWithLoaded(NodeLayers oNodeLayers)
        {
            moReaderWriter.Read(moPersistencyString, oNodeLayers);
            return oNodeLayers;
        }

        public string GetSerializedControlVariableProjectModel()
        {
            return moReaderWriter.Write(moReadOnlyNodeLayersToWrite, ReaderWriter.WriteMode.AllNonLeagacyParameters);
        }
    }
}
