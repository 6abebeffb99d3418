/*
 * Holds a user name and password together with an authentication type. All three values are set
 * only in the constructors and cannot be changed from outside.
 */
using System;

namespace BestHTTP.Authentication
{
    public sealed class Credentials
    {
        public AuthenticationTypes Type { get; private set; }
        public string UserName { get; private set; }
        public string Password { get; private set; }

        /// <summary>
        /// The two-argument form sets Type to AuthenticationTypes.Unknown.
        /// </summary>
        public Credentials(string userName, string password)
            : this (AuthenticationTypes.Unknown, userName, password)
        {}

        public Credentials (AuthenticationTypes type, string userName, string password)
        {
            this.Type = type;
            this.UserName = userName;
            this.Password = password;
        }
    }
}
