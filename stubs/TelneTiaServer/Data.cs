using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace TelneTiaServer
{
	// The seed data file (data.xml): read once at start; everything lives in memory after that.
	[XmlRoot( "Data" )]
	public partial class Data
	{
		[XmlElement( "User" )] public List<User> Users = new List<User>();
		[XmlElement( "Group" )] public List<Group> Groups = new List<Group>();
		[XmlElement( "Domain" )] public List<Domain> Domains = new List<Domain>();

		public static Data Load( string path )
		{
			using ( Stream stream = File.OpenRead( path ) )
			{
				return ( Data )new XmlSerializer( typeof( Data ) ).Deserialize( stream );
			}
		}
	}

	public class User
	{
		[XmlAttribute] public Guid Id;
		[XmlAttribute] public string Login;
		[XmlAttribute] public string Password;
		[XmlAttribute] public string FirstName;
		[XmlAttribute] public string LastName;
		[XmlAttribute] public string Email;
		[XmlAttribute] public string Department;
		[XmlAttribute] public string Company;
		// The ErrorCode a logon of this account answers with (LoginAccountDisabled, LoginMustChangePassword, ...).
		[XmlAttribute] public string State;
		// "all", or the Common.Operations names or numbers the user may do.
		[XmlAttribute] public string Operations = "all";
		// The account a Windows integrated logon maps to.
		[XmlAttribute] public bool Windows;

		public int[] AllowedOperations()
		{
			IEnumerable<int> all = Enum.GetValues( typeof( Common.Operations ) ).Cast<int>();
			if ( Operations != "all" )
				all = Operations.Split( new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries )
					.Select( name => ( int )Enum.Parse( typeof( Common.Operations ), name ) );
			return all.Distinct().OrderBy( op => op ).ToArray();
		}
	}

	public class Group
	{
		[XmlAttribute] public Guid Id;
		[XmlAttribute] public string Name;
		// Ids of the member users, space separated.
		[XmlAttribute] public string Members = "";

		public IEnumerable<Guid> MemberIds { get { return Members.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries ).Select( Guid.Parse ); } }
	}

	public class Domain
	{
		[XmlAttribute] public Guid Id;
		[XmlAttribute] public string Name;
		[XmlAttribute] public string Address;
		[XmlElement( "User" )] public List<User> Users = new List<User>();
	}
}
