/*
 * Holds a single name string behind a plain get/set property.
 */
namespace Platform.Model
{
    public class Item
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
