using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using TORRIVAN.DocumentSchemaManagerService;
using DocumentSchemaType = DorvoFen.TelneTia.DataObjects.DocumentSchemaType;

namespace TelneTiaServer
{
	// Seed and live data of schemas, fields, document numbers and documents (the documents' web services work on it).
	public partial class Data
	{
		[XmlElement( "Field" )] public List<MetadataField> Fields = new List<MetadataField>();
		[XmlElement( "Schema" )] public List<Schema> Schemas = new List<Schema>();
		[XmlElement( "FileExtension" )] public List<Extension> Extensions = new List<Extension>();
		[XmlElement( "DocumentNumber" )] public List<DocumentNumber> DocumentNumbers = new List<DocumentNumber>();
		[XmlElement( "Document" )] public List<Document> Documents = new List<Document>();
		[XmlElement( "Link" )] public List<Link> Links = new List<Link>();
		[XmlIgnore] public List<LogEntry> UsageLog = new List<LogEntry>();
		[XmlIgnore] public List<SmartSearch> SmartSearches = new List<SmartSearch>();

		[XmlIgnore] public IEnumerable<Version> Versions { get { return Documents.SelectMany( d => d.Versions ); } }
		[XmlIgnore] public IEnumerable<Metadata> MetadataVersions { get { return Versions.SelectMany( v => v.Metadata ); } }

		public MetadataField Field( int id ) { return Fields.FirstOrDefault( f => f.Id == id ); }
		public Schema Schema( int id ) { return Schemas.FirstOrDefault( s => s.Id == id ); }
		public Document Document( int id ) { return Documents.FirstOrDefault( d => d.Id == id ); }
		public Version Version( int id ) { return Versions.FirstOrDefault( v => v.Id == id ); }

		public Metadata Metadata( int id )
		{
			Metadata metadata = MetadataVersions.FirstOrDefault( m => m.Id == id );
			if ( metadata == null )
				throw new DorvoFen.ObjectInaccessibleException( DorvoFen.ErrorCode.ObjectChanged, "The document version doesn't exist." );
			return metadata;
		}

		public int NextId<T>( IEnumerable<T> items, Func<T, int> id ) { return items.Select( id ).DefaultIfEmpty( 0 ).Max() + 1; }

		// The file extension's id, added to the list when new.
		public int ExtensionId( string fileName )
		{
			string name = System.IO.Path.GetExtension( fileName ?? "" ).TrimStart( '.' ).ToLowerInvariant();
			Extension extension = Extensions.FirstOrDefault( e => e.Name == name );
			if ( extension == null )
				Extensions.Add( extension = new Extension { Id = NextId( Extensions, e => e.Id ), Name = name } );
			return extension.Id;
		}
	}

	// A metadata (global) field; schemas use it by id.
	public class MetadataField
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public FieldTypes Type;
		[XmlAttribute] public string Description;
		[XmlAttribute] public int MaxCharCount = 100;
		[XmlAttribute] public int Rows = 1;
		[XmlAttribute] public int DecimalPlaces;
		[XmlAttribute] public bool CommaSeparator;
		// A date format, or the composite format of negative numbers.
		[XmlAttribute] public string Format;
		[XmlAttribute] public string NegativeColor;
		[XmlAttribute] public string CurrencySymbol;
		[XmlAttribute] public bool Multiselection;
		[XmlElement( "Choice" )] public List<Choice> Choices = new List<Choice>();

		// A value as typed on the wire: string, decimal, DateTime, bool, or int[] of choice ids.
		public object Parse( string text )
		{
			switch ( Type )
			{
				case FieldTypes.Number:
				case FieldTypes.Currency: return decimal.Parse( text, CultureInfo.InvariantCulture );
				case FieldTypes.Date: return DateTime.Parse( text, CultureInfo.InvariantCulture );
				case FieldTypes.Checkbox: return bool.Parse( text );
				case FieldTypes.DropdownMenu: return text.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ).Select( int.Parse ).ToArray();
				default: return text;
			}
		}
	}

	public class Choice
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Value;
	}

	public class Schema
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public DocumentSchemaType Type;
		// Electronic schemas that take files of any type, not only PDF and ZIP.
		[XmlAttribute] public bool AllFileTypes;
		[XmlAttribute] public bool CanMarkCritical;
		[XmlAttribute] public bool Disabled;
		// Ids of the member users and groups, space separated; none means everyone.
		[XmlAttribute] public string Members = "";
		[XmlElement( "Use" )] public List<SchemaField> Fields = new List<SchemaField>();

		public bool IsMember( User user )
		{
			string[] members = Members.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
			return members.Length == 0 || members.Contains( user.Id.ToString() )
				|| Store.Data.Groups.Any( g => members.Contains( g.Id.ToString() ) && g.MemberIds.Contains( user.Id ) );
		}
	}

	public class SchemaField
	{
		[XmlAttribute] public int Field;
		[XmlAttribute] public bool Required;
		[XmlAttribute] public bool Hidden;
		// The value a new document starts with, as written in the seed.
		[XmlAttribute] public string Initial;
	}

	public class Extension
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
	}

	// A document number (DCC) assigned to a user for a schema, with the title and date it was requested for.
	public class DocumentNumber
	{
		[XmlAttribute] public string Value;
		[XmlAttribute] public int Schema;
		[XmlAttribute] public Guid User;
		[XmlAttribute] public string Title;
		[XmlAttribute] public DateTime Date;
		[XmlAttribute] public string OldDCC;
		[XmlAttribute] public bool Used;
	}

	// A document in a folder, or a shortcut (Source = the document it points to) in another folder.
	public class Document
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public int Folder;
		[XmlAttribute] public int Source;
		[XmlAttribute] public string Number;
		[XmlAttribute] public Guid Owner;
		[XmlAttribute] public DateTime Created;
		[XmlAttribute] public Guid CheckedOutBy;
		[XmlAttribute] public DateTime CheckedOutDate;
		[XmlAttribute] public bool Deleted;
		// Users who starred the document, space separated.
		[XmlAttribute] public string Favourites = "";
		[XmlElement( "Version" )] public List<Version> Versions = new List<Version>();

		public bool IsShortcut { get { return Source != 0; } }
		public Document Original { get { return IsShortcut ? Store.Data.Document( Source ) : this; } }
		[XmlIgnore] public IEnumerable<Version> Live { get { return Original.Versions.Where( v => !v.Deleted ); } }
		public Version Last { get { return Live.LastOrDefault(); } }
		public bool IsFavourite( Guid user ) { return Original.Favourites.Contains( user.ToString() ); }
	}

	// A binary version of a document: the file, its title, date and reference DCC, and its metadata versions.
	public class Version
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public int Number;
		[XmlAttribute] public string FileName;
		// The stored file's name in the file folder; none for offline documents.
		[XmlAttribute] public string File;
		[XmlAttribute] public long FileSize;
		// Seed content written to the file folder at start.
		[XmlAttribute] public string Text;
		[XmlAttribute] public string Title;
		[XmlAttribute] public DateTime Date;
		[XmlAttribute] public string OldDCC;
		[XmlAttribute] public DateTime Created;
		[XmlAttribute] public Guid CreatedBy;
		[XmlAttribute] public bool Deleted;
		[XmlElement( "Metadata" )] public List<Metadata> Metadata = new List<Metadata>();

		public Document Document { get { return Store.Data.Documents.First( d => d.Versions.Contains( this ) ); } }
		public Metadata Last { get { return Metadata.Last(); } }
	}

	// A metadata version: the document's name, schema and field values at one edit.
	public class Metadata
	{
		[XmlAttribute] public int Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public int Schema;
		[XmlAttribute] public DateTime Created;
		[XmlAttribute] public Guid CreatedBy;
		[XmlElement( "Value" )] public List<Value> Values = new List<Value>();

		public Version Version { get { return Store.Data.Versions.First( v => v.Metadata.Contains( this ) ); } }

		public object this[ int field ]
		{
			get { Value value = Values.FirstOrDefault( v => v.Field == field ); return value == null ? null : value.Data; }
		}
	}

	public class Value
	{
		[XmlAttribute] public int Field;
		[XmlText] public string Text;
		object data;

		[XmlIgnore] public object Data
		{
			get { return data ?? ( Text == null ? null : data = Store.Data.Field( Field ).Parse( Text ) ); }
			set { data = value; }
		}
	}

	// A link from one document version to another.
	public class Link
	{
		[XmlAttribute] public int From;
		[XmlAttribute] public int To;
	}

	// The search a smart folder runs.
	public class SmartSearch
	{
		public int Id;
		public Guid User;
		public TORRIVAN.DocumentFinderService.SearchCriteria Criteria;
	}

	public class LogEntry
	{
		public int DocumentId;
		public int DocumentVersionId;
		public DateTime Date;
		public Guid User;
		public TORRIVAN.DocumentFinderService.ActionType Action;
	}
}
