namespace Data.Dictionary
{
    /// <summary>
    /// A general id, name and description triple used as a combo box item. Unlike the lists above,
    /// its id may be any object.
    /// </summary>
    public class DictionaryItem
    {
        /// <summary>
        /// Id of item in dictionary
        /// </summary>
        private object _id;
        /// <summary>
        /// Name of item in dictionary
        /// </summary>
        private string _name;
        /// <summary>
        /// Description of item in dictionary
        /// </summary>
        private string _description;
        
        /// <summary>
        /// Constructor (without description)
        /// </summary>
        /// <param name="id">Id of item in dictionary</param>
        /// <param name="name">Name of item in dictionary</param>
        public DictionaryItem(object id, string name)
        {
            _id = id;
            _name = name;
        }
        /// <summary>
        /// Constructor (with description)
        /// </summary>
        /// <param name="id">Id of item in dictionary</param>
        /// <param name="name">Name of item in dictionary</param>
        public DictionaryItem(object id, string name, string description)
        {
            _id = id;
            _name = name;
            _description = description;
        }

        /// <summary>
        /// Constructor (without id)
        /// </summary>
        /// <param name="name">Name of item in dictionary</param>
        /// <param name="description">Description of item in dictionary</param>
        public DictionaryItem(string name, string description)
        {
            // When this constructor is used, Id is null, so code that reads Id must allow for
            // that.
            _id = null;
            _name = name;
            _description= description;
        }

        /// <summary>
        /// Id of item in dictionary
        /// </summary>
        public object Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Name of item in dictionary
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Description of item in dictionary
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Method override for display in ComboBox
        /// </summary>
        /// <returns>Name</returns>
        public override string ToString()
        {
            // Combo boxes show this value. If Name is null, the item shows as an empty entry.
            return _name;
        }
    }
}
