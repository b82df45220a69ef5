/*
 * Builds naming patterns for generated file names and formats field values by per-field masks.
 * GeneratePattern joins a prefix, per-field constants, field names and parenthesized masks into
 * one pattern string. ApplyMaskToField turns one value into text by rules that depend on the
 * value's type, and the Validate*Mask methods check a mask by formatting sample values with it.
 * VerifyInvalidCharacters rejects and RemoveIllegalCharacters strips the characters in the shared
 * IllegalCharacters list.
 */
using System;
using System.Linq;
using System.Text;

namespace SyvaZo.TelneTia.DataObjects
{
    /// <summary>
    /// Class that generates custom file names based on the supplied levels and constants.
    /// </summary>
    public class CustomNameGenerator
    {
        #region Public methods

        /// <summary>
        /// Throws DorvoFen.ArgumentException at the first illegal character found and otherwise
        /// returns normally.
        /// </summary>
        public static void VerifyInvalidCharacters( string newValue )
        {
            foreach
            (
                string invalidChar
                    in
                IllegalCharacters
            )
            {
                if
                    ( newValue.Contains( invalidChar ) )
                {
                    throw new DorvoFen.ArgumentException( "Invalid character used for naming pattern constant!" );
                }
            }
        }

        /// <summary>
        /// Interleaves field names with constants for the needs of the import and print module.
        /// </summary>
        /// <param name="prefix">Prefix constant (always printed)</param>
        /// <param name="constants">Array of constants that should come before the corresponding field name, or empty.</param>
        /// <param name="fieldNames">Array of field names corresponding to the list of supplied constants.</param>
        /// <param name="suffix">Suffix constants (always printed)</param>
        /// <returns>Generated pattern</returns>
        public static string GeneratePattern( string prefix, string[] constants, string[] fieldNames, string[] fieldMasks,
            string suffix )
        {
            // Both constants and fieldMasks are indexed by field position, so each needs at least
            // as many entries as fieldNames. Example: prefix "", constants {"", "_"}, fieldNames
            // {"Name", "Year"}, masks {null, "LL"} give "Name" then "_Year(LL)", that is
            // "Name_Year(LL)". With prefix "P-" the result is "P-Name_Year(LL)".
            StringBuilder pattern = new StringBuilder();

            // add prefix as beginning
            pattern.Append( prefix );

            // Go over all fields.
            for ( int i = 0; i < fieldNames.Length; i++ )
            {
                // First field without prefix doesn't need the constant added.
                if ( i == 0 && string.IsNullOrEmpty( prefix ) )
                {
                    // constants[0] is skipped only when there is no prefix; with a prefix, the
                    // first field gets its constant like the others.
                    pattern.Append( fieldNames[ i ] + AppendMask( fieldMasks[ i ] ) );
                }
                else
                {

                    // Add the constant and field name.
                    pattern.Append
                    (
 constants[ i ] + fieldNames[ i ] + AppendMask( fieldMasks[ i ] )
                    );
                }
            }
            // Append the suffix
            pattern.Append( suffix );
            return pattern.ToString();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Wraps the mask in parentheses
        /// </summary>
        /// <param name="fieldMask"></param>
        /// <returns></returns>
        private static string AppendMask( string fieldMask )
        {
            // A null or empty mask adds nothing, so an unmasked field appears as a bare name.
            if ( string.IsNullOrEmpty( fieldMask ) ) return string.Empty;
            return "(" + fieldMask + ")";
        }


        /// <summary>
        /// Formats a value by its runtime type: string, decimal, int, long, DateTime or bool. Any
        /// other type, and null, reaches the final throw of DorvoFen.InvalidOperationException with
        /// ErrorCode.InvalidArgument.
        /// </summary>
        public static string ApplyMaskToField( object fieldValue, string mask )
        {
            string fieldValueStringRepresentation = string.Empty;
            if ( fieldValue is string )
            {
                string fVal = fieldValue as string;
                if ( string.IsNullOrEmpty( mask ) ) return fVal;

                int stringLength = fVal.Length;
                // A mask longer than the value is cut to the value's length, so the L and R spans
                // cannot reach past the end.
                if ( mask.Length > stringLength )
                {
                    mask = mask.Substring( 0, stringLength );
                }

                // The span from the first to the last L sets how many leading characters are kept;
                // only the span's length counts, not where it sits. Example: value "ABCDEFG" with
                // mask "LLRR" gives Substring(0, 2) = "AB".
                int leftmostChar = mask.IndexOf
                    ( 'L' );
                if ( leftmostChar != -1 )
                {
                    int rightmostChar =
                        mask.LastIndexOf( 'L' );
                    if ( rightmostChar != -1 && leftmostChar < fVal.Length && rightmostChar < fVal.Length )
                    {
                        fieldValueStringRepresentation
                            = fVal.Substring( 0,
                            rightmostChar - leftmostChar + 1 );
                    }
                }

                // The R span likewise sets how many trailing characters are appended. For "LLRR"
                // it runs from 2 to 3, length 2, giving "FG" and the result "ABFG". A mask with
                // neither letter yields an empty string.
                leftmostChar = mask.IndexOf( 'R' );
                if ( leftmostChar != -1 )
                {
                    int rightmostChar = mask.LastIndexOf( 'R' );
                    int length = rightmostChar - leftmostChar + 1;
                    if ( rightmostChar != -1 && length <= fVal.Length && rightmostChar < fVal.Length )
                    {
                        fieldValueStringRepresentation
                            += fVal.Substring( fVal.Length - length, length );
                    }
                }
                return fieldValueStringRepresentation;
            }
            else if ( fieldValue is decimal )
            {
                bool brackets = false;
                // Parentheses ask for negative values to be bracketed. They count only when both
                // are present and are removed before the rest of the mask is used as a .NET custom
                // numeric format.
                if ( !string.IsNullOrEmpty( mask ) && mask.Contains( "(" ) && mask.Contains( ")" ) )
                {
                    brackets = true;
                    mask = mask.Replace( "(", string.Empty );
                    mask = mask.Replace( ")", string.Empty );
                }
                decimal decVal = ( decimal )fieldValue;
                // Without a mask the value is formatted with "#0": at least one digit and no
                // decimals.
                if ( string.IsNullOrEmpty( mask ) ) mask = "#0";
                // 9 is accepted as a digit placeholder and turned into #, so "999.99" becomes
                // "###.##".
                mask = mask.Replace( '9', '#' );
                if ( mask.Contains( "+" ) || mask.Contains( "-" ) )
                {
                    // When the mask has "-", this branch is taken even if it also has "+".
                    // Positive values get a leading space, matching the width of the minus sign
                    // that ToString gives negatives, and zero gets no prefix.
                    if ( mask.Contains( "-" ) )
                    {
                        mask = mask.Replace( "-", string.Empty );
                        fieldValueStringRepresentation = decVal.ToString( mask );
                        if ( decVal > 0 )
                        {
                            fieldValueStringRepresentation = " " +
                                fieldValueStringRepresentation;
                        }
                    }

                    else
                    {
                        // A positive value gets an explicit plus sign. Example: 13.5 with "+9.9"
                        // is formatted with "#.#" to "13.5" and returned as "+13.5".
                        mask = mask.Replace( "+", string.Empty );
                        fieldValueStringRepresentation = decVal.ToString( mask );
                        if ( decVal > 0 )
                        {
                            fieldValueStringRepresentation = "+" +
                                fieldValueStringRepresentation;
                        }
                    }
                }
                else
                {
                    fieldValueStringRepresentation = decVal.ToString( mask );
                }
                // The brackets wrap text that already holds the minus sign: -3 with "(99)" is
                // formatted with "##" to "-3" and returned as "(-3)".
                if ( decVal < 0 )
                {
                    if ( brackets )
                    {
                        fieldValueStringRepresentation = "(" + fieldValueStringRepresentation + ")";
                    }
                }
                return fieldValueStringRepresentation;
            }
            else if ( fieldValue is int )
            {
                // The int branch follows the same mask rules as the decimal branch.
                bool brackets = false;
                if ( !string.IsNullOrEmpty( mask ) && mask.Contains( "(" ) && mask.Contains( ")" ) )
                {
                    brackets = true;
                    mask = mask.Replace( "(", string.Empty );
                    mask = mask.Replace( ")", string.Empty );
                }
                int intVal = ( int )fieldValue;
                if ( string.IsNullOrEmpty( mask ) ) mask = "#0";
                mask = mask.Replace( '9', '#' );
                if ( mask.Contains( "+" ) || mask.Contains( "-" ) )
                {
                    if ( mask.Contains( "-" ) )
                    {
                        mask = mask.Replace( "-", string.Empty );
                        fieldValueStringRepresentation = intVal.ToString( mask );
                        if ( intVal > 0 )
                        {
                            fieldValueStringRepresentation = " " +
                                fieldValueStringRepresentation;
                        }
                    }
                    else
                    {
                        mask = mask.Replace( "+", string.Empty );
                        fieldValueStringRepresentation = intVal.ToString( mask );
                        if ( intVal > 0 )
                        {
                            fieldValueStringRepresentation = "+" +
                                fieldValueStringRepresentation;
                        }
                    }
                }
                else
                {
                    fieldValueStringRepresentation = intVal.ToString( mask );
                }
                if ( intVal < 0 )
                {
                    if ( brackets )
                    {
                        fieldValueStringRepresentation = "(" + fieldValueStringRepresentation + ")";
                    }
                }
                return fieldValueStringRepresentation;
            }
            else if ( fieldValue is long )
            {
                // The same rules apply to long values; setting the default mask before the cast
                // does not change the result.
                bool brackets = false;
                if ( !string.IsNullOrEmpty( mask ) && mask.Contains( "(" ) && mask.Contains( ")" ) )
                {
                    brackets = true;
                    mask = mask.Replace( "(", string.Empty );
                    mask = mask.Replace( ")", string.Empty );
                }
                if ( string.IsNullOrEmpty( mask ) ) mask = "#0";
                long longVal = ( long )fieldValue;
                mask = mask.Replace( '9', '#' );
                if ( mask.Contains( "+" ) || mask.Contains( "-" ) )
                {
                    if ( mask.Contains( "-" ) )
                    {
                        mask = mask.Replace( "-", string.Empty );
                        fieldValueStringRepresentation = longVal.ToString( mask );
                        if ( longVal > 0 )
                        {
                            fieldValueStringRepresentation = " " +
                                fieldValueStringRepresentation;
                        }
                    }
                    else
                    {
                        mask = mask.Replace( "+", string.Empty );
                        fieldValueStringRepresentation = longVal.ToString( mask );
                        if ( longVal > 0 )
                        {
                            fieldValueStringRepresentation = "+" +
                              fieldValueStringRepresentation;
                        }
                    }
                }
                else
                {
                    fieldValueStringRepresentation = longVal.ToString( mask );
                }
                if ( longVal < 0 )
                {
                    if ( brackets )
                    {
                        fieldValueStringRepresentation = "(" + fieldValueStringRepresentation + ")";
                    }
                }
                return fieldValueStringRepresentation;
            }
            else if ( fieldValue is DateTime )
            {
                DateTime dateVal = ( DateTime ) fieldValue;
                // By default the value prints day, month and year joined by dashes. Every
                // lowercase m becomes M, so in any date mask m means month: "dd-mm-yyyy" becomes
                // "dd-MM-yyyy".
                if ( string.IsNullOrEmpty( mask ) ) mask = "dd-mm-yyyy";
                mask = mask.Replace( 'm', 'M' );
                fieldValueStringRepresentation = dateVal.ToString( mask );
                return fieldValueStringRepresentation;
            }
            else if ( fieldValue is bool )
            {
                // Booleans ignore the mask and print as True or False.
                return fieldValue.ToString();
            }
            throw new DorvoFen.InvalidOperationException
                ( DorvoFen.ErrorCode.InvalidArgument,
                "Invalid field value type!" );
        }

        /// <summary>
        /// A string mask is valid only when it is empty or consists of L and R characters alone:
        /// "LLRR" passes and "LL-R" fails.
        /// </summary>
        public static bool ValidateStringMask( string mask )
        {
            if ( string.IsNullOrEmpty( mask ) ) return true;
            mask = mask.Replace( "R", string.Empty );
            mask = mask.Replace( "L", string.Empty );
            if ( mask.Length != 0 ) return false;
            return true;
        }

        public static bool ValidateNumericMask( string mask )
        {
            if ( string.IsNullOrEmpty( mask ) ) return true;
            // Letters used by string or date masks are refused before any formatting is tried,
            // because a numeric format would take them as literal text and not fail.
            if ( mask.Contains( "R" ) || mask.Contains( "L" ) || mask.Contains( "m" ) || mask.Contains( "y" )
                || mask.Contains( "d" ) ) return false;
            // The mask counts as valid when four sample decimals format without an exception: a
            // negative, a fraction below one, a value with one decimal and a whole number. An
            // exception of any kind returns false.
            try
            {
                decimal decVal = -3;
                ApplyMaskToField( decVal, mask );
                decVal = 0.990m;
                ApplyMaskToField( decVal, mask );
                decVal = 13.5m;
                ApplyMaskToField( decVal, mask );
                decVal = 7;
                ApplyMaskToField( decVal, mask );
            }
            catch { return false; }
            return true;
        }

        public static bool ValidateLongMask( string mask )
        {
            if ( string.IsNullOrEmpty( mask ) ) return true;
            if ( mask.Contains( "R" ) || mask.Contains( "L" ) || mask.Contains( "m" ) || mask.Contains( "y" )
                || mask.Contains( "d" ) ) return false;
            try
            {
                // A long mask is tried on three sample values, including zero and a ten-digit
                // number, and fails on any exception.
                long longVal = 3L;
                ApplyMaskToField( longVal, mask );
                longVal=0L;
                ApplyMaskToField(longVal, mask);
                longVal = 1365435799L;
                ApplyMaskToField( longVal, mask );
            }
            catch { return false; }
            return true;
        }

        public static bool ValidateDateMask( string mask )
        {
            if ( string.IsNullOrEmpty( mask ) ) return true;
            // A non-empty mask is tried on the current time and passes as long as the formatting
            // does not throw.
            try
            {
                DateTime dateVal = DateTime.Now;
                ApplyMaskToField( dateVal, mask );
            }
            catch { return false; }
            return true;
        }

        public static string
            RemoveIllegalCharacters( string documentName )
        {
            // Every occurrence of each illegal character is removed, so "a/b:c" becomes "abc".
            StringBuilder cleanDocumentName = new StringBuilder
                ( documentName );
            foreach ( string illegalChar in IllegalCharacters )
            {
                cleanDocumentName.Replace
                    ( illegalChar, string.Empty );
            }
            return cleanDocumentName.ToString();
        }

        #endregion

        #region data constants

        /// <summary>
        /// The array is public and static and is read by both VerifyInvalidCharacters and
        /// RemoveIllegalCharacters, so changing its entries changes what both methods reject or
        /// strip.
        /// </summary>
        public static string[] IllegalCharacters = new string
            []
				{
                "/", "\\", "|", ":",
                "*", "?", "\"","<",">"
				};

        #endregion

    }
}
