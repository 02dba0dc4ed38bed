// Stand-in for Microsoft's ADOX (Microsoft ADO Ext. for DDL and Security) and ADODB COM libraries.
// They are Windows-only COM components for Access databases, not served by any package registry.
// Only the members MDBHelper calls exist here; creating a database or opening a connection throws
// NotSupportedException, so MDBHelper reports "Access is not available on this machine" through its
// usual error paths.
using System;
using System.Collections.Generic;

namespace ADOX
{
    public enum DataTypeEnum
    {
        adInteger = 3,
        adVarWChar = 202
    }

    public enum KeyTypeEnum
    {
        adKeyPrimary = 1
    }

    internal static class AccessStandIn
    {
        public static NotSupportedException NotAvailable(string what)
        {
            return new NotSupportedException(what + ": ADOX/ADODB (Access COM) is Windows-only and not available on this machine.");
        }
    }

    public class Catalog
    {
        public object ActiveConnection { get; set; }

        public Tables Tables { get; } = new Tables();

        public object Create(string ConnectString)
        {
            throw AccessStandIn.NotAvailable("Catalog.Create");
        }
    }

    public class Tables
    {
        public void Append(object Item)
        {
            throw AccessStandIn.NotAvailable("Tables.Append");
        }
    }

    public class Table
    {
        public Catalog ParentCatalog { get; set; }

        public string Name { get; set; }

        public Columns Columns { get; } = new Columns();

        public Keys Keys { get; } = new Keys();
    }

    public class Column
    {
        public Catalog ParentCatalog { get; set; }

        public string Name { get; set; }

        public DataTypeEnum Type { get; set; }

        public Properties Properties { get; } = new Properties();
    }

    public class Columns : List<Column>
    {
        public void Append(object Item, DataTypeEnum Type = DataTypeEnum.adVarWChar, int DefinedSize = 0)
        {
            Column column = (Column)Item;
            column.Type = Type;
            Add(column);
        }
    }

    public class Keys
    {
        public void Append(object Item, KeyTypeEnum Type, object Column, string RelatedTable, string RelatedColumn)
        {
        }
    }

    public class Property
    {
        public object Value { get; set; }
    }

    public class Properties
    {
        private readonly Dictionary<object, Property> m_items = new Dictionary<object, Property>();

        public Property this[object Item]
        {
            get
            {
                Property property;
                if (!m_items.TryGetValue(Item, out property))
                {
                    property = new Property();
                    m_items[Item] = property;
                }
                return property;
            }
        }
    }
}

namespace ADODB
{
    public class Connection
    {
        public void Open(string ConnectionString, string UserID, string Password, int Options)
        {
            throw ADOX.AccessStandIn.NotAvailable("Connection.Open");
        }
    }
}
