/*
 * Keeps signed-in sessions in memory, keyed by session id, behind one process-wide instance.
 * AddSession stores a Principal with a one-minute refresh mark and a sixty-minute expiry,
 * GetSession slides the expiry forward on each read, and a ten-second timer drops entries whose
 * expiry has passed. NeedsRefresh tells callers when to reload a session, and
 * AddSessionStateToContext attaches ASP.NET session state kept on the cached entry. An activation
 * flag with a five-minute window is held here too.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Web;
using System.Web.SessionState;

namespace Common
{
    public class SessionCache
    {
        private class Item
        {
            public Principal principal;
            public SessionStateItemCollection sessionItems;
            public HttpStaticObjectsCollection staticObjects;
            public DateTime refresh;
            public DateTime expires;
        }
        private static SessionCache instance = new SessionCache();
        public static SessionCache Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// A plain Dictionary is shared by request threads and the timer thread, so every access
        /// locks it.
        /// </summary>
        private Dictionary<string, Item> cache = new Dictionary<string, Item>();

        private SessionCache()
        {
            // Ticks every 10000 ms on a thread-pool thread, so an entry can outlive its expiry by
            // up to about ten seconds.
            Timer timer = new Timer(10000);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        double RefreshInterval
        {
            get
            {
                // every 1 minute
                return 1;
            }
        }

        double ExpirationTime
        {
            get
            {
                // expire in 60 minutes
                return 60;
            }
        }

        public void AddSession(string sessionId, Principal principal)
        {
            Item item = new Item();
            item.principal = principal;

            item.refresh = DateTime.Now.AddMinutes(RefreshInterval);
            item.expires = DateTime.Now.AddMinutes(ExpirationTime);

            // replace or add
            lock (cache)
            {
                // Remove first so Add does not throw on an existing key; a replaced session starts
                // without the session state held by the old item.
                cache.Remove(sessionId);
                cache.Add(sessionId, item);
            }
        }

        public void RemoveSession(string sessionId)
        {
            lock (cache)
                cache.Remove(sessionId);
        }

        public Principal GetSession(string sessionId)
        {
            Item item;
            lock (cache)
            {
                if (cache.TryGetValue(sessionId, out item))
                {
                    // Sliding expiration: a read at 10:00 moves expiry to 11:00, so only sessions
                    // left unread for 60 minutes are dropped.
                    item.expires = DateTime.Now.AddMinutes(ExpirationTime);
                    return item.principal;
                }
                else
                    return null;
            }
        }

		public bool NeedsRefresh(string sessionId)
		{
			Item item;
			lock (cache)
			{
				// Returns true at most once per minute for a session, because a true answer moves
				// the refresh mark another minute ahead; an unknown id gives false.
				if (cache.TryGetValue(sessionId, out item) && (item.refresh <= DateTime.Now))
				{
					// try to extend
					item.refresh = DateTime.Now.AddMinutes(RefreshInterval);
					return true;
				}
				else
					return false;
			}
		}

        public void AddSessionStateToContext(string sessionId, HttpContext context)
        {
            Item item;
            bool found;
            lock (cache)
                found = cache.TryGetValue(sessionId, out item);
            // An unknown id leaves the context without session state.
            if (found)
            {
                // Collections are created on first use and stored on the item, so later requests
                // for the same id share the same session values.
                if (item.sessionItems == null)
                    item.sessionItems = new SessionStateItemCollection();

                if (item.staticObjects == null)
                    item.staticObjects = new HttpStaticObjectsCollection();

                // Timeout 0, not a new session, cookie-based, custom mode, not read-only.
                HttpSessionStateContainer session = new HttpSessionStateContainer(
                    sessionId,
                    item.sessionItems,
                    item.staticObjects,
                    0,
                    false,
                    HttpCookieMode.UseCookies,
                    SessionStateMode.Custom,
                    false);
                SessionStateUtility.AddHttpSessionStateToContext(context, session);
            }
        }

        #region Expiration
        protected void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            CleanExpiredSessions();
        }

        private void CleanExpiredSessions()
        {
            // Keys are gathered first because a Dictionary cannot be changed while it is being
            // enumerated; both passes run under one lock.
            List<string> removeList = new List<string>();
            // find all expired
            DateTime now = DateTime.Now;
            lock (cache)
            {
                foreach (KeyValuePair<string, Item> item in cache)
                {
                    if (item.Value.expires <= now)
                    {
                        removeList.Add(item.Key);
                    }
                }

                // remove all expired
                foreach (string key in removeList)
                {
                    cache.Remove(key);
                }
            }
        }
        #endregion Expiration

        private bool isActivated;
        private DateTime refreshActivation;
        public bool ActivationNeedsRefresh
        {
            get
            {
                // True until IsActivated is set true, and again once five minutes have passed
                // since the last assignment.
                if (!isActivated || refreshActivation <= DateTime.Now)
                    return true;
                else
                    return false;
            }
        }

        public bool IsActivated
        {
            get { return isActivated; }
            set 
            { 
                isActivated = value;
                refreshActivation = DateTime.Now.AddMinutes(5);
            }
        }
    }
}
