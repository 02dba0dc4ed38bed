/*
 * Builds the main window, which has a file menu, a network status panel, a column of job rows and
 * a timestamped message list. The constructor first loads every language text, then lays out the
 * controls, binds their captions, pings the gateway and builds the rows, in that order. The config
 * dialog from CreateConfig feeds changes back: a platform or language change rebuilds the rows,
 * and closing the dialog re-pings the gateway. Each row's job runs inside a wrapper that reports
 * its outcome to ShowMsg.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Notion.ProductionTools.AllEnum;
using Notion.ProductionTools.Class;
using Notion.ProductionTools.Languages;
using Notion.ProductionTools.UC;

namespace Notion.ProductionTools
{
    /// <summary>
    /// 主窗口：文件菜单、联网状态、功能行和消息列表
    /// </summary>
    public partial class FrmMain : Form
    {
        public MenuStrip menu = new MenuStrip();
        public ToolStripMenuItem menuFile = new ToolStripMenuItem();
        public ToolStripMenuItem menuConfig = new ToolStripMenuItem();
        public UCInternetAccess internetAccess = new UCInternetAccess();
        public FlowLayoutPanel rows = new FlowLayoutPanel();
        public ListBox lstMsg = new ListBox();
        /// <summary>
        /// Last network result from a config dialog closed with OK; -1 until then.
        /// </summary>
        private int netResult = -1;
        /// <summary>
        /// Sort number given to the last added row; LoadRows resets it so each rebuild numbers rows
        /// from 1.
        /// </summary>
        private int rowCount;

        public FrmMain()
        {
            // Global.language must already be set by Global.LoadConfig; BindText below reads texts
            // that are loaded here.
            LoadTexts(Global.language);
            ClientSize = new Size(900, 620);
            StartPosition = FormStartPosition.CenterScreen;

            menu.Items.Add(menuFile);
            menuFile.DropDownItems.Add(menuConfig);
            menuConfig.Click += (s, e) => ShowConfig();
            rows.Location = new Point(8, 32);
            rows.Size = new Size(480, 580);
            rows.AutoScroll = true;
            rows.FlowDirection = FlowDirection.TopDown;
            rows.WrapContents = false;
            internetAccess.Location = new Point(496, 32);
            lstMsg.Location = new Point(496, 214);
            lstMsg.Size = new Size(396, 398);
            lstMsg.HorizontalScrollbar = true;
            Controls.AddRange(new Control[] { rows, internetAccess, lstMsg, menu });
            MainMenuStrip = menu;

            BindText();
            RefreshNetState();
            LoadRows();
        }

        /// <summary>
        /// 加载程序使用的全部语言文本
        /// </summary>
        public static void LoadTexts(Language lan)
        {
            lan.LoadMsg();
            lan.LoadMenu();
            lan.LoadConfig();
            lan.LoadJoint();
            lan.LoadSSH();
            lan.LoadWorkStation();
            lan.LoadWriteNumber();
            lan.LoadFuncTest();
            lan.LoadUpgradeLan();
        }

        void BindText()
        {
            Text = Global.language.workStationLan.FormText;
            menuFile.Text = Global.language.menuLan.menuFile;
            menuConfig.Text = Global.language.menuLan.ConfigFile;
        }

        void RefreshNetState()
        {
            internetAccess.SetGateway(Global.sshConfig.Gateway);
            // The ping runs on the UI thread, so building the form and closing the config dialog
            // can each wait up to the 1 s ping timeout.
            internetAccess.SetLightStatus("Success" == Global.PingResult(Global.sshConfig.Gateway));
            internetAccess.SetResult(netResult);
        }

        public void ShowConfig()
        {
            // The FormClosed handler from CreateConfig runs before ShowDialog returns, so the
            // status panel is updated before the dialog is disposed.
            using (FrmConfig frm = CreateConfig())
            {
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// 配置窗口：平台或语言变化时重建功能行并重新显示文本，确定后刷新联网状态
        /// </summary>
        public FrmConfig CreateConfig()
        {
            FrmConfig frm = new FrmConfig();
            frm.PlatformChanged += type => LoadRows();
            frm.LanguageChanged += () => { BindText(); LoadRows(); };
            frm.FormClosed += (s, e) =>
            {
                // On cancel the previous netResult is kept, but the gateway is still pinged again
                // because it may have been edited.
                if (frm.OkPressed) netResult = frm.NetResult;
                RefreshNetState();
            };
            return frm;
        }

        /// <summary>
        /// 增加一行功能：执行行的参数对应的任务，结果和msg显示在消息列表
        /// </summary>
        public CommonWrite AddRow(string title, string btText, CommonReadClass.JobHandler job)
        {
            CommonReadClass item = new CommonReadClass();
            // The first row after a rebuild gets Sort 1, the next gets 2, and so on.
            item.Sort = ++rowCount;
            item.Title = title;
            item.BtText = btText;
            item.Name = title;
            // This wrapper turns an exception from the job into a failure that shows the exception
            // message, so the row only ever sees a bool and msg.
            item.Job = (string param, ref string msg) =>
            {
                bool succ;
                try
                {
                    succ = job(param, ref msg);
                }
                catch (Exception ex)
                {
                    succ = false;
                    msg = ex.Message;
                }
                // A job titled "Read IMEI" that returns false with msg "timeout" shows as "…
                // [Error] Read IMEI: timeout".
                ShowMsg(item.Title + ": " + msg, succ ? MsgType.Info : MsgType.Error);
                return succ;
            };
            CommonWrite row = new CommonWrite(item);
            // The row's own messages go to the same list.
            row.showEvent += ShowMsg;
            rows.Controls.Add(row);
            return row;
        }

        public void ShowMsg(string text, MsgType type)
        {
            // A line reads, for example, "14:03:07 [Error] text"; Info messages carry no tag.
            lstMsg.Items.Add(DateTime.Now.ToString("HH:mm:ss ") + (type == MsgType.Error ? "[Error] " : "") + text);
            // Keeps the newest entry in view.
            lstMsg.TopIndex = lstMsg.Items.Count - 1;
        }

        /// <summary>
        /// 按当前平台重建功能行
        /// </summary>
        void LoadRows()
        {
            rows.Controls.Clear();
            rowCount = 0;
            AddJobRows();
        }

        /// <summary>
        /// Declared partial, so the rows come from another part of this class; if no part
        /// implements it, the call compiles to nothing and the panel stays empty.
        /// </summary>
        partial void AddJobRows();
    }
}
