/*
 * Exercises the principal's operation checks and the shared session cache singleton, using
 * reflection to reach the cache's private entry dictionary and its sweep so that refresh and
 * expiry times can be moved without waiting. Each test uses fresh GUIDs as session ids and removes
 * what it adds, since every test sees the same cache.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Common;
using Xunit;

namespace Tests.SyvaZo
{
	public class SessionTests
	{
		/// <summary>
		/// Passing null hands a null operations array through, since null binds to the params array
		/// itself.
		/// </summary>
		static Principal NewPrincipal( params int[] operations )
		{
			return new Principal( new Identity( "jsmith", Guid.NewGuid() ), operations );
		}

		// The cache entry's refresh and expiry times, which otherwise only the clock moves.
		static object Entry( string sessionId )
		{
			// Reads the private entry dictionary and indexes it through the non-generic
			// IDictionary, so the entry type need not be known.
			object cache = typeof( SessionCache ).GetField( "cache", BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( SessionCache.Instance );
			return ( ( IDictionary )cache )[ sessionId ];
		}

		static void SetEntryTime( string sessionId, string field, DateTime value )
		{
			object item = Entry( sessionId );
			item.GetType().GetField( field ).SetValue( item, value );
		}

		[Fact]
		public void PrincipalChecksSortedOperations()
		{
			// The operations go in ascending order, and 132 is checked as a raw value cast to
			// Operations.
			Principal principal = NewPrincipal( 0, 5, 132 );
			Assert.True( principal.CheckAccess( Operations.view_a_document_regular ) );
			Assert.True( principal.CheckAccess( ( Operations )132 ) );
			Assert.False( principal.CheckAccess( Operations.view_a_folder_regular ) );
			Assert.False( principal.IsInRole( "Administrators" ) );
			Assert.True( principal.Identity.IsAuthenticated );
			Assert.Throws<ArgumentNullException>( () => NewPrincipal( null ).CheckAccess( Operations.view_a_folder_regular ) );
		}

		[Fact]
		public void SessionCacheAddGetSlideRefreshAndRemove()
		{
			SessionCache cache = SessionCache.Instance;
			string id = Guid.NewGuid().ToString();
			Principal first = NewPrincipal( 1 ), second = NewPrincipal( 2 );
			Assert.Null( cache.GetSession( id ) );
			Assert.False( cache.NeedsRefresh( id ) );

			cache.AddSession( id, first );
			// A second add under the same id replaces the principal instead of throwing.
			cache.AddSession( id, second );
			Assert.Same( second, cache.GetSession( id ) );

			// With expiry one minute away, a read must slide it to about an hour ahead, within a
			// 59 to 60 minute window.
			SetEntryTime( id, "expires", DateTime.Now.AddMinutes( 1 ) );
			cache.GetSession( id );
			object item = Entry( id );
			Assert.InRange( ( DateTime )item.GetType().GetField( "expires" ).GetValue( item ), DateTime.Now.AddMinutes( 59 ), DateTime.Now.AddMinutes( 60 ) );

			Assert.False( cache.NeedsRefresh( id ) );
			// Once the refresh time arrives, NeedsRefresh answers true a single time and then
			// false again.
			SetEntryTime( id, "refresh", DateTime.Now );
			Assert.True( cache.NeedsRefresh( id ) );
			Assert.False( cache.NeedsRefresh( id ) );

			cache.RemoveSession( id );
			Assert.Null( cache.GetSession( id ) );
		}

		[Fact]
		public void SessionCacheSweepsExpiredSessions()
		{
			string expired = Guid.NewGuid().ToString(), live = Guid.NewGuid().ToString();
			SessionCache.Instance.AddSession( expired, NewPrincipal() );
			SessionCache.Instance.AddSession( live, NewPrincipal() );
			SetEntryTime( expired, "expires", DateTime.Now.AddSeconds( -1 ) );
			// Runs the private sweep directly instead of waiting for it.
			typeof( SessionCache ).GetMethod( "CleanExpiredSessions", BindingFlags.NonPublic | BindingFlags.Instance ).Invoke( SessionCache.Instance, null );
			Assert.Null( SessionCache.Instance.GetSession( expired ) );
			Assert.NotNull( SessionCache.Instance.GetSession( live ) );
			SessionCache.Instance.RemoveSession( live );
		}

		[Fact]
		public async Task SessionCacheSweepsWhileSessionsComeAndGo()
		{
			MethodInfo sweep = typeof( SessionCache ).GetMethod( "CleanExpiredSessions", BindingFlags.NonPublic | BindingFlags.Instance );
			string[] ids = Enumerable.Range( 0, 1000 ).Select( i => Guid.NewGuid().ToString() ).ToArray();
			foreach ( string id in ids )
				SessionCache.Instance.AddSession( id, NewPrincipal() );
			bool done = false;
			// Removes and re-adds the same ids on another thread while the sweep runs, and the
			// test passes if neither side throws.
			Task requests = Task.Run( () =>
			{
				for ( int i = 0; !done; i++ )
				{
					SessionCache.Instance.RemoveSession( ids[ i % ids.Length ] );
					SessionCache.Instance.AddSession( ids[ i % ids.Length ], NewPrincipal() );
				}
			} );
			try
			{
				for ( Stopwatch clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 1000; )
					sweep.Invoke( SessionCache.Instance, null );
			}
			finally
			{
				// Stops the writer and awaits it so its exceptions surface, then removes every id
				// even if a sweep failed.
				done = true;
				await requests;
				foreach ( string id in ids )
					SessionCache.Instance.RemoveSession( id );
			}
		}

		[Fact]
		public void ActivationIsRecheckedUntilSet()
		{
			SessionCache cache = SessionCache.Instance;
			cache.IsActivated = false;
			// While the cache is not activated, it keeps asking for activation to be rechecked.
			Assert.True( cache.ActivationNeedsRefresh );
			cache.IsActivated = true;
			Assert.False( cache.ActivationNeedsRefresh );
			// Reset because the singleton is shared with the other tests.
			cache.IsActivated = false;
		}
	}
}
