using System.Collections.Generic;
using SettingsLib;
using System.Xml;
using System;



namespace Data
{
    /// <summary>
    /// Keeps the saved network and serial connections both in memory and in the XML file at
    /// ConfigurationSettings.HostsDocumentPath. The list and the document are static, so they are
    /// shared by all instances.
    /// </summary>
    public sealed class HostsCollection
    {
        private static volatile HostsCollection _instance;
        private static IList<HostValue> _hostsList;

        /// <summary>
        /// Constructor
        /// </summary>
        public HostsCollection()
        {
        }

        private static object syncRoot = new Object();

        private static XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };

        public static HostsCollection Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            // The list is created only on the first call to Instance. Touching
                            // HostsList or Count before that would see a null list.
                            _hostsList = new List<HostValue>();
                            _instance = new HostsCollection();
                        }
                    }
                }
                return _instance;
            }
        }

        #region Public properties

        /// <summary>
        /// List<> of recent hosts
        /// </summary>
        public IList<HostValue> HostsList
        {
            get { return _hostsList; }
            set { _hostsList = value; }
        }
        public int Count
        {
            get
            {
                return _hostsList.Count;
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Writes the node to disk before the item is added to the list; the node keeps the item's
        /// own Id, the one RemoveFromHostFile matches.
        /// </summary>
        private void AddInHostFileNetworkItem(HostValue hostItem)
        {
            XmlNode hostItemNode = xmlDoc.CreateNode(XmlNodeType.Element, "host_item", null);
            XmlAttribute att = xmlDoc.CreateAttribute("host_type");
            att.Value = "Network";
            hostItemNode.Attributes.Append(att);
            att = xmlDoc.CreateAttribute("host_id");
            att.Value = hostItem.Id.ToString();
            hostItemNode.Attributes.Append(att);
            XmlNode nameNode = xmlDoc.CreateElement("host_name");
            nameNode.InnerText = hostItem.Name;
            XmlNode hostNode = xmlDoc.CreateElement("host_hostname");
            hostNode.InnerText = hostItem.Hostname;
            XmlNode portNode = xmlDoc.CreateElement("host_port");
            portNode.InnerText = hostItem.Port.ToString();
            hostItemNode.AppendChild(nameNode);
            hostItemNode.AppendChild(hostNode);
            hostItemNode.AppendChild(portNode);
            AppendToHostFile(hostItemNode);
        }
        private void AddInHostFileSerialItem(HostValue hostItem)
        {
            XmlNode hostItemNode = xmlDoc.CreateNode(XmlNodeType.Element, "host_item", null);
            XmlAttribute att = xmlDoc.CreateAttribute("host_type");
            att.Value = "Serial";
            hostItemNode.Attributes.Append(att);
            att = xmlDoc.CreateAttribute("host_id");
            att.Value = hostItem.Id.ToString();
            hostItemNode.Attributes.Append(att);
            XmlNode nameNode = xmlDoc.CreateElement("host_name");
            nameNode.InnerText = hostItem.Name;
            XmlNode addressNode = xmlDoc.CreateElement("host_address");
            // Address must have a value, because reading Value on an empty nullable throws here.
            addressNode.InnerText = hostItem.Address.Value.ToString();
            XmlNode portNameNode = xmlDoc.CreateElement("host_portname");
            portNameNode.InnerText = hostItem.SerialPortName;
            hostItemNode.AppendChild(nameNode);
            hostItemNode.AppendChild(addressNode);
            hostItemNode.AppendChild(portNameNode);
            AppendToHostFile(hostItemNode);
        }
        /// <summary>
        /// Appends a host node to the document and saves it.
        /// </summary>
        private void AppendToHostFile(XmlNode hostItemNode)
        {
            // A document without a root, as after loading a missing file, gets one first.
            if (xmlDoc.DocumentElement == null)
            {
                xmlDoc.AppendChild(xmlDoc.CreateElement("recent_hosts_collection"));
            }
            xmlDoc.DocumentElement.AppendChild(hostItemNode);
            xmlDoc.Save(ConfigurationSettings.HostsDocumentPath);
        }
        private void RemoveFromHostFile(HostValue hostItem)
        {
            XmlNodeList nodeList = xmlDoc.SelectNodes("/recent_hosts_collection/host_item");
            if (nodeList != null)
                foreach (XmlNode node in nodeList)
                {
                    // Matching uses the host_id attribute, so every node with that id is removed.
                    if (node.Attributes["host_id"].InnerText == hostItem.Id.ToString())
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }
            xmlDoc.Save(ConfigurationSettings.HostsDocumentPath);
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Method load document of recent host items
        /// </summary>
        public void LoadHosts()
        {
            try
            {
                // Loading appends to the current list without clearing it. Calling this twice
                // duplicates every entry.
                xmlDoc.Load(ConfigurationSettings.HostsDocumentPath);
                XmlNodeList nodeList = xmlDoc.SelectNodes("/recent_hosts_collection/host_item");
                if (nodeList != null)
                    foreach (XmlNode node in nodeList)
                    {
                        HostValue item = new HostValue();
                        item.Id = Convert.ToInt32(node.Attributes["host_id"].InnerText);
                        item.Name = node["host_name"].InnerText;
                        // Any type other than "Serial" is read as a network host.
                        if (node.Attributes["host_type"].Value == "Serial")
                        {
                            item.Address = Convert.ToByte(node["host_address"].InnerText);
                            item.SerialPortName = node["host_portname"].InnerText;
                        }
                        else
                        {
                            item.Hostname = node["host_hostname"].InnerText;
                            item.Port = Convert.ToInt32(node["host_port"].InnerText);
                        }
                        _hostsList.Add(item);
                    }
            }
            catch
            {
                
            }
        }
        /// <summary>
        /// Adds Network HostItem to RHC
        /// </summary>
        /// <param name="item">Network host item</param>
        public void AddNetworkItem(HostValue item)
        {
            AddInHostFileNetworkItem(item);
            _hostsList.Add(item);
        }
        /// <summary>
        /// Adds Serial HostItem to RHC
        /// </summary>
        /// <param name="item">Serial host item</param>
        public void AddSerialItem(HostValue item)
        {
            AddInHostFileSerialItem(item);
            _hostsList.Add(item);
        }

        /// <summary>
        /// Clear Recent Host Items from List and XML
        /// </summary>
        public void Clear()
        {
            // The file is saved with an empty collection, so a later load finds no hosts.
            xmlDoc.RemoveAll();
            xmlDoc.AppendChild(xmlDoc.CreateElement("recent_hosts_collection"));
            xmlDoc.Save(ConfigurationSettings.HostsDocumentPath);
            _hostsList.Clear();
        }
        /// <summary>
        /// Determines whether an element is in the IList<HostValue>.
        /// </summary>
        /// <param name="item">The object to locate in the IList<HostValue>. For reference types, the value cannot be null.</param>
        /// <returns>true if item is found in the IList<HostValue>; otherwise, false.</returns>
        public bool Contains(HostValue item)
        {
            // HostValue is a struct, so Contains compares all of its fields, not only the Id.
            return _hostsList.Contains(item);
        }
        /// <summary>
        /// Copies the entire RHC (IList<HostValue>) to a compatible one-dimensional array, starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from IList<HostValue>. The Array must have zero-based indexing.</param>
        /// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
        public void CopyTo(HostValue[] array, int arrayIndex)
        {
            _hostsList.CopyTo(array, arrayIndex);
        }
        /// <summary>
        /// Removes the first occurrence of a specific HostItem from the RHC (IList<HostValue>).
        /// </summary>
        /// <param name="item">The object to remove from the RHC. he value can be null for a reference type.</param>
        /// <returns>true if item was successfully removed from the RHC (IList<HostValue>); otherwise, false. This method also returns false if item is not found in the original IList<HostValue>.</returns>
        public bool Remove(HostValue item)
        {
            // The file is changed first, using the item's Id, while the list removal matches on
            // all fields.
            RemoveFromHostFile(item);
            return _hostsList.Remove(item);
        }

        #endregion
    }
}
