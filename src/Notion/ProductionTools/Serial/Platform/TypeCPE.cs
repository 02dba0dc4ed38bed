/*
 * Declares TypeCPE, deriving from AbstractCPEHttp and implementing IFrameworkFuntion, with an
 * empty constructor.
 */
using Newtonsoft.Json.Linq;
using Notion.ProductionTools.Serial.Base;

namespace Notion.ProductionTools.Serial.Platform
{
    public class TypeCPE : AbstractCPEHttp, IFrameworkFuntion
    {
        public TypeCPE()
        { 
            
        }
    }
}
