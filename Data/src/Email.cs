/*
 * Holds the settings for sending mail: SMTP server name and port, login user and password, a
 * sender, two recipients and a Secure flag. Every property simply stores and returns its field
 * with no checks. An unset port therefore reads 0, Secure reads false and the strings read null.
 */
namespace Data
{
    public class Email
    {
        public Email()
        {
        }

        #region Fields
        private string _smtpServerName;
        private int _smtpServerPort;
        private string _user;
        private string _password;
        private string _from;
        /// <summary>
        /// The two recipients are separate fields rather than a list, and either may be left null.
        /// </summary>
        private string _to1;
        private string _to2;
        private bool _secure;
        #endregion

        //SmtpServerName
        public string SmtpServerName
        {
            get { return _smtpServerName; }
            set { _smtpServerName = value; }
        }
        //SmtpServerPort
        public int SmtpServerPort
        {
            get { return _smtpServerPort; }
            set { _smtpServerPort = value; }
        }
        //User
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }
        //Password
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }
        //From
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }
        //To1
        public string To1
        {
            get { return _to1; }
            set { _to1 = value; }
        }
        //To2
        public string To2
        {
            get { return _to2; }
            set { _to2 = value; }
        }
        //Secure
        public bool Secure
        {
            get { return _secure; }
            set { _secure = value; }
        }
    }
}
