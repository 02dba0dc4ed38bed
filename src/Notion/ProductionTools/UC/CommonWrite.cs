/*
 * Shows one numbered command row built from a CommonReadClass: its Sort, Title and BtText fill the
 * labels and button, and a text box takes the argument. A button click first raises OKClick with
 * the row's Name, then passes the trimmed text to the class's Job and reports the outcome through
 * showEvent; the control's Load is forwarded to loadEvent.
 */
using System;
using System.Windows.Forms;
using Notion.ProductionTools.Class;
using Notion.ProductionTools.Languages;


namespace Notion.ProductionTools.UC
{
    public partial class CommonWrite : UserControl
    {
        #region 属性参数

        public CommonReadClass _thisclass;
        /// <summary>
        /// Mirrors the text box on each change without trimming; Job itself receives the trimmed
        /// text read straight from the box.
        /// </summary>
        public string param = "";
        public delegate void OKEvent(object sender, EventArgs e,string name);
        public delegate void LoadEvent(object sender, EventArgs e);
        public delegate void ShowEvent(string type, AllEnum.MsgType info);
        public event OKEvent OKClick;
        public event LoadEvent loadEvent;
        public event ShowEvent showEvent;

        #endregion

        public CommonWrite(CommonReadClass sclass)
        {
            InitializeComponent();
            _thisclass = sclass;
          
            // A Sort of 19 shows as "19.".
            lbsort.Text =  _thisclass.Sort.ToString()+".";
            lbtitle.Text = _thisclass.Title;
            button_cmd.Text = _thisclass.BtText;
            
        }

        private void CommonRead_Load(object sender, EventArgs e)
        {
            if (loadEvent != null)        loadEvent(sender,e);
        }

        private void button_cmd_Click(object sender, EventArgs e)
        {
            if (OKClick!=null)
            {
                // Raised before the job runs, so handlers see the click even when Job then fails.
                OKClick(sender, e, _thisclass.Name);
            }
    
            string msg = "";
            bool succ = sendcmd(ref msg);
            if (succ)
            {
                if (showEvent != null) showEvent("write " + this.tbparam.Text.Trim() + " success", AllEnum.MsgType.Info);
            }
            else
            {
                // Only the fixed text "error" reaches listeners; the msg filled by Job stays
                // local.
                if (showEvent != null) showEvent("error", AllEnum.MsgType.Error);
            }
        }

        /// <summary>
        /// 执行这一行的任务（CommonReadClass.Job），返回任务的结果和msg
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool sendcmd(ref string msg)
        {
            return this._thisclass.Job(this.tbparam.Text.Trim(), ref msg);
        }

        private void tbparam_TextChanged(object sender, EventArgs e)
        {
            param = tbparam.Text;
        }
    }
}
