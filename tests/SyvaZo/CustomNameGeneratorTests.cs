/*
 * Covers how CustomNameGenerator checks name characters, assembles naming patterns and formats
 * field values by masks. The tests go from character checks, to pattern assembly, to masking
 * strings, numbers, dates and booleans, and then to the validator for each mask kind. Every test
 * calls the static methods directly.
 */
using System;
using DorvoFen;
using SyvaZo.TelneTia.DataObjects;
using Xunit;

namespace Tests.SyvaZo
{
	public class CustomNameGeneratorTests
	{
		[Fact]
		public void IllegalCharactersAreRejectedOrStripped()
		{
			// Letters, digits, a hyphen, a space and a dot all pass without an exception.
			CustomNameGenerator.VerifyInvalidCharacters( "Invoice-2024 v1.0" );
			DorvoFen.ArgumentException e = Assert.Throws<DorvoFen.ArgumentException>( () => CustomNameGenerator.VerifyInvalidCharacters( "a<b" ) );
			Assert.Equal( ErrorCode.InvalidArgument, e.ErrorCode );
			Assert.Equal( "Invalid character used for naming pattern constant!", e.Message );

			// All nine characters between a and b are stripped, which leaves ab.doc.
			Assert.Equal( "ab.doc", CustomNameGenerator.RemoveIllegalCharacters( "a/\\|:*?\"<>b.doc" ) );
		}

		[Theory]
		[InlineData( "INV-", new[] { "", "_" }, new[] { "Year", "Num" }, new[] { "", "RRR" }, "", "INV-Year_Num(RRR)" )]
		[InlineData( "", new[] { "#", "_" }, new[] { "Year", "Num" }, new string[] { null, "99" }, ".pdf", "Year_Num(99).pdf" )]
		public void GeneratePatternInterleavesConstantsFieldsAndMasks( string prefix, string[] constants, string[] fields, string[] masks, string suffix, string expected )
		{
			Assert.Equal( expected, CustomNameGenerator.GeneratePattern( prefix, constants, fields, masks, suffix ) );
		}

		[Theory]
		[InlineData( "ABCDEF", null, "ABCDEF" )]
		[InlineData( "ABCDEF", "LLRR", "ABEF" )]
		[InlineData( "ABC", "LLLLRR", "ABC" )]
		[InlineData( "ABCDEF", "RRR", "DEF" )]
		public void StringMaskKeepsLeftAndRightCharacters( string value, string mask, string expected )
		{
			Assert.Equal( expected, CustomNameGenerator.ApplyMaskToField( value, mask ) );
		}

		/// <summary>
		/// Decimal, int and long values follow the same rules: + shows a plus on positives, - puts
		/// a space in its place, and brackets wrap only negatives, keeping the minus inside. 12.5
		/// under 999.99 gets no trailing zero.
		/// </summary>
		public static TheoryData<object, string, string> NumberMasks = new TheoryData<object, string, string>
		{
			{ 0m, null, "0" },
			{ 12.5m, "999.99", "12.5" },
			{ 7m, "+999", "+7" },
			{ 7m, "-999", " 7" },
			{ -3m, "-999", "-3" },
			{ -3m, "(999)", "(-3)" },
			{ 3m, "(999)", "3" },
			{ 0, null, "0" },
			{ 7, "+999", "+7" },
			{ 7, "-999", " 7" },
			{ -3, "(999)", "(-3)" },
			{ 1234, "9999", "1234" },
			{ 0L, null, "0" },
			{ 7L, "+999", "+7" },
			{ 7L, "-999", " 7" },
			{ -3L, "(999)", "(-3)" },
			{ 1365435799L, "9999999999", "1365435799" },
		};

		[Theory]
		[MemberData( nameof( NumberMasks ) )]
		public void NumberMaskFormatsDigitsSignAndBrackets( object value, string mask, string expected )
		{
			Assert.Equal( expected, CustomNameGenerator.ApplyMaskToField( value, mask ) );
		}

		[Fact]
		public void DateBoolAndOtherValues()
		{
			DateTime date = new DateTime( 2024, 3, 5, 14, 30, 0 );
			// With no mask, a date prints as day, month and year joined by hyphens.
			Assert.Equal( "05-03-2024", CustomNameGenerator.ApplyMaskToField( date, null ) );
			// yyyymmdd gives year, month and day with no separators, so mm is read as the month
			// here.
			Assert.Equal( "20240305", CustomNameGenerator.ApplyMaskToField( date, "yyyymmdd" ) );
			// A bool ignores its mask and prints True.
			Assert.Equal( "True", CustomNameGenerator.ApplyMaskToField( true, "LL" ) );

			// A double is not a supported type, so the call throws the library's
			// InvalidOperationException with the InvalidArgument code.
			DorvoFen.InvalidOperationException e = Assert.Throws<DorvoFen.InvalidOperationException>( () => CustomNameGenerator.ApplyMaskToField( 1.5d, null ) );
			Assert.Equal( ErrorCode.InvalidArgument, e.ErrorCode );
			Assert.Equal( "Invalid field value type!", e.Message );
		}

		[Fact]
		public void MasksAreValidatedByKind()
		{
			// Each validator accepts a null mask, or an empty one for the numeric validator, and
			// rejects characters of another kind, such as 9 in a string mask or R in a long mask.
			Assert.True( CustomNameGenerator.ValidateStringMask( null ) );
			Assert.True( CustomNameGenerator.ValidateStringMask( "LLRR" ) );
			Assert.False( CustomNameGenerator.ValidateStringMask( "LL9" ) );

			Assert.True( CustomNameGenerator.ValidateNumericMask( "" ) );
			Assert.True( CustomNameGenerator.ValidateNumericMask( "(+999.99)" ) );
			Assert.False( CustomNameGenerator.ValidateNumericMask( "99d" ) );

			Assert.True( CustomNameGenerator.ValidateLongMask( null ) );
			Assert.True( CustomNameGenerator.ValidateLongMask( "-9999" ) );
			Assert.False( CustomNameGenerator.ValidateLongMask( "R99" ) );

			Assert.True( CustomNameGenerator.ValidateDateMask( null ) );
			Assert.True( CustomNameGenerator.ValidateDateMask( "dd/mm/yyyy" ) );
			Assert.False( CustomNameGenerator.ValidateDateMask( "%" ) );
		}
	}
}
