/*
 * Holds boolean switches per radio technology plus analysis and other flags, all false after
 * construction.
 */
namespace Notion.ProductionTools.Config
{
    public class RFCheckCfg
    {
        public bool Gsm;

        public bool Td;

        public bool Lte;

        public bool NR;

        public bool Wcdma;

        public bool analysis;

        public bool aplp_rf_pd;

        public bool Flag;

        public RFCheckCfg()
        {
            Clear();
        }

        /// <summary>
        /// Sets six flags; aplp_rf_pd and Flag are not listed but start false as unassigned bool
        /// fields.
        /// </summary>
        private void Clear()
        {
            Gsm = false;
            Td = false;
            Lte = false;
            Wcdma = false;
            analysis = false;
            NR = false;
        }
    }
}
