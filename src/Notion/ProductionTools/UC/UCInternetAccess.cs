/*
 * Shows network status for one station: a gateway string in a read-only text box, a green or red
 * connection light, and a result image chosen from an outcome code and the current language.
 * Callers push state in through the three setters. The control keeps no state apart from what its
 * child controls display.
 */
using System;
using System.Windows.Forms;
using Notion.ProductionTools.AllEnum;

namespace Notion.ProductionTools.UC
{
    public partial class UCInternetAccess : UserControl
    {
        public UCInternetAccess()
        {
            InitializeComponent();
        }

        public void SetGateway(string text)
        {
            txtGateway.Text = text;
        }

        public void SetLightStatus(Boolean connect)
        {
            if (connect)
            {
                picture_netstate.Image = global::Notion.ProductionTools.Resource.greenLed;
            }
            else
            {
                picture_netstate.Image = global::Notion.ProductionTools.Resource.redLed;
            }
        }

        /// <param name="result">-1:停输 1:联网成功 0:联网失败</param>
        public void SetResult(int result)
        {
            // Only 1 and 0 pick the success or failure image; any other code, such as -1 or 5,
            // falls through to the neutral image.
            if (1 == result)
            {
                // Any language other than Chinese gets the English image. The language is read
                // when this method runs, so an image already shown does not change until SetResult
                // is called again.
                if (Global.languageType == LanguageType.Chinese)
                {
                    pBox.Image = Resource.succ_cn;
                }
                else
                {
                    pBox.Image = Resource.succ_en;
                }
            }
            else if (result == 0)
            {
                if (Global.languageType == LanguageType.Chinese)
                {
                    pBox.Image = Resource.fail_cn;
                }
                else
                {
                    pBox.Image = Resource.fail_en;
                }
            }
            else
            {
                pBox.Image = Resource.normal;
            }
        }

        private void UCInternetAccess_Load(object sender, EventArgs e)
        {
        }
    }
}
