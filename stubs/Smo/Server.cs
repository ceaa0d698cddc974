// Stand-in for SMO's Microsoft.SqlServer.Management.Smo (Server, logins, databases, object and collection
// plumbing): thin objects over the shared server state of State.cs, with SMO's snapshot-and-Alter behaviour
// and collections that keep their objects across Refresh().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.Agent;

namespace Microsoft.SqlServer.Management.Smo
{
	public class FailedOperationException : Exception
	{
		public FailedOperationException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class SqlSmoObject
	{
		internal Server m_srv;
		internal Row m_r;                  // the local copy of the stored row (the object's properties)
		internal bool m_exists;
		internal readonly HashSet<string> m_dirty = new HashSet<string>();

		internal ServerState St { get { return m_srv.State; } }
		internal virtual object Key { get { return null; } }
		internal virtual string KeyName { get { return ""; } }

		internal void D([CallerMemberName] string n = null) { lock (m_dirty) m_dirty.Add(n); }

		// Copies the properties set since the last read onto a copy of the stored row.
		internal Row Merge(Row stored)
		{
			Row c = stored.Clone();
			lock (m_dirty) foreach (string n in m_dirty) { var f = c.GetType().GetField(n); f.SetValue(c, f.GetValue(m_r)); }
			return c;
		}

		internal void Reread(Row stored) { m_r = stored.Clone(); lock (m_dirty) m_dirty.Clear(); m_exists = true; }

		// SMO's error shape: FailedOperationException -> ExecutionFailureException -> the server's message.
		internal Exception Fail(string op, string message)
		{
			return new FailedOperationException(op + " failed for " + GetType().Name + " '" + KeyName + "'. ",
				new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", new Exception(message)));
		}

		internal void Check(bool ok, string op, string message) { if (!ok) throw Fail(op, message); }

		internal void CheckExists(string op) { Check(m_exists, op, "The object '" + KeyName + "' does not exist on the server."); }

		// Create and Alter of an Agent object kept by its ID in a list of the state (operators, alerts).
		internal void CreateRow<T>(Func<ServerState, List<T>> rows, Action<ServerState, T, string> validate) where T : IdRow
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The " + GetType().Name.ToLowerInvariant() + " '" + KeyName + "' already exists.");
				T o = (T)m_r.Clone();
				validate(st, o, "Create");
				o.ID = st.NextId();
				rows(st).Add(o);
				st.Save();
				Reread(o);
			}
		}

		internal void AlterRow<T>(Func<ServerState, List<T>> rows, Action<ServerState, T, string> validate) where T : IdRow
		{
			ServerState st = St;
			lock (st.Sync)
			{
				CheckExists("Alter");
				List<T> l = rows(st);
				T cur = l.Find(x => x.ID == ((IdRow)m_r).ID);
				Check(cur != null, "Alter", "The specified @name ('" + KeyName + "') does not exist.");
				T o = (T)Merge(cur);
				validate(st, o, "Alter");
				l[l.IndexOf(cur)] = o;
				st.Save();
				Reread(o);
			}
		}

		// Re-reads the row; false when it is gone from the store. Called under the state's lock.
		internal virtual bool Sync(ServerState st) { return true; }
	}

	/// <summary>A collection materialized once per parent; Refresh keeps the objects whose key survives.</summary>
	public class SmoCollection<T> : IEnumerable where T : SqlSmoObject
	{
		internal Server m_srv;
		internal Func<ServerState, IEnumerable<object>> m_keys;   // keys in the store, in order (under the lock)
		internal Func<ServerState, object, T> m_make;              // a new object for a key (under the lock)
		List<T> m_items;

		internal SmoCollection(Server srv, Func<ServerState, IEnumerable<object>> keys, Func<ServerState, object, T> make)
		{
			m_srv = srv; m_keys = keys; m_make = make;
		}

		List<T> Load(List<T> old)
		{
			ServerState st = m_srv.State;
			List<T> res = new List<T>();
			lock (st.Sync)
				foreach (object k in m_keys(st).ToList())
				{
					T o = old.Find(x => Equals(x.Key, k));
					if (o != null) { lock (o.m_dirty) if (o.m_dirty.Count == 0) o.Sync(st); }
					else o = m_make(st, k);
					res.Add(o);
				}
			foreach (T o in old) if (!res.Contains(o)) o.m_exists = false;
			return res;
		}

		internal List<T> Items { get { lock (this) return m_items ?? (m_items = Load(new List<T>())); } }

		public int Count { get { return Items.Count; } }
		public T this[int index] { get { return Items[index]; } }

		public T this[string name]
		{
			get
			{
				T o = Items.Find(x => ServerState.Eq(x.KeyName, name));
				if (o != null) return o;
				Refresh();
				return Items.Find(x => ServerState.Eq(x.KeyName, name));
			}
		}

		public bool Contains(string name) { return this[name] != null; }
		public void Refresh() { lock (this) m_items = Load(m_items ?? new List<T>()); }
		public IEnumerator GetEnumerator() { return Items.ToArray().GetEnumerator(); }

		// Keeps a newly created object in the collection (materializing it around the object), or re-reads the order.
		internal void Added(T o) { lock (this) m_items = Load(m_items == null ? new List<T> { o } : m_items.Contains(o) ? m_items : m_items.Concat(new[] { o }).ToList()); }
		internal void Removed(T o) { lock (this) if (m_items != null) m_items.Remove(o); }
		internal void Resync() { lock (this) if (m_items != null) m_items = Load(m_items); }
		internal T Find(object key) { return Items.Find(x => Equals(x.Key, key)); }
	}

	public class Property
	{
		readonly SqlSmoObject m_o;
		readonly string m_name;
		internal Property(SqlSmoObject o, string name) { m_o = o; m_name = name; }
		public object Value { get { return m_o.m_r.GetType().GetField(m_name).GetValue(m_o.m_r); } }
	}

	public class SqlPropertyCollection
	{
		readonly SqlSmoObject m_o;
		internal SqlPropertyCollection(SqlSmoObject o) { m_o = o; }
		public Property this[string name]
		{
			get
			{
				if (m_o.m_r.GetType().GetField(name) == null) throw new ArgumentOutOfRangeException("name", name);
				return new Property(m_o, name);
			}
		}
	}

	public class Information
	{
		readonly Server m_srv;
		internal Information(Server s) { m_srv = s; }
		public Version Version { get { ServerState st = m_srv.State; lock (st.Sync) return new Version(st.Version); } }
	}

	public class Server : SqlSmoObject
	{
		readonly ServerConnection m_conn;
		JobServer m_jobServer;
		Information m_info;
		LoginCollection m_logins;
		DatabaseCollection m_databases;

		public Server(ServerConnection serverConnection) { m_conn = serverConnection; m_srv = this; }

		internal ServerState State { get { return m_conn.State; } }
		internal override string KeyName { get { return Name; } }
		public string Name { get { return ServerState.Normalize(m_conn.ServerInstance); } }
		public ServerConnection ConnectionContext { get { return m_conn; } }
		public JobServer JobServer { get { lock (this) return m_jobServer ?? (m_jobServer = new JobServer(this)); } }
		public Information Information { get { lock (this) return m_info ?? (m_info = new Information(this)); } }
		public LoginCollection Logins { get { lock (this) return m_logins ?? (m_logins = new LoginCollection(this)); } }
		public DatabaseCollection Databases { get { lock (this) return m_databases ?? (m_databases = new DatabaseCollection(this)); } }

		public DataTable EnumPerformanceCounters()
		{
			DataTable t = new DataTable("PerformanceCounters");
			t.Columns.Add("ObjectName", typeof(string));
			t.Columns.Add("CounterName", typeof(string));
			t.Columns.Add("InstanceName", typeof(string));
			ServerState st = State;
			lock (st.Sync) foreach (CounterRow c in st.Counters) t.Rows.Add(c.Object, c.Counter, c.Instance);
			return t;
		}
	}

	public enum LoginType { WindowsUser = 0, WindowsGroup = 1, SqlLogin = 2 }

	public class Login : SqlSmoObject
	{
		LoginRow R { get { return (LoginRow)m_r; } }

		public Login(Server server, string name) { m_srv = server; m_r = new LoginRow { Name = name }; }
		internal Login(Server server, LoginRow row) { m_srv = server; Reread(row); }

		internal override object Key { get { return R.Name.ToLowerInvariant(); } }
		internal override string KeyName { get { return R.Name; } }
		internal override bool Sync(ServerState st)
		{
			LoginRow l = st.Logins.Find(x => ServerState.Eq(x.Name, R.Name));
			if (l != null) Reread(l);
			return l != null;
		}

		public string Name { get { return R.Name; } set { Check(!m_exists, "SetName", "The name of an existing login cannot be set."); R.Name = value; } }
		public string DefaultDatabase { get { return R.DefaultDatabase; } set { R.DefaultDatabase = value; D(); } }
		public bool DenyWindowsLogin { get { return R.DenyWindowsLogin; } set { R.DenyWindowsLogin = value; D(); } }
		public string Language { get { return R.Language; } set { R.Language = value; D(); } }
		public LoginType LoginType { get { return R.LoginType; } set { R.LoginType = value; D(); } }
		public byte[] Sid { get { return R.Sid; } set { R.Sid = value; D(); } }

		public void Create() { Create(null); }

		public void Create(string password)
		{
			ServerState st = St;
			lock (st.Sync)
			{
				Check(!m_exists, "Create", "The login '" + R.Name + "' already exists.");
				Check(!string.IsNullOrEmpty(R.Name), "Create", "The login name is not valid.");
				Check(R.LoginType != LoginType.SqlLogin || password != null, "Create", "A password must be given to create the SQL Server login '" + R.Name + "'.");
				// Any name with a backslash after its first character passes this check as a
				// Windows login or group. SQL Server itself would also require the account to
				// exist in Windows.
				Check(R.LoginType == LoginType.SqlLogin || R.Name.IndexOf('\\') > 0, "Create", "'" + R.Name + "' is not a valid name because it contains invalid characters.");
				Check(st.Logins.Find(x => ServerState.Eq(x.Name, R.Name)) == null, "Create", "The server principal '" + R.Name + "' already exists.");
				Check(R.Sid == null || !st.Logins.Any(x => x.Sid != null && x.Sid.SequenceEqual(R.Sid)), "Create", "The server principal '" + R.Name + "' could not be created: its SID is already in use.");
				LoginRow row = (LoginRow)R.Clone();
				row.Password = password ?? "";
				// A login given no SID gets a random 16-byte one here, Windows logins included.
				// SQL Server takes a Windows login's SID from Windows.
				if (row.Sid == null) row.Sid = Guid.NewGuid().ToByteArray();
				st.Logins.Add(row);
				st.Save();
				Reread(row);
			}
			m_srv.Logins.Added(this);
		}
	}

	public class LoginCollection : SmoCollection<Login>
	{
		internal LoginCollection(Server s) : base(s, st => st.Logins.Select(l => (object)l.Name.ToLowerInvariant()),
			(st, k) => new Login(s, st.Logins.Find(l => l.Name.ToLowerInvariant() == (string)k))) { }
	}

	public class User : SqlSmoObject
	{
		internal User(Server s, UserRow r) { m_srv = s; Reread(r); }
		internal override object Key { get { return ((UserRow)m_r).Name.ToLowerInvariant(); } }
		internal override string KeyName { get { return ((UserRow)m_r).Name; } }
		public string Name { get { return ((UserRow)m_r).Name; } }
		public LoginType LoginType { get { return ((UserRow)m_r).LoginType; } }
	}

	public class UserCollection : SmoCollection<User>
	{
		internal UserCollection(Server s, string db) : base(s, st => Db(st, db).Users.Select(u => (object)u.Name.ToLowerInvariant()),
			(st, k) => new User(s, Db(st, db).Users.Find(u => u.Name.ToLowerInvariant() == (string)k))) { }

		static DatabaseRow Db(ServerState st, string name)
		{
			return st.Databases.Find(d => ServerState.Eq(d.Name, name)) ?? new DatabaseRow();
		}
	}

	public class Database : SqlSmoObject
	{
		UserCollection m_users;
		internal Database(Server s, DatabaseRow r) { m_srv = s; Reread(r); }
		internal override object Key { get { return ((DatabaseRow)m_r).Name.ToLowerInvariant(); } }
		internal override string KeyName { get { return ((DatabaseRow)m_r).Name; } }
		public string Name { get { return ((DatabaseRow)m_r).Name; } }
		public UserCollection Users { get { lock (this) return m_users ?? (m_users = new UserCollection(m_srv, Name)); } }
		public override string ToString() { return "[" + Name + "]"; }
	}

	public class DatabaseCollection : SmoCollection<Database>
	{
		internal DatabaseCollection(Server s) : base(s, st => st.Databases.Select(d => (object)d.Name.ToLowerInvariant()),
			(st, k) => new Database(s, st.Databases.Find(d => d.Name.ToLowerInvariant() == (string)k))) { }
	}
}
