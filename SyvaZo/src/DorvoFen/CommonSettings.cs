/*
 * Returns the LongSqlCommandTimeoutSec app setting as whole seconds; int.Parse throws when the
 * setting is missing or not a number.
 */
using System.Configuration;

namespace DorvoFen
{
    public class CommonSettings
    {

        public static int GetLongSqlCommandTimeoutSec()
        {
            return int.Parse( ConfigurationManager.AppSettings.Get( "LongSqlCommandTimeoutSec" ) );
        }

    }
}
