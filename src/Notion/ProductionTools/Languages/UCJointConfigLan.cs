/*
 * Holds the joint configuration screens' texts as public string fields. Each field starts as an
 * empty string until the language loader sets it, so any text the loader does not fill shows as
 * blank rather than null.
 */
namespace Notion.ProductionTools.Languages
{
    /// <summary>
    /// 联调配置界面（UCJoint、UCJointConfig1/2）的文字，由 Language.LoadJoint 从 JointConfig&lt;语言&gt;.xml 填充。
    /// </summary>
    public class UCJointConfigLan
    {
        public string UCText = "";
        public string label_operator = "";
        public string label_deviceid = "";
        public string label_login_jointmode = "";
        public string label_workstation = "";
        public string label_ipaddress = "";
        public string label_projectname = "";
        public string label_subprojectname = "";
        public string label_batch = "";
        public string button_login_ok = "";
        public string button_login_cancel = "";
        public string radiobutton_yes = "";
        public string radiobutton_no = "";
        public string lblLanguage = "";
        public string lblPlateform = "";
    }
}
