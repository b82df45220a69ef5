/*
 * Represents a signed-in user as an IIdentity that always reports itself authenticated under a
 * fixed authentication type, carrying the given name and a user Guid.
 */
using System;

namespace Common
{
    public class Identity: System.Security.Principal.IIdentity
    {
        private string name;
        private Guid userGuid;
        public Identity(string name, Guid userGuid)
        {
            this.name = name;
            this.userGuid = userGuid;
        }

        #region IIdentity Members

        public string AuthenticationType
        {
            get { return "TelneTia"; }
        }

        public bool IsAuthenticated
        {
            get { return true; }
        }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Not part of IIdentity; callers must hold this class, not the interface, to read it.
        /// </summary>
        public Guid UserGuid
        {
            get { return userGuid; }
        }

        #endregion
    }
}
