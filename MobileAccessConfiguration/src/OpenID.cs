/*
 * Holds OpenID settings (issuer, client id, token algorithm, token secret and the user-name claim)
 * as data-contract strings. Each setter stores the value without checks and raises PropertyChanged
 * with the property's name through SetChanged; no defaults are set, so unset values read back as
 * null.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class OpenID : INotifyPropertyChanged
    {
        String _issuer;
        String _clientId;
        String _tokenAlgorithm;
        String _tokenSecret;
        String _userNameClaim;

        [DataMember]
        public String Issuer
        {
            get { return _issuer; }
            // The name passed to SetChanged must match the property name for bound views to
            // refresh.
            set { _issuer = value; SetChanged("Issuer"); }
        }

        [DataMember]
        public String ClientId
        {
            get { return _clientId; }
            set { _clientId = value; SetChanged("ClientId"); }
        }

        [DataMember]
        public String TokenAlgorithm
        {
            get { return _tokenAlgorithm; }
            set { _tokenAlgorithm = value; SetChanged("TokenAlgorithm"); }
        }


        [DataMember]
        public String TokenSecret
        {
            get { return _tokenSecret; }
            set { _tokenSecret = value; SetChanged("TokenSecret"); }
        }

        [DataMember]
        public String UserNameClaim
        {
            get { return _userNameClaim; }
            set { _userNameClaim = value; SetChanged("UserNameClaim"); }
        }

        #region Handling change

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached.
        /// </summary>
        void SetChanged(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }

}
