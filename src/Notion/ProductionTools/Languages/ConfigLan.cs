/*
 * Holds three text fields, which the constructor sets to empty strings so none of them starts
 * null.
 */
namespace Notion.ProductionTools.Languages
{
    public class ConfigLan
    {
        public string FormText;
        public string lblLanguage;
        public string lblPlateform;

        public ConfigLan()
        {
            lblLanguage = "";
            lblPlateform = "";
            FormText = "";
        }
    }
}
