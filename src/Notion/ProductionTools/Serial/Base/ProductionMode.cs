using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Platform;


using System.Net.NetworkInformation;

using Newtonsoft.Json.Linq;

namespace Notion.ProductionTools.Serial.Base
{
    /// <summary>
    /// Has no members.
    /// </summary>
    public class ProductionMode
    {
        public ProductionMode()
        { 
            
        }
    }
}
