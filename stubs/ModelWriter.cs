// Stand-in for the control-variable project model library.
using System.IO;
using System.Xml.Serialization;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Persistency
{
    public class ModelWriter
    {
        readonly ProjectModel moProjectModel;

        public ModelWriter(ProjectModel oProjectModel)
        {
            moProjectModel = oProjectModel;
        }

        public string WriteControlVariableProjectModelToString()
        {
            StringWriter oWriter = new StringWriter();
            new XmlSerializer(typeof(ProjectControlVariables)).Serialize(oWriter, moProjectModel.ProjectControlVariables);
            return oWriter.ToString();
        }
    }
}
