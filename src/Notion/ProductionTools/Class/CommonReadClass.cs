namespace Notion.ProductionTools.Class
{
    /// <summary>
    /// CommonWrite 控件一行的内容：序号、标题、按钮文字和名称（点击时随 OKClick 传出）。
    /// </summary>
    public class CommonReadClass
    {
        public int Sort;
        public string Title;
        public string BtText;
        public string Name;

        public delegate bool JobHandler(string param, ref string msg);
        /// <summary>
        /// 这一行执行的任务：行的参数传入，返回任务的结果和msg
        /// </summary>
        public JobHandler Job;
    }
}
