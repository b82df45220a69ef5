/*
 * Pairs an Identity with the integer codes of the operations the user may perform; access checks
 * go through CheckAccess, since IsInRole always answers false.
 */
using System;

namespace Common
{
    public class Principal: System.Security.Principal.IPrincipal
    {
        private Identity identity;
        private int[] operations;
        public Principal(Identity identity, int[] operations)
        {
            this.identity = identity;
            this.operations = operations;
        }

        #region IPrincipal Members

        public System.Security.Principal.IIdentity Identity
        {
            get { return identity; }
        }

        public bool IsInRole(string role)
        {
            // no roles support in TelneTia
            return false;
        }

        public bool CheckAccess(Operations operation)
        {
            // BinarySearch gives correct answers only if the operations array is sorted ascending;
            // a nonnegative index means the code was found.
            return Array.BinarySearch(operations, (int)operation) >= 0;
        }

        #endregion
    }
}
