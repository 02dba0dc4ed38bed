/*
 * A settings panel for a production tool's networking: on load it fills its inputs from the saved
 * configuration and builds the platform and language lists. On OK it copies every field into
 * Global.jointConfig and saves it. In joint test mode it then asks the server for project
 * settings. OKClick is raised only if that succeeds; otherwise a message box shows why. Changing
 * the platform or language saves the choice straight away and raises plateformChanged or
 * languageChanged. SetLanguage(Language) reloads the label texts and then re-aligns the labels to
 * the new text widths.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Languages;
using NLog;
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace Notion.ProductionTools.UC
{
    public partial class UCJointConfig2 : UserControl
    {
        public UCJointConfig2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Raised from BtnCancel_Click with the button's own sender and arguments; the control does
        /// nothing else on cancel.
        /// </summary>
        public delegate void CancelEvent(object sender, EventArgs e);  //定义一个取消委托
        public event CancelEvent CancelClick;   //定义事件
        /// <summary>
        /// Raised from BtnOk_Click only after WriteToXML has saved the fields and, in joint test
        /// mode, the server check has passed.
        /// </summary>
        public delegate void OKEvent(object sender, EventArgs e);  //定义一个确定委托
        public event OKEvent OKClick;   //定义事件

        /// <summary>
        /// Set by SetLanguage(Language); it holds the last language object whose texts were bound
        /// to the labels.
        /// </summary>
        private Language m_Language { get; set; }

        private void JointConfig_Load(object sender, EventArgs e)
        {
            // The enum types are read before InitPlateFormList, which builds the platform list
            // from Global.typeHolder.PlatformTypeList.
            Global.ReadEnumTypeFromXML();
            ReadConfigFromXML();
            InitLanguageList();
            InitPlateFormList();
        }

        public void SetLanguage(Language lan)
        {
            // LoadJoint runs before BindText reads lan.jointConfigLan. SetLabelPos runs last
            // because the labels are AutoSize, so their widths change with the new text.
            m_Language = lan;
            m_Language.LoadJoint();
            BindText(m_Language);
            SetLabelPos();
        }

        private void SetLabelPos()
        {
            // Each label is right-aligned 2 px left of its input and placed 4 px below the input's
            // top. Example: cboPlateform.Left 131 and a 41 px label give x = 129 − 41 = 88 and y =
            // Top + 4.
            int left = cboPlateform.Left - 2;
            //Label lblPlateform
            lblPlateform.Location = new Point(left - lblPlateform.Width, cboPlateform.Top + 4);

            left = cboLanguage.Left - 2;
            //Label lblLanguage
            lblLanguage.Location = new Point(left - lblLanguage.Width, cboLanguage.Top + 4);

            left = txtCZY.Left - 2;
            //Label label_operator
            label_operator.Location = new Point(left - label_operator.Width, txtCZY.Top + 4);
            //Label label_deviceid
            left = txtSBBH.Left - 2;
            label_deviceid.Location = new Point(left - label_deviceid.Width, txtSBBH.Top + 4);
            // These four labels all use txtCZY's left edge, so they share one right edge in a
            // column. The networking label is aligned to the radio button's top without the 4 px
            // offset.
            left = txtCZY.Left - 2;
            label_login_jointmode.Location = new Point(left - label_login_jointmode.Width, radiobutton_yes.Top);
            label_workstation.Location = new Point(left - label_workstation.Width, txtGW.Top + 4);
            label_ipaddress.Location = new Point(left - label_ipaddress.Width, cbxJKDZ.Top + 4);
            label_batch.Location = new Point(left - label_batch.Width, txtPC.Top + 4);
        }

        private void BindText(Language lan)
        {
            label_operator.Text = lan.jointConfigLan.label_operator;
            label_deviceid.Text = lan.jointConfigLan.label_deviceid;
            label_login_jointmode.Text = lan.jointConfigLan.label_login_jointmode;
            label_workstation.Text = lan.jointConfigLan.label_workstation;
            label_ipaddress.Text = lan.jointConfigLan.label_ipaddress;
            label_batch.Text = lan.jointConfigLan.label_batch;
            btnOk.Text = lan.jointConfigLan.button_login_ok;
            btnCancel.Text = lan.jointConfigLan.button_login_cancel;
            radiobutton_yes.Text = lan.jointConfigLan.radiobutton_yes;
            radiobutton_no.Text = lan.jointConfigLan.radiobutton_no;
            lblLanguage.Text = lan.jointConfigLan.lblLanguage;
            lblPlateform.Text = lan.jointConfigLan.lblPlateform;

        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            String msg = "";
            // WriteToXML saves the fields before any server call, so they stay saved even when it
            // returns false and msg holds the reason.
            Boolean temp = WriteToXML(ref msg);
            if (temp)
            {
                if (OKClick != null)
                    OKClick(sender, e);
            }
            else
            {
                MessageBox.Show(msg, "Fail", MessageBoxButtons.OKCancel, MessageBoxIcon.Error);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            if (CancelClick != null)
                CancelClick(sender, e);
        }

        private void ReadConfigFromXML()
        {
            // Each key falls back to an empty string when it is absent; the same key names are
            // written back by WriteToXML.
            this.txtCZY.Text = SystemConfig.GetConfigData("Operator", string.Empty);
            this.txtSBBH.Text = SystemConfig.GetConfigData("DeviceID", string.Empty);
            this.txtGW.Text = SystemConfig.GetConfigData("WorkNumber", string.Empty);
            this.cbxJKDZ.Text = SystemConfig.GetConfigData("InterfaceAddress", string.Empty);
            String batch = SystemConfig.GetConfigData("Batch", string.Empty);
            this.txtPC.Text = batch == null ? "" : batch;
            // Only the exact text "YES" turns on joint test mode, which matches what WriteToXML
            // stores. The "no" button is set to the opposite, so exactly one button is checked.
            this.radiobutton_yes.Checked = "YES".Equals(SystemConfig.GetConfigData("JointTestMode", string.Empty));
            this.radiobutton_no.Checked = !this.radiobutton_yes.Checked;
        }

        //Combobox 列表自动宽度
        //请用combo.DropDown事件来自动调用这个方法：
        private void ComboBox_DropDown(object sender, EventArgs e)
        {
            // Widens the drop-down list, never the combo box itself, to fit the longest item.
            // Example: a 363 px box with an item measuring 380 px and no scrollbar gets a
            // DropDownWidth of 380.
            ComboBox senderComboBox = (ComboBox)sender;
            Graphics g = null;
            try
            {
                int width = senderComboBox.Width;
                g = senderComboBox.CreateGraphics();
                Font font = senderComboBox.Font;
                //checks if a scrollbar will be displayed.
                //If so, its width needs to be accounted for.
                int vertScrollBarWidth = (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems)
                    ? SystemInformation.VerticalScrollBarWidth : 0;

                int newWidth;
                foreach (object s in senderComboBox.Items) //Loop through list items and check size of each items.
                {
                    if (s != null)
                    {
                        newWidth = (int)g.MeasureString(s.ToString().Trim(), font).Width + vertScrollBarWidth;
                        if (width < newWidth)
                            width = newWidth; //set the width of the dropdown list to the width of largest item name.
                    }
                }
                senderComboBox.DropDownWidth = width;
            }
            catch { }
            finally
            {
                // Any exception during measuring is swallowed, leaving the old drop-down width,
                // but the Graphics object is still disposed here.
                if (g != null)
                    g.Dispose();
            }
        }

        private bool WriteToXML(ref String msg)
        {
            Global.jointConfig.JointTestMode = this.radiobutton_yes.Checked;
            // A disabled mode is stored as an empty string, not "NO"; ReadConfigFromXML treats
            // anything other than "YES" as off.
            SystemConfig.WriteConfigData("JointTestMode", Global.jointConfig.JointTestMode ? "YES" : "");

            Global.jointConfig.Operator = this.txtCZY.Text.Trim();
            SystemConfig.WriteConfigData("Operator", Global.jointConfig.Operator);

            Global.jointConfig.DeviceID = this.txtSBBH.Text.Trim();
            SystemConfig.WriteConfigData("DeviceID", Global.jointConfig.DeviceID);

            Global.jointConfig.WorkNumber = this.txtGW.Text.Trim();
            SystemConfig.WriteConfigData("WorkNumber", Global.jointConfig.WorkNumber);

            // List entries have the form "name：address" with a full-width colon, so only the text
            // after the first such colon is kept. Example: "A：xyz" becomes "xyz". Text typed
            // without that colon is only trimmed.
            if (this.cbxJKDZ.Text.Contains("："))
            {
                Global.jointConfig.InterfaceAddress = this.cbxJKDZ.Text.Split('：')[1];
            }
            else
            {
                Global.jointConfig.InterfaceAddress = this.cbxJKDZ.Text.Trim();
            }
            SystemConfig.WriteConfigData("InterfaceAddress", Global.jointConfig.InterfaceAddress);

            Global.jointConfig.Batch = this.txtPC.Text.Trim();
            SystemConfig.WriteConfigData("Batch", this.txtPC.Text.Trim());

            // The batch is appended to the query string as it is, after trimming.
            string fullurl = Global.jointConfig.InterfaceAddress + "/interface/getProConfig?batch=" + Global.jointConfig.Batch;
            if (Global.jointConfig.JointTestMode)
            {
                try
                {
                    Global.logger.Log(LogLevel.Info, "URL:" + fullurl);
                    HttpWebResponse resp = HttpRequestHelper.CreateGetHttpResponse(fullurl, 0, null, null);
                    string res = HttpRequestHelper.GetResponseString(resp);
                    Global.logger.Log(LogLevel.Info, "Response:" + res);

                    // An empty reply fails with a fixed message. After that, the reply's own "msg"
                    // field becomes the message whether or not the code is "200".
                    if (string.IsNullOrEmpty(res))
                    {
                        msg = "服务器异常：无数据返回.";
                        return false;
                    }

                    // A reply that is not a JSON object, or that lacks code, msg or data fields,
                    // throws. The catch below turns that into a generic server error.
                    JObject jReturn = (JObject)JsonConvert.DeserializeObject(res);
                    String code = jReturn["code"].ToString();
                    msg = jReturn["msg"].ToString();
                    if ("200" != code)
                    {
                        return false;
                    }

                    /// 向程序写入配置信息
                    Global.funSpotCheck = "1" == jReturn["data"]["funSpotCheck"].ToString();
                    Global.jointConfig.SubProjectName = jReturn["data"]["subProName"].ToString();
                    SystemConfig.WriteConfigData("SubProjectName", Global.jointConfig.SubProjectName);
                    Global.jointConfig.ProjectName = jReturn["data"]["proName"].ToString();
                    SystemConfig.WriteConfigData("ProjectName", Global.jointConfig.ProjectName);
                }
                catch (Exception ex)
                {
                    msg = "服务器异常：未能访问到指定服务器.";
                    Global.logger.Log(LogLevel.Info, "服务器Ex：" + ex.Message + "\r\n" + ex.ToString());
                    return false;
                }
            }
            else
            {
                // Offline mode makes no request and reuses the project names cached by the last
                // successful online check, or empty strings.
                Global.jointConfig.SubProjectName = SystemConfig.GetConfigData("SubProjectName", string.Empty);
                Global.jointConfig.ProjectName = SystemConfig.GetConfigData("ProjectName", string.Empty);
            }
            /// 通过以上操作，Subproject及Project属性已经包含了租户的定制化配置内容，不用再通过该页面手动设置

            return true;
        }

        private void InitPlateFormList()
        {
            this.cboPlateform.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (PlatformType item in Global.typeHolder.PlatformTypeList)
            {
                // These two platform types are left out of the list. The remaining items are added
                // in the order of PlatformTypeList.
                if (item == PlatformType.TypeAltair || item == PlatformType.TypeAltairMTK)
                {
                    continue;
                }
                cboPlateform.Items.Add(item.ToString());
            }
        }

        /// <summary>
        /// 设置界面控件的平台部分
        /// </summary>
        /// <param name="type">平台类型：高通、展讯、mtk</param>
        public void SetPlateForm(PlatformType type)
        {
            // The enum's integer value is used directly as the list index. Setting it to a
            // different index raises CboPlateform_SelectedIndexChanged, which saves the choice and
            // raises plateformChanged. The count check makes this do nothing before Load has
            // filled the list.
            if (cboPlateform.Items.Count > 0)
            {
                cboPlateform.SelectedIndex = (int)type;
            }
        }

        /// <summary>
        /// 界面用户手动改变平台后发生的事件
        /// </summary>
        /// <param name="changeType"></param>
        public delegate void PlateformChanged(PlatformType changeType);
        public event PlateformChanged plateformChanged;

        private void CboPlateform_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected index is cast back to PlatformType, and its numeric value is saved
            // under "PlateForm".
            PlatformType type = (PlatformType)cboPlateform.SelectedIndex;
            SystemConfig.WriteConfigData("PlateForm", Convert.ToInt32(type).ToString());

            plateformChanged(type);//触发平台切换方法 
        }

        public delegate void LanguageChanged(LanguageType changeType);
        public event LanguageChanged languageChanged;

        private void InitLanguageList()
        {
            cboLanguage.DropDownStyle = ComboBoxStyle.DropDownList;

            ///
            /// 初始化语言选择
            cboLanguage.Items.Add(LanguageType.Chinese.ToString());
            // Chinese is index 0 and English is index 1. SetLanguage(LanguageType) and
            // CboLanguage_SelectedIndexChanged convert between index and enum value with an offset
            // of one.
            cboLanguage.Items.Add(LanguageType.English.ToString());
        }
        /// <summary>
        /// 设置界面控件的语言部分
        /// </summary>
        /// <param name="type">语言类型：中文/英文</param>
        public void SetLanguage(LanguageType type)
        {
            if (cboLanguage.Items.Count > 0)
            {
                // Example: a type with value 2 selects index 1. This raises
                // CboLanguage_SelectedIndexChanged whenever the index actually changes.
                cboLanguage.SelectedIndex = (int)type - 1;
            }
        }

        private void CboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The language name is saved, the labels are redrawn through UpdateLanguage, and then
            // listeners are told.
            LanguageType type = (LanguageType)cboLanguage.SelectedIndex + 1;
            SystemConfig.WriteConfigData("Language", type.ToString());
            UpdateLanguage(type);
            languageChanged(type);//触发语言切换方法 
        }

        /// <summary>
        /// 更新语言信息（不含配置文件的重写过程)
        /// </summary>
        /// <param name="changeType"></param>
        private void UpdateLanguage(LanguageType changeType)
        {
            // bRedy is cleared before GetSingleInstance is asked for the new type. The result
            // becomes the global language and is bound back onto this control.
            Language.bRedy = false;
            Global.language = Language.GetSingleInstance(changeType);
            /// 修改界面上的语言
            this.SetLanguage(Global.language);
        }
    }
}
