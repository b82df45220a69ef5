/*
 * Answers the schema and field web calls from the in-memory Store, taking Store.Sync for most
 * reads and for issuing numbers. Schema lists come from Items, which filters schemas by a
 * predicate and, unless asked, leaves out disabled ones. Numbers lists the current user's unused
 * document numbers whose schema is enabled and passes the predicate. RequestDCC builds a prefix
 * from the first three letters of the schema name, upper-cased, then adds the next four-digit
 * counter for that prefix. Convert copies an object into another type of the same shape by XML
 * round trip, using cached serializers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services;
using System.Xml.Serialization;
using Common;
using TORRIVAN.DocumentSchemaManagerService;
using DocumentSchemaType = DorvoFen.TelneTia.DataObjects.DocumentSchemaType;

namespace TelneTiaServer
{
	[WebService( Namespace = "http://tempuri.org/" )]
	public class DocumentSchemaManager : Service
	{
		[WebMethod]
		public DropdownFieldChoice[] GetDropDownMenuItems( int metadataFieldId )
		{
			MetadataField field = Store.Data.Field( metadataFieldId );
			return field == null ? new DropdownFieldChoice[ 0 ] : Choices( field, null );
		}

		[WebMethod]
		public FieldDefinition[] GetDocumentSchemaFields( int documentSchemaId )
		{
			lock ( Store.Sync )
				return SchemaFields( documentSchemaId ).ToArray();
		}

		// The schema's system fields the details of a new file show (its name), then its metadata fields.
		[WebMethod]
		public FieldDefinition[] GetDocumentDetailsFields( int documentSchemaId )
		{
			lock ( Store.Sync )
			{
				FieldDefinition name = Convert<FieldDefinition>( Catalog.SystemDefinition( ( int )SyvaZo.TelneTia.DataObjects.SystemFieldType.DocumentName ) );
				name.AllowEdit = true;
				name.RequiredInSchemas = new[] { documentSchemaId };
				return new[] { name }.Concat( SchemaFields( documentSchemaId ) ).ToArray();
			}
		}

		[WebMethod]
		public DocumentSchemaItem[] GetSchemaListOfDocumentType( int metadataVersionId )
		{
			lock ( Store.Sync )
			{
				DocumentSchemaType type = Store.Data.Schema( Store.Data.Metadata( metadataVersionId ).Schema ).Type;
				return Items( s => s.Type == type );
			}
		}

		[WebMethod]
		public DocumentSchemaItem[] GetOfflineSchemaList() { return Items( s => s.Type == DocumentSchemaType.OfflineDocument ); }

		[WebMethod]
		public DocumentSchemaItem[] GetElectronicSchemaList() { return Items( s => s.Type != DocumentSchemaType.OfflineDocument ); }

		[WebMethod]
		public DocumentSchemaItem[] GetAllFileTypesSchemaList() { return Items( s => s.AllFileTypes ); }

		[WebMethod]
		public DocumentSchemaItem[] GetSchemaList( bool includeDisabled ) { return Items( s => true, includeDisabled ); }

		[WebMethod]
		public DocumentSchemaItem[] GetAllFileTypesDCCListWithSchemas() { return Numbers( s => s.AllFileTypes ); }

		[WebMethod]
		public DocumentSchemaItem[] GetOfflineDCCListWithSchemas() { return Numbers( s => s.Type == DocumentSchemaType.OfflineDocument ); }

		[WebMethod]
		public DocumentSchemaItem[] GetElectronicDCCListWithSchemas() { return Numbers( s => s.Type != DocumentSchemaType.OfflineDocument ); }

		[WebMethod]
		public DocumentSchema GetDocumentSchema( int documentSchemaId )
		{
			lock ( Store.Sync )
			{
				Schema schema = Catalog.Schema( documentSchemaId );
				return new DocumentSchema
				{
					Id = schema.Id,
					Name = schema.Name,
					Fields = schema.Fields.Select( f => new FieldInfo { Id = f.Field, Name = Store.Data.Field( f.Field ).Name, IsVisible = !f.Hidden } ).ToArray()
				};
			}
		}

		[WebMethod]
		public FieldOverview[] GetFieldsOverviewList()
		{
			lock ( Store.Sync )
				return Store.Data.Fields.Select( f => new FieldOverview { Id = f.Id } ).ToArray();
		}

		[WebMethod]
		public GlobalFieldDefinition GetGlobalField( int fieldId )
		{
			lock ( Store.Sync )
			{
				MetadataField field = Store.Data.Field( fieldId );
				if ( field == null )
					throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The field doesn't exist." );
				return new GlobalFieldDefinition
				{
					Id = field.Id,
					Name = field.Name,
					Type = field.Type,
					DisplayFormat = Format( field ),
					MaxCharCount = field.MaxCharCount,
					Choices = Choices( field, null ),
					Schemas = Store.Data.Schemas.Where( s => s.Fields.Any( f => f.Field == fieldId ) ).Select( s => s.Id ).ToArray()
				};
			}
		}

		// The user may add documents of the schema to the cabinet's folders as the cabinet's owner or a member of the schema.
		[WebMethod]
		public bool CheckHasAccessToSchemaInCabinet( int documentSchemaId, int cabinetId )
		{
			lock ( Store.Sync )
				return Library.Cabinet( cabinetId ).Owner == CurrentUser.Id || Catalog.Schema( documentSchemaId ).IsMember( CurrentUser );
		}

		[WebMethod]
		public bool AreDocumentTypesCompatible( int[] documentSchemaIds )
		{
			lock ( Store.Sync )
				return documentSchemaIds.Select( id => Catalog.Schema( id ).Type ).Distinct().Count() <= 1;
		}

		// A new document number for the schema, assigned to the user; its title and date are filled when the document is added.
		[WebMethod]
		public string RequestDCC( int documentSchemaId )
		{
			lock ( Store.Sync )
			{
				Schema schema = Catalog.Schema( documentSchemaId );
				if ( !schema.IsMember( CurrentUser ) )
					throw new DorvoFen.InsufficientPermissionException( "You are not a member of the schema." );
				string prefix = new string( schema.Name.Where( char.IsLetter ).Take( 3 ).ToArray() ).ToUpperInvariant() + "-";
				int next = Store.Data.DocumentNumbers.Select( n => n.Value ).Where( v => v.StartsWith( prefix ) )
					.Select( v => { int n; int.TryParse( v.Substring( prefix.Length ), out n ); return n; } ).DefaultIfEmpty( 0 ).Max() + 1;
				DocumentNumber number = new DocumentNumber { Value = prefix + next.ToString( "0000" ), Schema = schema.Id, User = CurrentUser.Id };
				Store.Data.DocumentNumbers.Add( number );
				return number.Value;
			}
		}

		static DocumentSchemaItem[] Items( Func<Schema, bool> kind, bool includeDisabled = false )
		{
			lock ( Store.Sync )
				return Store.Data.Schemas.Where( s => kind( s ) && ( includeDisabled || !s.Disabled ) ).Select( s => Item( s, s.Name ) ).ToArray();
		}

		// The numbers assigned to the user and not used yet; Id is the number's schema (the client looks its schema up by it).
		DocumentSchemaItem[] Numbers( Func<Schema, bool> kind )
		{
			lock ( Store.Sync )
				return Store.Data.DocumentNumbers.Where( n => !n.Used && n.User == CurrentUser.Id )
					.Select( n => new { n, s = Store.Data.Schema( n.Schema ) } ).Where( x => !x.s.Disabled && kind( x.s ) )
					.Select( x => Item( x.s, x.n.Value ) ).ToArray();
		}

		static DocumentSchemaItem Item( Schema schema, string name )
		{
			return new DocumentSchemaItem { Id = schema.Id, Name = name, DocumentSchemaId = schema.Id, CanMarkCritical = schema.CanMarkCritical };
		}

		static IEnumerable<FieldDefinition> SchemaFields( int documentSchemaId )
		{
			Schema schema = Catalog.Schema( documentSchemaId );
			return schema.Fields.Select( ( use, i ) => Definition( Store.Data.Field( use.Field ), use.Initial, i ) );
		}

		// A metadata field as the client's grids show it; Required/NotRequiredInSchemas tell which schemas use it.
		public static FieldDefinition Definition( MetadataField field, string initial, int columnIndex )
		{
			return new FieldDefinition
			{
				AllowEdit = true,
				AllowMultiselection = field.Multiselection,
				ColumnIndex = columnIndex,
				CurrencySymbol = field.CurrencySymbol,
				Description = field.Description,
				DisplayFormat = Format( field ),
				HeaderText = field.Name,
				InitialValue = initial == null ? null : field.Parse( initial ),
				MaxCharCount = field.MaxCharCount,
				MetadataFieldId = field.Id,
				RequiredInSchemas = Store.Data.Schemas.Where( s => s.Fields.Any( f => f.Field == field.Id && f.Required ) ).Select( s => s.Id ).ToArray(),
				NotRequiredInSchemas = Store.Data.Schemas.Where( s => s.Fields.Any( f => f.Field == field.Id && !f.Required ) ).Select( s => s.Id ).ToArray(),
				Type = field.Type
			};
		}

		static DisplayFormat Format( MetadataField field )
		{
			return new DisplayFormat
			{
				CommaSeparator = field.CommaSeparator,
				DateOrNegativeFormat = field.Format,
				DecimalPlaces = field.DecimalPlaces,
				NegativeColor = field.NegativeColor,
				Rows = field.Rows
			};
		}

		// The choices of a drop-down field; only the given ids when ids is set.
		public static DropdownFieldChoice[] Choices( MetadataField field, int[] ids )
		{
			return field.Choices.Where( c => ids == null || ids.Contains( c.Id ) ).Select( c => new DropdownFieldChoice { Id = c.Id, Value = c.Value } ).ToArray();
		}

		static readonly Dictionary<Type, XmlSerializer> serializers = new Dictionary<Type, XmlSerializer>();

		// Copies a proxy data object into the same-shaped class of another service (they share the wire format).
		public static T Convert<T>( object value )
		{
			StringWriter writer = new StringWriter();
			Serializer( value.GetType() ).Serialize( writer, value );
			return ( T )Serializer( typeof( T ) ).Deserialize( new StringReader( writer.ToString() ) );
		}

		static XmlSerializer Serializer( Type type )
		{
			lock ( serializers )
			{
				XmlSerializer serializer;
				if ( !serializers.TryGetValue( type, out serializer ) )
					serializers[ type ] = serializer = new XmlSerializer( type, new XmlRootAttribute( "Value" ) { Namespace = "http://tempuri.org/" } );
				return serializer;
			}
		}
	}
}
