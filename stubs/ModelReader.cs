// Stand-in for the control-variable project model library.
using System.IO;
using System.Xml.Serialization;
using Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Entities;

namespace Vector.ITE.Models.Parameter.ControlVariables.ProjectModel.Persistency
{
    public class ModelReader
    {
        readonly ProjectModel moProjectModel;

        public ModelReader(ProjectModel oProjectModel)
        {
            moProjectModel = oProjectModel;
        }

        public void LoadFromString(string sText)
        {
            moProjectModel.ProjectControlVariables = (ProjectControlVariables)new XmlSerializer(typeof(ProjectControlVariables)).Deserialize(new StringReader(sText));
        }
    }
}
