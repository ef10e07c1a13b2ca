/*
 * Holds one named entry with a description, an integer id and an arbitrary tag object. Every
 * constructor ends up in the two-argument one, so name and description are always assigned, while
 * id stays 0 and tag stays null unless an overload that takes them is used.
 */
using System.Collections.Generic;

namespace CalviRo.Data.Dictionary
{
    public class Dictionary
    {
        int id;
        string name;
        string description;
        object tag;

        public Dictionary(string name, string description)
        {
            this.name = name;
            this.description = description;
        }

        public Dictionary(int id, string name, string description):
            this(name, description)
        {
            this.id = id;
        }

        public Dictionary(string name, string description, object tag):
            this(name, description)
        {
            this.tag = tag;
        }

        /// <summary>
        /// Chains through the tag overload, which chains on to the name overload, so all four
        /// values are set.
        /// </summary>
        public Dictionary(int id, string name, string description, object tag) :
            this(name, description, tag)
        {
            this.id = id;
        }

        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public object Tag
        {
            get { return this.tag; }
            set { this.tag = value; }
        }
    }
}
