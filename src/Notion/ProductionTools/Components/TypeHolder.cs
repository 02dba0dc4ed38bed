using System.Collections.Generic;

namespace Notion.ProductionTools.Components
{
    /// <summary>
    /// 从 PlatformType.xml 读出的枚举列表（Global.ReadEnumTypeFromXML 填充）。
    /// </summary>
    public class TypeHolder
    {
        public List<PlatformType> PlatformTypeList = new List<PlatformType>();
    }
}
