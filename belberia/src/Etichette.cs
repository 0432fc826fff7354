using System.IO;
using System.Xml.Serialization;

namespace belberia
{
    /// <summary>
    /// The label settings: the product codes and, at the same index, the folder where each one's
    /// production files (lists, settings, batches) are searched. They are read once, from
    /// Etichette.xml in the working directory (the program's folder).
    /// </summary>
    public static class Etichette
    {
        public class EtichetteConfig
        {
            public string[] codiciWelravia;
            public string[] pathDaRicercare;
        }

        private static EtichetteConfig settings;

        public static EtichetteConfig GetSettings()
        {
            if (settings == null)
            {
                using (StreamReader sr = new StreamReader("Etichette.xml"))
                    settings = (EtichetteConfig)new XmlSerializer(typeof(EtichetteConfig)).Deserialize(sr);
            }
            return settings;
        }
    }
}
