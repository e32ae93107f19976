/*
 * Reads a localization XML file and looks up display texts for the language named by Program.lng.
 * The constructor loads the document and collects the elements whose tag equals that language
 * name. getXMLElement searches their children by name, and getLanguages lists the child names of
 * the first languages element.
 */
using System.Xml;

namespace mobileConnections {
    class loadXML {

        public loadXML(string FileName) {
            xml = new XmlDocument();
            xml.Load(FileName);
            lngContent = xml.GetElementsByTagName(Program.lng);
        }

        public string[] getLanguages() {
            XmlNodeList lang = xml.GetElementsByTagName("languages");
            XmlNodeList child = lang[0].ChildNodes;
            string[] languages = new string[child.Count];

            for (int i = 0; i < child.Count; i++) {
                languages[i] = child[i].LocalName;
            }

            return languages;
        }

        public string getXMLElement(string elementName) {
            for (int i = 0; i < lngContent.Count; i++) {
                if (lngContent[i].LocalName == Program.lng) {
                    XmlNodeList child = lngContent[i].ChildNodes;

                    for (int i2 = 0; i2 < child.Count; i2++) {
                        if (child[i2].Name == elementName) {
                            return child[i2].InnerText;
                        }
                    }
                }
            }

            // Callers get this fixed text instead of null when nothing matches, so they can
            // display the result directly.
            return "entry missing";
        }

        XmlDocument xml;
        XmlNodeList lngContent;
    }
}
