namespace Data
{
    /// <summary>
    /// A value type holding one saved connection. Serial hosts use Address and SerialPortName, and
    /// network hosts use Hostname and Port.
    /// </summary>
    public struct HostValue
    {
        private int _id;
        private string _name;
        /// <summary>
        /// Stays null for network hosts. Saving a serial host reads its Value, so serial hosts must
        /// set it.
        /// </summary>
        private byte? _address;
        private string _serialPortName;
        private string _hostname;
        /// <summary>
        /// A network port number. For serial hosts it stays 0.
        /// </summary>
        private int _port;
        /// <summary>
        /// Unique Id
        /// </summary>
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Name for displaying host in controls
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Address for serial communication
        /// </summary>
        public byte? Address
        {
            get { return _address; }
            set { _address = value; }
        }
        /// <summary>
        /// Serial port name for serial communication
        /// </summary>
        public string SerialPortName
        {
            get { return _serialPortName; }
            set { _serialPortName = value; }
        }
        /// <summary>
        /// Hostname for TCP/IP communication
        /// </summary>
        public string Hostname
        {
            get { return _hostname; }
            set { _hostname = value; }
        }
        /// <summary>
        /// Port for TCP/IP communication
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }
    }
}
