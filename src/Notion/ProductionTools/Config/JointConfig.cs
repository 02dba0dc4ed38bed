/*
 * Carries joint-test session settings, such as the mode flag, operator, device, work number,
 * interface address, project names and batch, plus static relative paths of the "/interface"
 * endpoints. Clear, run by the constructor, resets only the instance fields.
 */
namespace Notion.ProductionTools.Config
{
    public class JointConfig
    {
        #region GENERAL

        public bool JointTestMode;

        public string Operator;

        public string DeviceID;

        public string WorkNumber;

        public string InterfaceAddress;

        public string SubProjectName;

        public string ProjectName;

        public string Batch;

        /// <summary>
        /// These paths are static and not readonly, so one assignment anywhere changes them for
        /// every user of the class.
        /// </summary>
        public static string CheckWorkstation = "/interface/CheckWorkstation";
        public static string WriteNum = "/interface/WriteNum";
        public static string FunctionCheck = "/interface/FunctionCheck";
        public static string InternetAccessTest = "/interface/AOICheck";
        public static string Compare = "/interface/Compare";
        public static string Compare2 = "/interface/Compare2";
        public static string GetIMEIByTdcode = "/interface/carving/getProductByTdcode";
        public static string SpotCheck = "/interface/funck/init";
        #endregion

        public JointConfig()
        {
            Clear();
        }

        private void Clear()
        {
            JointTestMode = false;
            Operator = "";
            DeviceID = "";
            WorkNumber = "";
            InterfaceAddress = "";
            SubProjectName = "";
            ProjectName = "";
            Batch = "";

        }
    }
}
