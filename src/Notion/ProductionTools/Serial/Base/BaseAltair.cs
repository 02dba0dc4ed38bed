/*
 * Declares BaseAltair with only an empty parameterless constructor.
 */
using Notion.ProductionTools.Components;

namespace Notion.ProductionTools.Serial.Base
{
    public class BaseAltair
    {
        public BaseAltair()
        { 
            
        }
    }
}
