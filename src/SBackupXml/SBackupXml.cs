/*
 * Keeps three lists of saved settings (FTP accounts, sites and SQL accounts) in memory and writes
 * each one to its own XML file beside the executable. The three collection classes work the same
 * way: callers change the list only through Add, Remove and Edit, each of which takes the instance
 * lock, changes the list, calls Save, then raises its event while the lock is still held. Save
 * writes the whole collection to a temporary file with a shared static XmlSerializer, sorts the
 * in-memory list by caption, then copies the temporary file over the real one. Items count as
 * equal when their id matches, and they sort by caption without regard to case.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace SBackup.Data
{
  #region FtpAccount

  /// <summary>
  /// Equality and hashing use id alone, while ordering uses caption, so two accounts with different
  /// captions but the same id are treated by the collection as the same entry.
  /// </summary>
  [Serializable()]
  public class FtpAccount : IComparable
  {
    [XmlAttribute()]  public int id = 0;
    [XmlAttribute()]  public string host = "";
    [XmlAttribute()]  public string caption = "";
    [XmlAttribute()]  public int port = 21;
    [XmlAttribute()]  public bool use_default_port = true;
    [XmlAttribute()]  public string username = "";
    [XmlAttribute()]  public string password = "";
    [XmlAttribute()]  public bool remember_pass = false;
    [XmlAttribute()]  public string use_root = "";
    [XmlAttribute()]  public bool connect_at_startup = false;

    public FtpAccount()
    {
    }

    override public string ToString()
    {
      return caption;
    }

    /// <summary>
    /// The list's Contains and Remove go through this method, so the id is the only field that
    /// decides whether an account is already present.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (!(obj is FtpAccount))
        return false;

      if (this.id == ((FtpAccount)obj).id)
        return true;

      return false;
    }

    /// <summary>
    /// Returns id so that hashing agrees with Equals: equal ids give equal hash codes.
    /// </summary>
    public override int GetHashCode()
    {
      return id;
    }

    // Clone object
    public FtpAccount Clone()
    {
      // The id is copied too, so the clone Equals the original and can be found in the collection.
      // Every field here is a value type or a string.
      FtpAccount account = new FtpAccount();

      account.caption = caption;
      account.host = host;
      account.id = id;
      account.password = password;
      account.port = port;
      account.remember_pass = remember_pass;
      account.use_default_port = use_default_port;
      account.use_root = use_root;
      account.connect_at_startup = connect_at_startup;
      account.username = username;

      return account;
    }

    /// <summary>
    /// Builds a fresh placeholder on each call, with id 0, caption "None" and every other field at
    /// its default.
    /// </summary>
    public static FtpAccount None()
    {
      FtpAccount account = new FtpAccount();
      account.caption = "None";
      
      return account;
    }

    //
    // IComparable
    //

    public int CompareTo(object obj)
    {
      // Lowercases both captions before comparing, so "ftp" and "FTP" sort together. The cast
      // throws InvalidCastException if obj is not an FtpAccount, and a null obj throws as well.
      // Example: "beta" against "Alpha" compares "beta" with "alpha", which gives a positive
      // result, so Alpha sorts first.
      return this.caption.ToLower().CompareTo(((FtpAccount)obj).caption.ToLower());
    }

  }

  #endregion
  #region FtpAccountCollection

  [Serializable()]
  [XmlRoot("FtpAccountCollection")]
  public class FtpAccountCollection
  {
    /// <summary>
    /// ArrayList is untyped, so XmlArrayItem gives the serializer the element type. The list is
    /// written as an ftp_accounts element with one ftp_account child per item.
    /// </summary>
    [XmlArray("ftp_accounts"), XmlArrayItem("ftp_account", typeof(FtpAccount))]
    public ArrayList list = new ArrayList(0);

    /// <summary>
    /// Per-instance lock that guards list for Add, Remove, Edit and the readers below.
    /// </summary>
    private object lock_object = new Object();

    // Static instance of the XML serializer, reused by Save
    public static XmlSerializer xml_ser = new XmlSerializer(typeof(FtpAccountCollection));
    /// <summary>
    /// Static, so it is shared by every instance of this class. Two instances saving at once cannot
    /// interleave writes to the same ftp.xml and ftp.xml.tmp pair.
    /// </summary>
    public static object lock_save = new object();

    /// <summary>
    /// Computed once when the type is first used: the parent of the executable's path is the folder
    /// holding it, and ftp.xml is placed there.
    /// </summary>
    public static string Path = new DirectoryInfo(Application.ExecutablePath).Parent.FullName + "\\ftp.xml";

    public delegate void DelegateFtpAccount(FtpAccount account); 


    /// <summary>
    /// Private delegates behind the public events. Each stays null until a handler is added, which
    /// is why every raise is guarded by a null check.
    /// </summary>
    private DelegateFtpAccount OnAddFtpAccount; 
    private DelegateFtpAccount OnDeleteFtpAccount; 
    private DelegateFtpAccount OnEditFtpAccount; 

    //
    // Constructors
    //

    public FtpAccountCollection()
    {
    }

    //
    // Public Methods
    //

    public event DelegateFtpAccount OnAdd
    {
      add
      {
        OnAddFtpAccount += value;
      }
      remove
      {
        OnAddFtpAccount -= value;
      }
    }

    public event DelegateFtpAccount OnDelete
    {
      add
      {
        OnDeleteFtpAccount += value;
      }
      remove
      {
        OnDeleteFtpAccount -= value;
      }
    }

    public event DelegateFtpAccount OnEdit
    {
      add
      {
        OnEditFtpAccount += value;
      }
      remove
      {
        OnEditFtpAccount -= value;
      }
    }

    /// <summary>
    /// Hands out the same lock the methods use, so outside code can hold it while walking list and
    /// keep Add, Remove and Edit from changing the list meanwhile.
    /// </summary>
    public object LockObject
    {
      get
      {
        return lock_object;
      }
    }

    /// <summary>
    /// Does nothing if an account with the same id is already in the list: no save and no event.
    /// Otherwise the order is add, save, notify, all under the lock. Handlers therefore see the
    /// saved state and run on the calling thread with the lock held.
    /// </summary>
    public void Add(FtpAccount account)
    {
      lock (lock_object)
      {
        if (!list.Contains(account))
        {
          list.Add(account);

          Save();

          if (OnAddFtpAccount != null)
			OnAddFtpAccount(account);
        }
      }
    }

    /// <summary>
    /// Matches by id, so the entry removed is the stored one with that id, even if the argument is
    /// a different instance. An absent id leaves the file untouched and raises no event.
    /// </summary>
    public void Remove(FtpAccount account)
    {
      lock (lock_object)
      {
        if (list.Contains(account))
        {
          list.Remove(account);

          Save(); // save changes

		  if (OnDeleteFtpAccount != null)
			  OnDeleteFtpAccount(account);
        }
      }
    }

    /// <summary>
    /// Throws if no entry with the same id exists. It then copies every field except id from source
    /// onto account and saves. Only the argument object is written to, so the list changes only
    /// through whatever entry that object is.
    /// </summary>
    public void Edit(FtpAccount account, FtpAccount source)
    {
      lock (lock_object)
      {
        if (!list.Contains(account)) throw new Exception("FTP account " + account.caption + " doesn't exists.\r\nFtpAccountCollection.Edit");

        account.caption = source.caption;
        account.host = source.host;
        account.password = source.password;
        account.port = source.port;
        account.remember_pass = source.remember_pass;
        account.use_default_port = source.use_default_port;
        account.use_root = source.use_root;
		    account.connect_at_startup = source.connect_at_startup;
        account.username = source.username;

        Save(); // save changes

		if (OnEditFtpAccount != null)
			OnEditFtpAccount(account);
      }
    }
	
	//
    // Access to collection properties
    //

    public int Count
    {
      get
      {
        lock (lock_object)
        {
          return list.Count;
        }
      }
    }

    /// <summary>
    /// No range check here, so a bad index throws ArgumentOutOfRangeException from the ArrayList.
    /// </summary>
    public FtpAccount this[int index] 
    {
        get 
        {
            lock (lock_object)
            {
                return (FtpAccount)list[index]; 
            }
        } 
    }

    /// <summary>
    /// Uses string.Equals, which is an exact, case-sensitive match, unlike the case-insensitive
    /// sort. It returns the first match in the current list order, or null when there is no match.
    /// </summary>
    public FtpAccount this[string caption] 
    {
        get 
        {
            int index;
            FtpAccount account = null;   // not found
            
            lock (lock_object)
            {
                for (index = 0; index < list.Count; index++)
                {
                    if (((FtpAccount)list[index]).caption.Equals(caption))
                    {
                        account = ((FtpAccount)list[index]);
                        break;
                    }
                }
            } // lock

            return account;
        } 
    }

    //
    // Get FtpAccount by id
    //

    public FtpAccount GetById(int id)
    {
      int index;
      FtpAccount account = null;

      lock (lock_object)
      {
        for (index = 0; index < list.Count; index++)
        {
          if (((FtpAccount)list[index]).id == id)
          {
            account = ((FtpAccount)list[index]);
            break;
          }
        }
        // Never returns null: a missing id yields a new None placeholder. Example: with ids 3 and
        // 5 stored, GetById(7) returns an object with id 0 and caption "None".
        if (account == null)
          account = FtpAccount.None();   // not found
      } // lock

      return account;
    }
	
    #region save/load

    /// <summary>
    /// The file is written under lock_save only, not under lock_object, so it relies on its callers
    /// already holding the instance lock.
    /// </summary>
    public void Save()
    {
      lock (lock_save)
      {
        StreamWriter writer;

        writer = new StreamWriter(FtpAccountCollection.Path + ".tmp", false);
        xml_ser.Serialize(writer, this);

        writer.Close();

        // The sort runs after the file is written, so the file keeps the order from before this
        // sort. Example: with the list at [Alpha, Zeta], adding Beta writes Alpha, Zeta, Beta to
        // the file, and afterwards the list in memory is Alpha, Beta, Zeta.
        list.Sort();

        // The real file is replaced only after the temporary file is fully written and closed. The
        // overwrite flag lets an existing file be replaced, and the .tmp file stays on disk
        // afterwards.
        System.IO.File.Copy(FtpAccountCollection.Path + ".tmp", FtpAccountCollection.Path, true);

      } // lock save
     }
        
     #endregion

  }

  #endregion

  #region SiteStruct

  /// <summary>
  /// Follows the same rules as FtpAccount: equality and hash by id, order by lowercased caption.
  /// There is no Clone or None here.
  /// </summary>
  [Serializable()]
  public class SiteStruct: IComparable
  {
    [XmlAttribute()]  public int id = 0;
    [XmlAttribute()]  public string caption = "";
    [XmlAttribute()]  public int ftp_account = 0;
    [XmlAttribute()]  public string ftp_path = "";
    [XmlAttribute()]  public string equiv_ftp_path = "";
    [XmlAttribute()]  public string equiv_http_path = "";
    [XmlAttribute()]  public int sql_account = 0;
    [XmlAttribute()]  public bool sql_all_tables = true;
    [XmlAttribute()]  public string database = "";
    /// <summary>
    /// Serialized as a db_tables element with one table child per string, not as an attribute like
    /// the other fields.
    /// </summary>
    [XmlArray("db_tables"), XmlArrayItem("table", typeof(string))]  public StringCollection db_tables = new StringCollection();

    public SiteStruct()
    {
    }

    override public string ToString()
    {
      return caption;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (!(obj is SiteStruct))
        return false;

      if (this.id == ((SiteStruct)obj).id)
        return true;

      return false;
    }

    public override int GetHashCode()
    {
      return id;
    }

    //
    // IComparable
    //

    public int CompareTo(object obj)
    {
      // Throws InvalidCastException when given a non-SiteStruct. It is used by list.Sort inside
      // Save.
      return this.caption.ToLower().CompareTo(((SiteStruct)obj).caption.ToLower());
    }

  }

  #endregion
  #region SiteStructCollection

  [Serializable()]
  [XmlRoot("SiteStructCollection")]
  public class SiteStructCollection
  {
    /// <summary>
    /// The list is written as a sites element with one site child per SiteStruct.
    /// </summary>
    [XmlArray("sites"), XmlArrayItem("site", typeof(SiteStruct))]
    public ArrayList list = new ArrayList(0);

    private object lock_object = new Object();

    // Static instance of the XML serializer, reused by Save
    public static XmlSerializer xml_ser = new XmlSerializer(typeof(SiteStructCollection));
    public static object lock_save = new object();

    /// <summary>
    /// Each collection type has its own file and its own lock_save, so saving sites never blocks
    /// saving FTP or SQL accounts.
    /// </summary>
    public static string Path = new DirectoryInfo(Application.ExecutablePath).Parent.FullName + "\\site.xml";

    public delegate void DelegateSiteStruct(SiteStruct site_struct);

    private DelegateSiteStruct OnAddSiteStruct;
    private DelegateSiteStruct OnDeleteSiteStruct;
    private DelegateSiteStruct OnEditSiteStruct; 
   
    //
    // Constructors
    //

    public SiteStructCollection()
    {
    }

    //
    // Public Methods
    //

    public event DelegateSiteStruct OnAdd
    {
      add
      {
        OnAddSiteStruct += value;
      }
      remove
      {
        OnAddSiteStruct -= value;
      }
    }

    public event DelegateSiteStruct OnDelete
    {
      add
      {
        OnDeleteSiteStruct += value;
      }
      remove
      {
        OnDeleteSiteStruct -= value;
      }
    }

    public event DelegateSiteStruct OnEdit
    {
      add 
      {
        OnEditSiteStruct += value;
      }
      remove
      {
        OnEditSiteStruct -= value;
      }
    }

    public object LockObject
    {
      get
      {
        return lock_object;
      }
    }

    /// <summary>
    /// Ignores an entry whose id is already present. Otherwise it saves and then notifies, with the
    /// lock held throughout.
    /// </summary>
    public void Add(SiteStruct site_struct)
    {
      lock (lock_object)
      {
        if (!list.Contains(site_struct))
        {
          list.Add(site_struct);

          Save(); 

		  if (OnAddSiteStruct != null)
			OnAddSiteStruct(site_struct);
        }
      }
    }

    public void Remove(SiteStruct site_struct)
    {
      lock (lock_object)
      {
        if (list.Contains(site_struct))
        {
          list.Remove(site_struct);

          Save(); // save changes

		  if (OnDeleteSiteStruct != null)
			OnDeleteSiteStruct(site_struct);
        }
      }
    }
   
    public void Edit(SiteStruct site_struct, SiteStruct source)
    {
      lock (lock_object)
      {
        if (!list.Contains(site_struct)) throw new Exception("Site account " + site_struct.caption + " doesn't exists.\r\nSiteStructCollection.Edit");

        site_struct.caption = source.caption;
        site_struct.ftp_account = source.ftp_account;
        site_struct.ftp_path = source.ftp_path;
        site_struct.sql_account = source.sql_account;
        site_struct.database = source.database;
        site_struct.sql_all_tables = source.sql_all_tables;
        // Assigns the reference rather than copying, so afterwards site_struct and source share
        // one StringCollection, and a change to either list shows in both.
        site_struct.db_tables = source.db_tables;
        site_struct.equiv_ftp_path = source.equiv_ftp_path;
        site_struct.equiv_http_path = source.equiv_http_path;

        Save();	// save changes

		if (OnEditSiteStruct != null)
			OnEditSiteStruct(site_struct);
      }
    }
	
    //
    // Access to collection properties
    //

    public int Count
    {
      get 
      {
        lock (lock_object)
        {
          return list.Count;
        }
      }
    }

    public SiteStruct this[int index] 
    {
        get 
        {
            lock (lock_object)
            {
                return (SiteStruct)list[index]; 
            }
        } 
    }

    public SiteStruct this[string caption] 
    {
        get 
        {
            int index;
            SiteStruct site_struct = null;   // not found
            
            lock (lock_object)
            {
                for (index = 0; index < list.Count; index++)
                {
                    if (((SiteStruct)list[index]).caption.Equals(caption))
                    {
                        site_struct = ((SiteStruct)list[index]);
                        break;
                    }
                }
            } // lock

            return site_struct;
        } 
    }

    //
    // Get SiteStruct by id
    //

    public SiteStruct GetById(int id)
    {
      int index;
      SiteStruct site_struct = null;   // not found

      lock (lock_object)
      {
        for (index = 0; index < list.Count; index++)
        {
          if (((SiteStruct)list[index]).id == id)
          {
            site_struct = ((SiteStruct)list[index]);
            break;
          }
        }
      }

      // Unlike the FTP and SQL versions, this returns null when no site has the id, so callers
      // must check for it.
      return site_struct;
    }

    #region save/load

    public void Save()
    {
      lock (lock_save)
      {
        StreamWriter writer; 

        writer = new StreamWriter(SiteStructCollection.Path + ".tmp", false);
        xml_ser.Serialize(writer, this);

        writer.Close();

        // The file keeps the order from before this sort, as in FtpAccountCollection.Save.
        list.Sort();

        System.IO.File.Copy(SiteStructCollection.Path + ".tmp", SiteStructCollection.Path, true);
      } // lock save

    }

    #endregion

  }

  #endregion

  #region SQLAccount

  /// <summary>
  /// Both nested data blocks are always created and serialized, whatever value type holds. Equality
  /// and ordering follow the same id and caption rules as the other items.
  /// </summary>
  [Serializable()]
  public class SQLAccount: IComparable
  {		
    [XmlAttribute()]  public int id = 0;
    [XmlAttribute()]  public string caption = "";
	
    [XmlAttribute()]  public SQLAccountType type = SQLAccountType.Scripts;

    [XmlElement()]  public SQLAccountOdbc data_odbc = new SQLAccountOdbc();
    [XmlElement()]  public SQLAccountScripts data_script = new SQLAccountScripts();

    public SQLAccount()
    {
    }
  
    override public string ToString()
    {
      return caption;
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
        return false;

      if (!(obj is SQLAccount))
        return false;

      if (this.id == ((SQLAccount)obj).id)
        return true;

      return false;
    }

    public override int GetHashCode()
    {
      return id;
    }

    // Clone object
    public SQLAccount Clone()
    {
      // The nested objects are cloned rather than shared, so editing the copy's data_odbc or
      // data_script leaves this account unchanged.
      SQLAccount account = new SQLAccount();

      account.caption = caption;
      account.data_odbc = data_odbc.Clone();
      account.data_script = data_script.Clone();
      account.id = id;
      account.type = type;

      return account;
    }

    /// <summary>
    /// A new placeholder with id 0 and caption "None", with both nested blocks at their defaults.
    /// </summary>
    public static SQLAccount None()
    {
      SQLAccount account = new SQLAccount();
      account.caption = "None";
      
      return account;
    }

    //
    // IComparable
    //

    public int CompareTo(object obj)
    {
      return this.caption.ToLower().CompareTo(((SQLAccount)obj).caption.ToLower());
    }

  }

  #endregion
  #region SQLAccountCollection

  [Serializable()]
  [XmlRoot("SQLAccountCollection")]
  public class SQLAccountCollection
  {
    /// <summary>
    /// The list is written as a sql_accounts element with one sql_account child per SQLAccount.
    /// </summary>
    [XmlArray("sql_accounts"), XmlArrayItem("sql_account", typeof(SQLAccount))]
    public ArrayList list = new ArrayList(0);

    private object lock_object = new Object();

    // Static instance of the XML serializer, reused by Save
    public static XmlSerializer xml_ser = new XmlSerializer(typeof(SQLAccountCollection));
    public static object lock_save = new object();

    /// <summary>
    /// The file is sql.xml, in the same executable folder as the other two files.
    /// </summary>
    public static string Path = new DirectoryInfo(Application.ExecutablePath).Parent.FullName + "\\sql.xml";

    public delegate void DelegateSQLAccount(SQLAccount sql_account); 
  
    private DelegateSQLAccount OnAddSQLAccount;
    private DelegateSQLAccount OnDeleteSQLAccount;
    private DelegateSQLAccount OnEditSQLAccount;


    //
    // Constructors
    //

    public SQLAccountCollection()
    {
    }

    //
    // Public Methods
    //

    public event DelegateSQLAccount OnAdd
    {
      add
      {
        OnAddSQLAccount += value;
      }
      remove
      {
        OnAddSQLAccount -= value;
      }
    }

    public event DelegateSQLAccount OnDelete
    {
      add
      {
        OnDeleteSQLAccount += value;
      }
      remove
      {
        OnDeleteSQLAccount -= value;
      }
    }

    public event DelegateSQLAccount OnEdit
    {
      add
      {
        OnEditSQLAccount += value;
      }
      remove
      {
        OnEditSQLAccount -= value;
      }
    }

    public object LockObject
    {
      get
      {
        return lock_object;
      }
    }

    /// <summary>
    /// Add, Remove and Edit here follow the FTP collection exactly: checks by id, save before
    /// notify, and everything under lock_object.
    /// </summary>
    public void Add(SQLAccount account)
    {
      lock (lock_object)
      {
        if (!list.Contains(account))
        {
          list.Add(account);

          Save();

		  if (OnAddSQLAccount != null)
			OnAddSQLAccount(account);
        }
      }
    }

    public void Remove(SQLAccount account)
    {
      lock (lock_object)
      {
        if (list.Contains(account))
        {
          list.Remove(account);

          Save();

		  if (OnDeleteSQLAccount != null)
			OnDeleteSQLAccount(account);
        }
      }
    }

    public void Edit(SQLAccount account, SQLAccount source)
    {
      lock (lock_object)
      {
        if (!list.Contains(account)) throw new Exception("SQL account " + account.caption + " doesn't exists.\r\nSQLAccountCollection.Edit");

        account.caption = source.caption;
        // These two lines assign references, so after Edit the account shares its data_odbc and
        // data_script objects with source. Passing a clone as source keeps the two independent.
        account.data_odbc = source.data_odbc;
        account.data_script = source.data_script;
        account.type = source.type;

        Save();	// save changes

		if (OnEditSQLAccount != null)
			OnEditSQLAccount(account);
      } 
    }
	
    //
    // Access to collection properties
    //

    public int Count
    {
      get 
      {
        lock (lock_object)
        {
          return list.Count;
        }
      }
    }

    public SQLAccount this[int index] 
    {
        get 
        {
            lock (lock_object)
            {
                return (SQLAccount)list[index]; 
            }
        } 
    }

    public SQLAccount this[string caption] 
    {
        get 
        {
            int index;
            SQLAccount account = null;   // not found
            
            lock (lock_object)
            {
                for (index = 0; index < list.Count; index++)
                {
                    if (((SQLAccount)list[index]).caption.Equals(caption))
                    {
                        account = ((SQLAccount)list[index]);
                        break;
                    }
                }
            } // lock

            return account;
        } 
    }

    //
    // Get SQLAccount by id
    //

    public SQLAccount GetById(int id)
    {
      int index;
      SQLAccount account = null;

      lock (lock_object)
      {
        for (index = 0; index < list.Count; index++)
        {
          if (((SQLAccount)list[index]).id == id)
          {
            account = ((SQLAccount)list[index]);
            break;
          }
        }
        // As with FTP accounts, a missing id gives a None placeholder instead of null.
        if (account == null)
          account = SQLAccount.None();   // not found
      } // lock

      return account;
    }

    #region save/load

    public void Save()
    {
      lock (lock_save)
      {
        StreamWriter writer;

        writer = new StreamWriter(SQLAccountCollection.Path + ".tmp", false);
        xml_ser.Serialize(writer, this);

        writer.Close();

        // The sort comes after serialization, so sql.xml holds the order from before this sort.
        list.Sort();
        System.IO.File.Copy(SQLAccountCollection.Path + ".tmp", SQLAccountCollection.Path, true);
      } // lock save
    }
        
    #endregion

  }

  #endregion
  #region SQLAccountOdbc

  [Serializable()]
  public class SQLAccountOdbc
  {
    [XmlAttribute()]  public string host = "";
    /// <summary>
    /// Port is a string here, while FtpAccount stores it as an int with a default of 21.
    /// </summary>
    [XmlAttribute()]  public string port = "";
    [XmlAttribute()]  public string username = "";
    [XmlAttribute()]  public string password = "";
    [XmlAttribute()]  public string database = "";
    [XmlAttribute()]  public string driver = "";

    public SQLAccountOdbc()
    {
    } 

    // Clone object
    public SQLAccountOdbc Clone()
    {
      SQLAccountOdbc account_odbc = new SQLAccountOdbc();

      account_odbc.database = database;
      account_odbc.driver = driver;
      account_odbc.host = host;
      account_odbc.password = password;
      account_odbc.port = port;
      account_odbc.username = username;

      return account_odbc;
    }
    

  }
  #endregion
  #region SQLAccountScripts

  /// <summary>
  /// Unlike SQLAccountOdbc, this holds an int ftp_account and a list of strings in addition to its
  /// text fields.
  /// </summary>
  [Serializable()]
  public class SQLAccountScripts
  {
    [XmlAttribute()]  public string host = "";
    [XmlAttribute()]  public string port = "";
    [XmlAttribute()]  public string user = "";
    [XmlAttribute()]  public string pass = "";
    [XmlAttribute()]  public string db_type = "";
    [XmlAttribute()]  public int ftp_account = 0;
    [XmlAttribute()]  public string ftp_path = "";
    [XmlAttribute()]  public string http_path = "";
    [XmlAttribute()]  public bool db_selection_manual = false;
    [XmlArray("db_selection_list"), XmlArrayItem("item", typeof(string))]  public StringCollection db_selection_list = new StringCollection();

    public SQLAccountScripts()
    {
    }

    // Clone object
    public SQLAccountScripts Clone()
    {
      SQLAccountScripts account_scripts = new SQLAccountScripts();

      // A new StringCollection is filled item by item, so adding to or removing from the clone's
      // list leaves the original's list unchanged.
      account_scripts.db_selection_list = new StringCollection();
      for (int n = 0; n < this.db_selection_list.Count; n++)
      {
        account_scripts.db_selection_list.Add(this.db_selection_list[n].Substring(0));
      }

      account_scripts.db_selection_manual = this.db_selection_manual;
      account_scripts.db_type = this.db_type;
      account_scripts.ftp_account = this.ftp_account;
      account_scripts.ftp_path = this.ftp_path;
      account_scripts.host = this.host;
      account_scripts.http_path = this.http_path;
      account_scripts.pass = this.pass;
      account_scripts.port = this.port;
      account_scripts.user = this.user;

      return account_scripts;
    }
  }

  #endregion

  /// <summary>
  /// The XML serializer writes the member name. Scripts is first, so it is the value 0 and the
  /// default for any unset field of this type.
  /// </summary>
  [Serializable()]
  public enum SQLAccountType
  {
    Scripts, Odbc
  }
}
