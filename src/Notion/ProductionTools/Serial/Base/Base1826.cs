/*
 * Declares Base1826, which holds only an empty parameterless constructor.
 */
using Notion.ProductionTools.Components;
using Notion.ProductionTools.Serial.Platform;

using Renci.SshNet;
using Renci.SshNet.Common;


using System.Net.NetworkInformation;

using Newtonsoft.Json.Linq;

namespace Notion.ProductionTools.Serial.Base
{
    public class Base1826
    {
        public Base1826()
        {
            
        }
    }
}
