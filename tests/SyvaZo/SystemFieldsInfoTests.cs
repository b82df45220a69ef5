/*
 * Pins down how SystemFieldsInfo describes each system field: its header, description, field type
 * and display format, whether it may be edited, and the SQL fragments used to query and sort it,
 * namely the table joins, the column expression and the sort text. It also checks the display
 * names that SchemaTypeInfo and ActionTypeInfo give to schema types and alert actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorvoFen.TelneTia.DataObjects;
using SyvaZo.TelneTia.DatabaseTools;
using SyvaZo.TelneTia.DataObjects;
using Xunit;

namespace Tests.SyvaZo
{
	public class SystemFieldsInfoTests
	{
		/// <summary>
		/// Starred has an empty header, and a value passed by number gets its digits as its header.
		/// </summary>
		[Theory]
		[InlineData( SystemFieldType.DocumentName, "Document Name" )]
		[InlineData( SystemFieldType.Version, "Ver" )]
		[InlineData( SystemFieldType.Starred, "" )]
		[InlineData( SystemFieldType.LogActionDate, "Action Date" )]
		[InlineData( SystemFieldType.Location, "Location" )]
		[InlineData( ( SystemFieldType )5, "5" )]
		public void HeaderNames( SystemFieldType field, string expected )
		{
			Assert.Equal( expected, SystemFieldsInfo.GetHeaderName( ( int )field ) );
		}

		[Fact]
		public void DescriptionsAndFieldTypeNames()
		{
			Assert.Equal( "A Document Name system field.", SystemFieldsInfo.GetDescription( ( int )SystemFieldType.DocumentName ) );
			// The flag picks between the database-lookup name and the TelneTia-managed name for
			// drop-down menus, and it makes no difference for currency.
			Assert.Equal( "Drop Down Menu - Database Lookup", SystemFieldsInfo.GetFieldTypeName( ( int )FieldTypes.DropdownMenu, true ) );
			Assert.Equal( "Drop Down Menu - TelneTia Managed", SystemFieldsInfo.GetFieldTypeName( ( int )FieldTypes.DropdownMenu, false ) );
			Assert.Equal( "Currency", SystemFieldsInfo.GetFieldTypeName( ( int )FieldTypes.Currency, true ) );
		}

		/// <summary>
		/// Numbers get the -{0} negative format and dates the g format, while -99 matches no field
		/// and falls back to Text with no format.
		/// </summary>
		[Theory]
		[InlineData( SystemFieldType.FileSize, FieldTypes.Number, "-{0}" )]
		[InlineData( SystemFieldType.LastModifiedDate, FieldTypes.Date, "g" )]
		[InlineData( SystemFieldType.DocumentName, FieldTypes.Text, "" )]
		[InlineData( ( SystemFieldType )( -99 ), FieldTypes.Text, "" )]
		public void FieldTypeDecidesFormat( SystemFieldType field, FieldTypes type, string format )
		{
			Assert.Equal( type, SystemFieldsInfo.GetFieldType( ( int )field ) );
			Assert.Equal( format, SystemFieldsInfo.GetDateOrNegativeFormat( ( int )field ) );
		}

		[Fact]
		public void OnlyOfflineDocumentsAllowEditingSystemFields()
		{
			int field = ( int )SystemFieldType.DocumentTitle;
			// Without a schema type editing is refused, and of the schema types tried only offline
			// documents allow it.
			Assert.False( SystemFieldsInfo.GetAllowEdit( field ) );
			Assert.True( SystemFieldsInfo.GetAllowEdit( field, DocumentSchemaType.OfflineDocument ) );
			Assert.False( SystemFieldsInfo.GetAllowEdit( field, DocumentSchemaType.ElectronicRecord ) );
		}

		/// <summary>
		/// Seeds the ref flag with addUserId and hands it back through out, so a test sees whether
		/// GetTables set it; it comes back true for joins that use the current user id.
		/// </summary>
		static List<string> Tables( SystemFieldType field, bool addUserId, out bool added )
		{
			added = addUserId;
			return SystemFieldsInfo.GetTables( ( int )field, ref added );
		}

		[Fact]
		public void TablesJoinTheFieldsPathAndAskForTheUser()
		{
			bool added;
			List<string> location = Tables( SystemFieldType.Location, false, out added );
			Assert.False( added );
			// The fifth space-separated word of each join is its table, giving a path from folder
			// up to cabinet, and ComingFrom uses the same joins.
			Assert.Equal( new[] { "dbo.Folders", "dbo.Drawers", "dbo.Categories", "dbo.Cabinets" }, location.Select( join => join.Split( ' ' )[ 4 ] ) );
			Assert.Equal( location, Tables( SystemFieldType.ComingFrom, false, out added ) );

			// Per-user fields filter on the current user id and set the flag.
			Assert.Single( Tables( SystemFieldType.Starred, false, out added ), join => join.Contains( "dbo.Favourites.UserID = @currentUserId" ) );
			Assert.True( added );
			Assert.Contains( DatabaseTables.UserIdParameterName, Tables( SystemFieldType.ReminderDate, false, out added ).Single() );
			Assert.True( added );

			// The usage log's user joins on the usage log's alias.
			Assert.EndsWith( "= UsageLogValues.UserId ", Tables( SystemFieldType.LogActionPerformer, false, out added ).Last() );
			Assert.EndsWith( "= UsageLogSearch.UserId ", DatabaseTables.GetTablePath( TableName.AdamObjectsUsageLogSearch, ref added ).Last() );

			// A field with no joins leaves the flag as given: true stays true and false stays
			// false.
			Assert.Empty( Tables( SystemFieldType.DocumentName, true, out added ) );
			Assert.True( added );
			Assert.Empty( Tables( SystemFieldType.Permission, false, out added ) );
			Assert.False( added );
		}

		[Fact]
		public void ColumnNamesAndSortClauses()
		{
			// Column expressions come padded with a space on each side, Location and ComingFrom
			// share one, and Progress yields the literal 'N/A'.
			Assert.Equal( " dbo.MetadataVersions.DocumentName ", SystemFieldsInfo.GetColumnName( ( int )SystemFieldType.DocumentName ) );
			Assert.Equal( SystemFieldsInfo.GetColumnName( ( int )SystemFieldType.Location ), SystemFieldsInfo.GetColumnName( ( int )SystemFieldType.ComingFrom ) );
			Assert.Equal( " 'N/A' ", SystemFieldsInfo.GetColumnName( ( int )SystemFieldType.Progress ) );

			int name = ( int )SystemFieldType.DocumentName;
			Assert.Equal( " dbo.MetadataVersions.DocumentName ", SystemFieldsInfo.GetSortClause( name, true, true ) );
			// Descending appends DESC after the padded column, which leaves two spaces between
			// them.
			Assert.Equal( " dbo.MetadataVersions.DocumentName  DESC ", SystemFieldsInfo.GetSortClause( name, false, true ) );

			int parentChild = ( int )SystemFieldType.ParentChild;
			// The third argument decides whether ParentChild can be sorted: with false it gets a
			// CASE subquery, and with true it throws.
			Assert.StartsWith( "(SELECT CASE", SystemFieldsInfo.GetSortClause( parentChild, true, false ) );
			// Qualified because System also brings an ArgumentException into scope.
			Assert.Throws<DorvoFen.ArgumentException>( () => SystemFieldsInfo.GetSortClause( parentChild, true, true ) );
			// MetadataFieldsChanges throws even when the third argument is false.
			Assert.Throws<DorvoFen.ArgumentException>( () => SystemFieldsInfo.GetSortClause( ( int )SystemFieldType.MetadataFieldsChanges, true, false ) );
		}

		[Theory]
		[InlineData( 0, "Electronic Document" )]
		[InlineData( 1, "Electronic Record" )]
		[InlineData( 2, "Offline Document" )]
		[InlineData( 3, "" )]
		public void SchemaTypeNames( int schemaType, string expected )
		{
			Assert.Equal( expected, SchemaTypeInfo.GetTypeName( schemaType ) );
		}

		[Theory]
		[InlineData( ActionType.EditMetadata, "edited in" )]
		[InlineData( ActionType.CheckedIn, "modified in" )]
		[InlineData( ActionType.AddDocument, "added to" )]
		[InlineData( ActionType.ScheduledForDeletion, "scheduled for deletion in" )]
		[InlineData( ActionType.TransferedFrom, "transfered from" )]
		[InlineData( ActionType.TransferedTo, "transfered to" )]
		[InlineData( ActionType.Downloaded, "" )]
		public void AlertEmailWording( ActionType action, string expected )
		{
			Assert.Equal( expected, ActionTypeInfo.GetActionForEmail( action ) );
		}
	}
}
