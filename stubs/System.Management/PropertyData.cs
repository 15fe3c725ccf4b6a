// Stand-in for WMI's PropertyData: one property's name and value.
namespace System.Management
{
    public class PropertyData
    {
        public PropertyData(string sName, object objValue)
        {
            Name = sName;
            Value = objValue;
        }

        public string Name { get; }

        public object Value { get; }
    }
}
